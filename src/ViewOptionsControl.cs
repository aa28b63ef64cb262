/*
 * An options page with one checkbox, captioned for saving view settings on close. On Load it reads
 * the stored flag, falls back to unchecked if the read fails, and then marks itself loaded.
 * SaveSettings writes the checkbox value back only after Load, and logs an error through the
 * plugin if the write fails. F1 on the page or the checkbox opens its own help topic.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public partial class ViewOptionsControl : UserControl
  {
    private Plugin plugin;
    /// <summary>
    /// Set only at the end of Load. SaveSettings checks it so that a page never shown doesn't store
    /// the designer default of true.
    /// </summary>
    private bool loaded;

    public ViewOptionsControl(Plugin plugin)
    {
      InitializeComponent();
      this.plugin = plugin;
    }

    public void SaveSettings()
    {
      if (loaded)
      {
        bool success;

        success = ConfigurationAdapter.WriteSaveViewSettings(checkEditSaveViewSettings.Checked);
        if (!success)
        {
          plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Properties.Resources.RTTM_LONG_NAME, System.DateTime.Now, string.Empty, string.Empty, Properties.Resources.ERR_CANNOT_SAVE_VIEW_SETTINGS_STATE));
        }
      }
    }

    public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

    /// <summary>
    /// Raises the event only when it has subscribers, since invoking a null delegate would throw.
    /// </summary>
    public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
    {
      if (ButtonClickEvent != null)
      {
        ButtonClickEvent(sender, args);
      }
    }

    private void ViewOptionsControl_Load(object sender, EventArgs e)
    {
      bool saveViewSettings;

      if (ConfigurationAdapter.ReadSaveViewSettings(out saveViewSettings))
      {
        checkEditSaveViewSettings.Checked = saveViewSettings;
      }
      else
      {
        checkEditSaveViewSettings.Checked = false;
      }

      loaded = true;
    }

    private void ViewOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      HelpAdapter.ShowHelp(55820);
      hlpevent.Handled = true;
    }

    private void checkEditSaveViewSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      HelpAdapter.ShowHelp(55827);
      hlpevent.Handled = true;
    }
  }
}
