using System;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Tells the host which button of a control was clicked and whether the control's work ends
    /// with it.
    /// </summary>
    public class ButtonClickEventArgs : EventArgs
    {
        public ButtonClickEventArgs(DialogResult dialogResult, bool finished, EventArgs originalEventArgs)
        {
            this.DialogResult = dialogResult;
            this.Finished = finished;
            this.OriginalEventArgs = originalEventArgs;
        }

        public DialogResult DialogResult { get; private set; }

        public bool Finished { get; private set; }

        public EventArgs OriginalEventArgs { get; private set; }
    }
}
