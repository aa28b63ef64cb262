using System;
using System.Collections.Generic;
using System.Windows.Forms;

using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// class implements a plugin for the rtt manager api
    /// </summary>
    public class Plugin : IPlugin, IDisposable
    {
        #region PRIVATE ATTRIBUTES

        private bool disposed;
        private ServerCollection serverCollection;
        /// <summary>
        /// Holds one control per type, created on first request and reused afterwards. This class
        /// disposes them.
        /// </summary>
        private Dictionary<UserControlType, UserControl> userControls;
        private readonly bool enableCodeChecker;

        #endregion
        #region CONSTRUCTOR / DESTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        public Plugin(bool enableCodeChecker)
        {
            this.enableCodeChecker = enableCodeChecker;
            this.userControls = new Dictionary<UserControlType, UserControl>();
            this.serverCollection = new ServerCollection();
            // Log messages from the server collection are re-raised through this plugin's
            // NewLogMessageEvent, so the host subscribes in one place.
            this.serverCollection.NewLogMessageEvent += new EventHandler<LogMessageEventArgs>(serverCollection_NewLogMessageEvent);
        }

        /// <summary>
        /// destructor
        /// </summary>
        /// <see cref="Dispose(bool)"/>
        ~Plugin()
        {
            // On the finalizer path the plugin is only marked disposed. Controls and the server
            // collection are released only through Dispose().
            this.Dispose(false);
        }

        #endregion
        #region PUBLIC PROPERTIES

        public string ToolPath
        {
            get { return this.serverCollection.ToolPath; }
        }
        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// subscriber to internal log message event for external events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void serverCollection_NewLogMessageEvent(object sender, LogMessageEventArgs e)
        {
            // The original sender is passed on, not the plugin, and the args are rebuilt with the
            // same fields.
            this.FireNewLogMessageEvent(sender, new LogMessageEventArgs(e.LogLevel, e.Module, e.Time, e.Board, e.Sequence, e.Message));
        }

        #endregion
        #region PUBLIC METHODS

        /// <summary>
        /// access the board with given parameters
        /// </summary>
        /// <param name="boardName">name of the board (i.e. MicroAutoBox II)</param>
        /// <param name="boardType">type of the board</param>
        public void AccessBoard(string boardName, BoardType boardType)
        {
            // AccessBoard and Connect differ only in the last flag passed to the server
            // collection: false here, true in Connect.
            this.serverCollection.AccessBoard(boardName, boardType, false);
        }

        /// <summary>
        /// connects to the board with given parameters
        /// </summary>
        /// <param name="boardName">name of the board (i.e. MicroAutoBox II)</param>
        /// <param name="boardType">type of the board</param>
        public void Connect(string boardName, BoardType boardType)
        {
            this.serverCollection.AccessBoard(boardName, boardType, true);
        }

        /// <summary>
        /// disconnects the board with given name
        /// </summary>
        /// <param name="boardName">name of the board</param>
        public void Disconnect(string boardName)
        {
            this.serverCollection.ClearBoard(boardName);
        }

        /// <summary>
        /// returns a user control for plugin ui
        /// </summary>
        /// <param name="userControlType">user control for a specific part of ui</param>
        /// <returns>user control</returns>
        public UserControl GetUserControl(UserControlType userControlType)
        {
            // Controls are built lazily. A later request for the same type returns the instance
            // built first, with whatever state it has.
            if (this.userControls.ContainsKey(userControlType) == false)
            {
                switch (userControlType)
                {
                    case UserControlType.ABOUT:
                        {
                            this.userControls[userControlType] = new AboutControl(this.GetVersion());
                            break;
                        }
                    case UserControlType.CODE_CHECKER:
                        {
                            // Most controls get the plugin itself so they can raise its events.
                            // For example, the platform options control reports save failures
                            // through FireNewLogMessageEvent.
                            this.userControls[userControlType] = new CodeCheckerControl(this);
                            break;
                        }
                    case UserControlType.CODE_CHECKER_OPTIONS:
                        {
                            this.userControls[userControlType] = new CodeCheckerOptionsControl(this);
                            break;
                        }
                    case UserControlType.CODE_CHECKER_RESULT:
                        {
                            this.userControls[userControlType] = new CodeCheckerResultControl(this);
                            break;
                        }
                    case UserControlType.CREATE_SEQUENCE:
                        {
                            // The sequence creation and sequence controls share this plugin's
                            // server collection instead of getting their own.
                            this.userControls[userControlType] = new CreateSequenceControl(this, this.serverCollection);
                            break;
                        }
                    case UserControlType.DEFAULT_OPTIONS:
                        {
                            this.userControls[userControlType] = new DefaultOptionsControl(this);
                            break;
                        }
                    case UserControlType.GENERAL_OPTIONS:
                        {
                            this.userControls[userControlType] = new GeneralOptionsControl(this);
                            break;
                        }
                    case UserControlType.LOGVIEW:
                        {
                            this.userControls[userControlType] = new LogViewControl();
                            break;
                        }
                    case UserControlType.SEQUENCE:
                        {
                            // The flag comes from a readonly field set in the constructor, so a
                            // running plugin cannot change it.
                            this.userControls[userControlType] = new SequenceControl(this.serverCollection, this.IsEnabledCodeChecker);
                            break;
                        }
                    case UserControlType.VIEW_OPTIONS:
                        {
                            this.userControls[userControlType] = new ViewOptionsControl(this);
                            break;
                        }
                    case UserControlType.PLATFORM_MGMT_OPTIONS:
                        {
                            this.userControls[userControlType] = new PlatformManagementOptionsControl(this);
                            break;
                        }
                    default:
                        {
                            // An unknown type throws before anything is cached, so the lookup
                            // below is reached only for a cached type.
                            throw new ArgumentException(string.Format(Resources.ERR_INVALID_USER_CTRL_TYPE, userControlType), "userControlType");
                        }
                }
            }
            return this.userControls[userControlType];
        }

        /// <summary>
        /// returns version of plugin
        /// </summary>
        /// <returns>version</returns>
        public Version GetVersion()
        {
            return Information.GetVersion();
        }

        /// <summary>
        /// gets whether the code checker is enabled
        /// </summary>
        public bool IsEnabledCodeChecker { get { return this.enableCodeChecker; } }
        

        #endregion
        #region PUBLIC EVENTS

        /// <summary>
        /// event is triggered before a new code check message is processed by the code checker
        /// </summary>
        public event EventHandler<CodeCheckerMessageEventArgs> NewCodeCheckerMessageEvent;

        /// <summary>
        /// fires event added code checker new message
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="args">event args</param>
        public void FireNewCodeCheckerMessageEvent(object sender, CodeCheckerMessageEventArgs args)
        {
            if (this.NewCodeCheckerMessageEvent != null)
            {
                this.NewCodeCheckerMessageEvent(sender, args);
            }
        }

        /// <summary>
        /// event is triggered on new background log message
        /// </summary>
        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        /// <summary>
        /// fires event for a new log message
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="args">event args</param>
        public void FireNewLogMessageEvent(object sender, LogMessageEventArgs args)
        {
            // Called both by the controls and by the forwarding of server collection messages.
            // Nothing is raised without a handler.
            if (this.NewLogMessageEvent != null)
            {
                this.NewLogMessageEvent(sender, args);
            }
        }
        #endregion

        #region OVERRIDE

        /// <summary>
        /// disposes plugin
        /// </summary>
        /// <see cref="Dispose(bool)"/>
        public void Dispose()
        {
            this.Dispose(true);

            // Managed cleanup is already done, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region INTERNAL METHODS

        /// <summary>
        /// disposes the plugin resources
        /// </summary>
        /// <param name="disposing">true for disposing unmanaged and managed resources; false for disposing unmanaged resources only</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call releases anything. Later calls do nothing.
            if (this.disposed == false)
            {
                if (disposing)
                {
                    // managed release
                    foreach (KeyValuePair<UserControlType, UserControl> pair in this.userControls)
                    {
                        // This disposes the controls handed out by GetUserControl, so a host must
                        // not keep using them after disposing the plugin.
                        pair.Value.Dispose();
                    }
                    this.userControls.Clear();
                    // Released after the controls that were given a reference to it.
                    this.serverCollection.Dispose();
                }

                // unmanaged release
                this.disposed = true;
            }
        }
        #endregion
    }
}
