// Stand-in for the RTT Manager's Core library (the host, not available here): a simulated real-time board.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// Kind of board.
    /// </summary>
    public enum BoardType
    {
        Unknown,
        MicroAutoBoxII
    }

    /// <summary>
    /// What changed on a board.
    /// </summary>
    public enum ChangeType
    {
        SEQUENCE_CHANGED,
        DATASTREAM_CHANGED,
        VARIABLE_CHANGED
    }

    /// <summary>
    /// A simulated real-time board. The sequence view's grid binds the properties by name.
    /// </summary>
    public class Board
    {
        internal Board(BoardCollection parent, string name, BoardType type, int number)
        {
            this.Parent = parent;
            this.DisplayName = name;
            this.Type = type;
            this.Address = "simulated";
            this.Version = "1.0";
            this.SerialNumber = string.Format("SIM-{0:D4}", number);
            this.Connection = "Disconnected";
            this.SequenceCollection = new SequenceCollection(this);
            this.Variables = new VariableCollection();
        }

        public string DisplayName { get; }

        public string Connection { get; private set; }

        public string Address { get; }

        public string Version { get; }

        public string SerialNumber { get; }

        public BoardType Type { get; }

        /// <summary>
        /// The server's board collection; its parent is the <see cref="Server"/>.
        /// </summary>
        public BoardCollection Parent { get; }

        public SequenceCollection SequenceCollection { get; }

        /// <summary>
        /// The board's sequences (grid relation 0).
        /// </summary>
        public IList Sequences
        {
            get { return this.SequenceCollection.Items; }
        }

        /// <summary>
        /// The board's variables (grid relation 1).
        /// </summary>
        public VariableCollection Variables { get; }

        internal ServerCollection ServerCollection
        {
            get { return this.Parent.Parent.Owner; }
        }

        internal void Connect()
        {
            this.Connection = "Connected (simulated)";
        }

        internal void Disconnect()
        {
            this.Connection = "Disconnected";
        }
    }

    /// <summary>
    /// Says which board changed and how.
    /// </summary>
    public class BoardChangedEventArgs : EventArgs
    {
        public BoardChangedEventArgs(Board board, ChangeType changeType)
        {
            this.Board = board;
            this.ChangeType = changeType;
        }

        public Board Board { get; }

        public ChangeType ChangeType { get; }
    }

    /// <summary>
    /// The variables of a board.
    /// </summary>
    public class VariableCollection : ReadOnlyCollection<Variable>
    {
        internal VariableCollection()
            : base(new List<Variable>())
        {
        }
    }

    /// <summary>
    /// A board variable.
    /// </summary>
    public class Variable
    {
        internal Variable(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
