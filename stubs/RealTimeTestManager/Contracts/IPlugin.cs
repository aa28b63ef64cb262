// Stand-in for the RTT Manager's plug-in contract (the host, not available here): the members the host calls on a plug-in.
using System;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts
{
    /// <summary>
    /// The parts of the host's UI a plug-in can supply a control for.
    /// </summary>
    public enum UserControlType
    {
        ABOUT,
        CODE_CHECKER,
        CODE_CHECKER_OPTIONS,
        CODE_CHECKER_RESULT,
        CREATE_SEQUENCE,
        DEFAULT_OPTIONS,
        GENERAL_OPTIONS,
        LOGVIEW,
        SEQUENCE,
        VIEW_OPTIONS,
        PLATFORM_MGMT_OPTIONS
    }

    /// <summary>
    /// A plug-in as the host sees it.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Raised for each log message the plug-in wants shown by the host.
        /// </summary>
        event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        /// <summary>
        /// Raised for each message of the code checker.
        /// </summary>
        event EventHandler<CodeCheckerMessageEventArgs> NewCodeCheckerMessageEvent;

        /// <summary>
        /// Returns the control for the given part of the UI.
        /// </summary>
        UserControl GetUserControl(UserControlType userControlType);

        /// <summary>
        /// Returns the plug-in's version.
        /// </summary>
        Version GetVersion();

        /// <summary>
        /// Connects to the named board.
        /// </summary>
        void Connect(string boardName, BoardType boardType);

        /// <summary>
        /// Accesses the named board, which must already be connected.
        /// </summary>
        void AccessBoard(string boardName, BoardType boardType);

        /// <summary>
        /// Disconnects the named board.
        /// </summary>
        void Disconnect(string boardName);
    }
}
