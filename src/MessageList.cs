using System.ComponentModel;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// The log messages the log view's grid is bound to.
    /// </summary>
    public class MessageList : BindingList<LogMessageEventArgs>
    {
    }
}
