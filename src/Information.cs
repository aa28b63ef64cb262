using System;
using System.Reflection;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// information about the plugin assembly
    /// </summary>
    public static class Information
    {
        /// <summary>
        /// returns the version of the plugin assembly
        /// </summary>
        /// <returns>version</returns>
        public static Version GetVersion()
        {
            return typeof(Information).Assembly.GetName().Version;
        }
    }
}
