using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// adapter for calling the bytecode generator tool
    /// </summary>
    public class ByteCodeGeneratorAdapter
    {
        #region PUBLIC METHODS

        /// <summary>
        /// compiles a python file to a bytecode file beside it
        /// </summary>
        /// <param name="server">server whose tools folder holds the bytecode generator</param>
        /// <param name="pyFile">python file</param>
        /// <param name="userSearchPaths">paths where imported modules are looked for</param>
        /// <param name="ignoreMissingModules">true to skip the check of imported modules</param>
        /// <returns>path of the bytecode file</returns>
        public string GenerateBCGFile(Server server, string pyFile, string[] userSearchPaths, bool ignoreMissingModules)
        {
            StringBuilder parameter = new StringBuilder();
            parameter.AppendFormat("{0} {1} \"{2}\"", GetParameterDescription(ByteCodeGeneratorParameter.Generate),
                GetParameterDescription(ByteCodeGeneratorParameter.FileName), pyFile);
            foreach (string path in userSearchPaths)
            {
                parameter.AppendFormat(" {0} \"{1}\"", GetParameterDescription(ByteCodeGeneratorParameter.UserSearchPath), path);
            }
            if (ignoreMissingModules)
            {
                parameter.Append(" " + GetParameterDescription(ByteCodeGeneratorParameter.IgnoreMissingModules));
            }
            parameter.Append(" " + GetParameterDescription(ByteCodeGeneratorParameter.NotSign));

            Process p = new Process();
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = Path.Combine(server.ToolPath, Resources.TOOL_NAME_BYTECODEGENERATOR);
            p.StartInfo.Arguments = parameter.ToString();
            p.Start();
            string stdout = p.StandardOutput.ReadToEnd();
            p.WaitForExit();

            if (p.ExitCode != 0)
            {
                throw new InvalidOperationException(stdout.Trim());
            }
            return Path.ChangeExtension(pyFile, Resources.FILE_EXT_BCG);
        }

        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// Gets the description of parameter
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>description of parameter</returns>
        private static string GetParameterDescription(ByteCodeGeneratorParameter parameter)
        {
            DescriptionAttribute[] attributes = typeof(ByteCodeGeneratorParameter).GetField(parameter.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)
                as DescriptionAttribute[];
            return attributes[0].Description;
        }

        #endregion
    }
}
