using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  /// <summary>
  /// Opens topics of the RealTime Testing help file.
  /// </summary>
  public static class HelpAdapter
  {
    #region Methods

    /// <summary>
    /// Opens the given topic of the help file.
    /// </summary>
    /// <param name="topic">context id of the topic</param>
    public static void ShowHelp(int topic)
    {
      // Nothing is shown when the path of the help file cannot be read.
      string helpFile;
      if (ConfigurationAdapter.ReadHelpPath(out helpFile, Resources.HELP_FILE_RTT))
        HelpDeskAdapter.ShowHelp(helpFile, HelpNavigator.TopicId, topic.ToString());
    }

    #endregion
  }
}
