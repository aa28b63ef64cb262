// Stand-in for the RTT Manager's Core library (the host, not available here): boards are simulated in memory.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// Entry point to the boards: connects, accesses and disconnects them and raises their events.
    /// Events are raised on the caller's thread; the end of a sequence's run on a background thread.
    /// </summary>
    public class ServerCollection : IDisposable
    {
        /// <summary>
        /// Environment variable that, when set, names the folder of the host's tools.
        /// </summary>
        private const string ToolPathVariable = "RTT_TOOL_PATH";

        private const string LogModule = "Core";

        private readonly object syncRoot = new object();
        private readonly Server server;
        private bool disposed;

        public ServerCollection()
        {
            this.Boards = new BindingList<Board>();
            this.server = new Server(this);
        }

        /// <summary>
        /// Raised for each message of the core.
        /// </summary>
        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        /// <summary>
        /// Raised when a board is added to or removed from <see cref="Boards"/>.
        /// </summary>
        public event EventHandler<EventArgs> BoardCollectionChangedEvent;

        /// <summary>
        /// Raised when something on a board changes; the sender is the changed collection.
        /// </summary>
        public event EventHandler<BoardChangedEventArgs> BoardChangedEvent;

        /// <summary>
        /// The connected boards.
        /// </summary>
        public BindingList<Board> Boards { get; }

        /// <summary>
        /// Folder of the host's tools: RTT_TOOL_PATH when set, else "tools" beside this assembly.
        /// </summary>
        public string ToolPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(ToolPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    // CodeBase, not Location: a shadow-copying runner (xunit) copies the assemblies, not the tools.
                    string folder = Path.GetDirectoryName(new Uri(typeof(ServerCollection).Assembly.CodeBase).LocalPath);
                    path = Path.Combine(folder, "tools");
                }
                return path;
            }
        }

        /// <summary>
        /// Returns the named board. With connect it is found or created, and connected; without,
        /// it must already be connected, else an error is logged and null returned.
        /// </summary>
        public Board AccessBoard(string name, BoardType type, bool connect)
        {
            this.ThrowIfDisposed();
            if (string.IsNullOrEmpty(name))
            {
                this.Log(LogLevel.ERROR, string.Empty, "No board name given.");
                return null;
            }

            Board board;
            lock (this.syncRoot)
            {
                board = this.Boards.FirstOrDefault(b => b.DisplayName == name);
                if (board == null && connect)
                {
                    board = this.server.Boards.Get(name, type);
                    board.Connect();
                    this.Boards.Add(board);
                }
                else
                {
                    connect = false;
                }
            }

            if (board == null)
            {
                this.Log(LogLevel.ERROR, name, string.Format("Board '{0}' is not connected.", name));
            }
            else if (connect)
            {
                this.BoardCollectionChangedEvent?.Invoke(this, EventArgs.Empty);
                this.Log(LogLevel.INFO, name, string.Format("Connected to board '{0}' ({1}).", name, type));
            }
            return board;
        }

        /// <summary>
        /// Disconnects the named board and removes it from <see cref="Boards"/>.
        /// </summary>
        public void ClearBoard(string name)
        {
            this.ThrowIfDisposed();
            Board board;
            lock (this.syncRoot)
            {
                board = this.Boards.FirstOrDefault(b => b.DisplayName == name);
                if (board != null)
                {
                    board.Disconnect();
                    this.Boards.Remove(board);
                }
            }

            if (board == null)
            {
                this.Log(LogLevel.WARNING, name, string.Format("Board '{0}' is not connected.", name));
                return;
            }
            this.BoardCollectionChangedEvent?.Invoke(this, EventArgs.Empty);
            this.Log(LogLevel.INFO, name, string.Format("Disconnected from board '{0}'.", name));
        }

        /// <summary>
        /// Raises <see cref="NewLogMessageEvent"/>.
        /// </summary>
        public void FireNewLogMessageEvent(object sender, LogMessageEventArgs e)
        {
            this.NewLogMessageEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Disconnects all boards. Later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }
            lock (this.syncRoot)
            {
                foreach (Board board in this.Boards)
                {
                    board.Disconnect();
                }
                this.Boards.Clear();
            }
            this.disposed = true;
            this.NewLogMessageEvent = null;
            this.BoardCollectionChangedEvent = null;
            this.BoardChangedEvent = null;
        }

        internal void FireBoardChangedEvent(object sender, BoardChangedEventArgs e)
        {
            this.BoardChangedEvent?.Invoke(sender, e);
        }

        private void Log(LogLevel level, string board, string message)
        {
            this.FireNewLogMessageEvent(this, new LogMessageEventArgs(level, LogModule, DateTime.Now, board ?? string.Empty, string.Empty, message));
        }

        private void ThrowIfDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(nameof(ServerCollection));
            }
        }
    }
}
