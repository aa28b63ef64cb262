// Stand-in for the RTT Manager's Core library (the host, not available here): the simulated host process the boards run on.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// The simulated host process boards run on.
    /// </summary>
    public class Server
    {
        internal Server(ServerCollection owner)
        {
            this.Owner = owner;
            this.Boards = new BoardCollection(this);
        }

        /// <summary>
        /// Folder of the host's tools (see <see cref="ServerCollection.ToolPath"/>).
        /// </summary>
        public string ToolPath
        {
            get { return this.Owner.ToolPath; }
        }

        internal ServerCollection Owner { get; }

        internal BoardCollection Boards { get; }
    }

    /// <summary>
    /// The boards a server knows, connected or not.
    /// </summary>
    public class BoardCollection : ReadOnlyCollection<Board>
    {
        internal BoardCollection(Server parent)
            : base(new List<Board>())
        {
            this.Parent = parent;
        }

        public Server Parent { get; }

        /// <summary>
        /// Returns the named board, created when the server does not know it yet.
        /// </summary>
        internal Board Get(string name, BoardType type)
        {
            Board board = this.Items.FirstOrDefault(b => b.DisplayName == name);
            if (board == null)
            {
                board = new Board(this, name, type, this.Items.Count + 1);
                this.Items.Add(board);
            }
            return board;
        }
    }
}
