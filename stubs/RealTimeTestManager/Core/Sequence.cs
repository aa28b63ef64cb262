// Stand-in for the RTT Manager's Core library (the host, not available here): a sequence on a simulated board.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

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
    /// A sequence on a board. A run hands the .bcg to python3 in the background. Each state move,
    /// and the end of a run, raises SEQUENCE_CHANGED; a move the state does not allow throws
    /// <see cref="InvalidOperationException"/>.
    /// </summary>
    public class Sequence
    {
        internal static readonly SequenceState[] RunFrom = { SequenceState.INIT, SequenceState.LOADING, SequenceState.PAUSED, SequenceState.STOPPED };
        internal static readonly SequenceState[] PauseFrom = { SequenceState.RUNNING };
        internal static readonly SequenceState[] ContinueFrom = { SequenceState.PAUSED };
        internal static readonly SequenceState[] StopFrom = { SequenceState.RUNNING, SequenceState.PAUSED };

        private readonly object syncRoot = new object();
        private bool removed;
        private Process process;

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
        /// Error of the last run (the last line of its error text), or null.
        /// </summary>
        public ExecutionError LastExecutionError { get; private set; }

        /// <summary>
        /// Full text of the last run's error, or null.
        /// </summary>
        public string LastExecutionErrorCompleteText { get; private set; }

        public SequenceCollection Parent { get; }

        public DatastreamCollection Datastreams { get; }

        /// <summary>
        /// INIT, LOADING, PAUSED or STOPPED to RUNNING: a new run, which clears the last error, of
        /// the .bcg by the python3 on PATH (the one the bytecode generator's "env python3" finds).
        /// Its end moves to FINISHED; an exception's text becomes the last error.
        /// </summary>
        public void Run()
        {
            this.Move(SequenceState.RUNNING, "run", RunFrom, this.Start);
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
        /// RUNNING or PAUSED to STOPPED: ends the run's process.
        /// </summary>
        public void Stop()
        {
            this.Move(SequenceState.STOPPED, "stop", StopFrom, this.Kill);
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

        private void Move(SequenceState to, string action, SequenceState[] from, Action act = null)
        {
            lock (this.syncRoot)
            {
                this.ThrowIfRemoved();
                if (!this.IsIn(from))
                {
                    throw new InvalidOperationException(string.Format("Cannot {0} sequence '{1}' in state {2}.", action, this.Name, this.State));
                }
                act?.Invoke();
                this.State = to;
            }
            this.Parent.FireChanged();
        }

        private void Start()
        {
            this.Kill();
            Process run = new Process();
            run.StartInfo = new ProcessStartInfo("python3", "\"" + this.FullPath + "\"") { UseShellExecute = false, RedirectStandardError = true };
            run.Start();
            this.process = run;
            this.LastExecutionError = null;
            this.LastExecutionErrorCompleteText = null;
            Task.Run(() => this.End(run, run.StandardError.ReadToEnd()));
        }

        /// <summary>
        /// The run ended by itself (a killed one is no longer this.process).
        /// </summary>
        private void End(Process run, string errors)
        {
            run.WaitForExit();
            lock (this.syncRoot)
            {
                if (run != this.process)
                {
                    return;
                }
                this.process = null;
                if (run.ExitCode != 0)
                {
                    this.LastExecutionErrorCompleteText = errors.Trim();
                    this.LastExecutionError = new ExecutionError(this.LastExecutionErrorCompleteText.Substring(this.LastExecutionErrorCompleteText.LastIndexOf('\n') + 1));
                }
                this.State = SequenceState.FINISHED;
            }
            this.Parent.FireChanged();
        }

        private void Kill()
        {
            if (this.process != null && !this.process.HasExited)
            {
                this.process.Kill();
            }
            this.process = null;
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
