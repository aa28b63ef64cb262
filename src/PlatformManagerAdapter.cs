using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// adapter for calling the platform manager tool
    /// </summary>
    public class PlatformManagerAdapter
    {
        #region PRIVATE ATTRIBUTES

        private string rttToolsPath;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="rttToolsPath">path of the tools directory</param>
        public PlatformManagerAdapter(string rttToolsPath)
        {
            this.rttToolsPath = rttToolsPath;
        }

        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// calls platform manager exe with parameters
        /// </summary>
        /// <param name="parameter">parameters</param>
        /// <param name="stdout">output</param>
        /// <returns>true if platform manager exe returns without error else false</returns>
        private bool CallPlatformManager(string parameter, out string stdout)
        {
            bool ret = false;

            Process p = new Process();
            p.StartInfo.CreateNoWindow = true;
            // Shell execution must be off for standard output to be redirected.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = Path.Combine(this.rttToolsPath, Resources.TOOL_NAME_PLATFORMMANAGER);
            p.StartInfo.Arguments = parameter;
            p.Start();
            // Output is read to the end before WaitForExit. Waiting first can block for good once
            // the child fills the output pipe.
            stdout = p.StandardOutput.ReadToEnd();
            p.WaitForExit();

            // Only exit code 0 counts as success. The output is returned either way.
            if (p.ExitCode == 0)
            {
                ret = true;
            }
            p.Dispose();

            return ret;
        }

        /// <summary>
        /// Gets the description of parameter
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>description of parameter</returns>
        private string GetParameterDescription(PlatformManagerParameter parameter)
        {
            DescriptionAttribute[] attributes = typeof(PlatformManagerParameter).GetField(parameter.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)
                as DescriptionAttribute[];
            // A member without a [Description] attribute yields null.
            if (attributes.Length == 0)
            {
                return null;
            }
            return attributes[0].Description;
        }

        #endregion
    }
}
