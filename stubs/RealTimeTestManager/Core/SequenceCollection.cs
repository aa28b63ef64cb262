// Stand-in for the RTT Manager's Core library (the host, not available here): the sequences of a simulated board.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// The sequences of a board. Changes raise <see cref="ServerCollection.BoardChangedEvent"/>
    /// (SEQUENCE_CHANGED) with this collection as sender.
    /// </summary>
    public class SequenceCollection
    {
        private readonly List<Sequence> sequences = new List<Sequence>();

        internal SequenceCollection(Board parent)
        {
            this.Parent = parent;
            this.Items = new ReadOnlyCollection<Sequence>(this.sequences);
        }

        public Board Parent { get; }

        internal ReadOnlyCollection<Sequence> Items { get; }

        /// <summary>
        /// Creates a sequence from an existing file (.bcg or .py).
        /// </summary>
        /// <param name="fileName">the sequence file</param>
        /// <param name="arguments">arguments for the sequence, or null (not simulated)</param>
        /// <param name="channel">channel the sequence runs in</param>
        /// <param name="priority">priority of the sequence</param>
        /// <param name="startDelay">delay before a run in ms, 0 for none (not simulated)</param>
        /// <param name="description">free text</param>
        /// <exception cref="FileNotFoundException">the file does not exist</exception>
        public Sequence Create(string fileName, string arguments, SequenceChannel channel, int priority, int startDelay, string description)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException(string.Format("Sequence file '{0}' not found.", fileName), fileName);
            }
            var sequence = new Sequence(this, fileName, channel, priority, description);
            lock (this.sequences)
            {
                this.sequences.Add(sequence);
            }
            this.FireChanged();
            return sequence;
        }

        /// <summary>
        /// Runs each sequence that can run.
        /// </summary>
        public void RunAll()
        {
            this.MoveAll(Sequence.RunFrom, sequence => sequence.Run());
        }

        /// <summary>
        /// Pauses each running sequence.
        /// </summary>
        public void PauseAll()
        {
            this.MoveAll(Sequence.PauseFrom, sequence => sequence.Pause());
        }

        /// <summary>
        /// Continues each paused sequence.
        /// </summary>
        public void ContinueAll()
        {
            this.MoveAll(Sequence.ContinueFrom, sequence => sequence.Continue());
        }

        /// <summary>
        /// Stops each running or paused sequence.
        /// </summary>
        public void StopAll()
        {
            this.MoveAll(Sequence.StopFrom, sequence => sequence.Stop());
        }

        internal void Remove(Sequence sequence)
        {
            lock (this.sequences)
            {
                this.sequences.Remove(sequence);
            }
            this.FireChanged();
        }

        internal void FireChanged()
        {
            this.Parent.ServerCollection.FireBoardChangedEvent(this, new BoardChangedEventArgs(this.Parent, ChangeType.SEQUENCE_CHANGED));
        }

        /// <summary>
        /// Makes the move on each sequence whose state allows it.
        /// </summary>
        private void MoveAll(SequenceState[] from, Action<Sequence> move)
        {
            foreach (Sequence sequence in this.Snapshot())
            {
                if (sequence.IsIn(from))
                {
                    move(sequence);
                }
            }
        }

        private Sequence[] Snapshot()
        {
            lock (this.sequences)
            {
                return this.sequences.ToArray();
            }
        }
    }
}
