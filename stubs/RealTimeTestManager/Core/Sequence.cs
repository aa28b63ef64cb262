// Stand-in for the RTT Manager's Core library (the host, not available here): a sequence on a simulated board.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// State of a sequence.
    /// </summary>
    public enum SequenceState
    {
        INIT,
        LOADING,
        RUNNING,
        PAUSED,
        STOPPED,
        FINISHED
    }

    /// <summary>
    /// Channel a sequence runs in.
    /// </summary>
    public enum SequenceChannel
    {
        UNASSIGNED,
        PreComputation,
        PostComputation
    }

    /// <summary>
    /// A sequence on a board. Each state move raises SEQUENCE_CHANGED; a move the state does not
    /// allow throws <see cref="InvalidOperationException"/>.
    /// </summary>
    public class Sequence
    {
        internal static readonly SequenceState[] RunFrom = { SequenceState.INIT, SequenceState.LOADING, SequenceState.PAUSED, SequenceState.STOPPED };
        internal static readonly SequenceState[] PauseFrom = { SequenceState.RUNNING };
        internal static readonly SequenceState[] ContinueFrom = { SequenceState.PAUSED };
        internal static readonly SequenceState[] StopFrom = { SequenceState.RUNNING, SequenceState.PAUSED };

        private bool removed;

        internal Sequence(SequenceCollection parent, string fullPath, SequenceChannel channel, int priority, string description)
        {
            this.Parent = parent;
            this.FullPath = fullPath;
            this.FileName = Path.GetFileName(fullPath);
            this.Name = Path.GetFileNameWithoutExtension(fullPath);
            this.Channel = channel;
            this.Priority = priority;
            this.Description = description;
            this.State = SequenceState.INIT;
            this.Datastreams = new DatastreamCollection(this);
        }

        public string Name { get; }

        public int Priority { get; }

        public SequenceState State { get; private set; }

        public string FullPath { get; }

        public string FileName { get; }

        public SequenceChannel Channel { get; }

        public string Description { get; }

        /// <summary>
        /// Error of the last run, or null (the simulation never fails).
        /// </summary>
        public ExecutionError LastExecutionError { get; }

        /// <summary>
        /// Full text of the last run's error, or null.
        /// </summary>
        public string LastExecutionErrorCompleteText { get; }

        public SequenceCollection Parent { get; }

        public DatastreamCollection Datastreams { get; }

        /// <summary>
        /// INIT, LOADING, PAUSED or STOPPED to RUNNING.
        /// </summary>
        public void Run()
        {
            this.Move(SequenceState.RUNNING, "run", RunFrom);
        }

        /// <summary>
        /// RUNNING to PAUSED.
        /// </summary>
        public void Pause()
        {
            this.Move(SequenceState.PAUSED, "pause", PauseFrom);
        }

        /// <summary>
        /// PAUSED to RUNNING.
        /// </summary>
        public void Continue()
        {
            this.Move(SequenceState.RUNNING, "continue", ContinueFrom);
        }

        /// <summary>
        /// RUNNING or PAUSED to STOPPED.
        /// </summary>
        public void Stop()
        {
            this.Move(SequenceState.STOPPED, "stop", StopFrom);
        }

        /// <summary>
        /// Takes the sequence out of its collection.
        /// </summary>
        public void Remove()
        {
            this.ThrowIfRemoved();
            this.removed = true;
            this.Parent.Remove(this);
        }

        internal bool IsIn(SequenceState[] states)
        {
            return Array.IndexOf(states, this.State) >= 0;
        }

        private void Move(SequenceState to, string action, SequenceState[] from)
        {
            this.ThrowIfRemoved();
            if (!this.IsIn(from))
            {
                throw new InvalidOperationException(string.Format("Cannot {0} sequence '{1}' in state {2}.", action, this.Name, this.State));
            }
            this.State = to;
            this.Parent.FireChanged();
        }

        private void ThrowIfRemoved()
        {
            if (this.removed)
            {
                throw new InvalidOperationException(string.Format("Sequence '{0}' has been removed.", this.Name));
            }
        }
    }

    /// <summary>
    /// Error of a sequence run.
    /// </summary>
    public class ExecutionError
    {
        internal ExecutionError(string value)
        {
            this.Value = value;
        }

        public string Value { get; }
    }

    /// <summary>
    /// The datastreams of a sequence (none in the simulation).
    /// </summary>
    public class DatastreamCollection : ReadOnlyCollection<Datastream>
    {
        internal DatastreamCollection(Sequence parent)
            : base(new List<Datastream>())
        {
            this.Parent = parent;
        }

        public Sequence Parent { get; }
    }

    /// <summary>
    /// A datastream of a sequence.
    /// </summary>
    public class Datastream
    {
        internal Datastream(string name, string fileName)
        {
            this.Name = name;
            this.FileName = fileName;
        }

        public string Name { get; }

        public string FileName { get; }
    }
}
