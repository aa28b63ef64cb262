// Stand-in for the RTT Manager's plug-in contract (the host, not available here): one message of the code checker.
using System;
using System.IO;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts
{
    /// <summary>
    /// Icon of a code checker message; the order is the result view's image order.
    /// </summary>
    public enum CodeCheckerMessageIcon
    {
        Info,
        Warning,
        Error,
        Question
    }

    /// <summary>
    /// One code checker message. The result grid binds the properties by name.
    /// </summary>
    public class CodeCheckerMessageEventArgs : EventArgs
    {
        public CodeCheckerMessageEventArgs(CodeCheckerMessageIcon messageIcon, string id, string fullPath, string module, string scope, int line, string message, string description, bool clear)
        {
            this.MessageIcon = messageIcon;
            this.Id = id;
            this.FullPath = fullPath;
            this.Module = module;
            this.Scope = scope;
            this.Line = line;
            this.Message = message;
            this.Description = description;
            this.Clear = clear;
        }

        public CodeCheckerMessageIcon MessageIcon { get; }

        public string Id { get; }

        public string FullPath { get; }

        /// <summary>
        /// The file name of <see cref="FullPath"/>.
        /// </summary>
        public string File
        {
            get { return string.IsNullOrEmpty(this.FullPath) ? string.Empty : Path.GetFileName(this.FullPath); }
        }

        public string Module { get; }

        public string Scope { get; }

        public int Line { get; }

        public string Message { get; }

        public string Description { get; }

        /// <summary>
        /// True when the result view is to be cleared.
        /// </summary>
        public bool Clear { get; }
    }
}
