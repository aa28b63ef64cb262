using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Opens topics of the RealTime Testing help file.
    /// </summary>
    public static class HelpAdapter
    {
        /// <summary>
        /// Opens the given topic of the help file.
        /// </summary>
        /// <param name="topic">context id of the topic</param>
        /// <returns>the help file opened; null when its path cannot be read</returns>
        public static string ShowHelp(int topic)
        {
            string helpFile;
            if (!ConfigurationAdapter.ReadHelpPath(out helpFile, Resources.HELP_FILE_RTT))
            {
                return null;
            }
            HelpDeskAdapter.ShowHelp(helpFile, HelpNavigator.TopicId, topic.ToString());
            return helpFile;
        }
    }
}
