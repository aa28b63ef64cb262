/*
 * Runs an external variable manager tool from a tools folder given at construction and reports
 * whether it succeeded. CallVariableManager starts the tool with no window and captures its
 * standard output. It counts only exit code zero as success. GetParameterDescription turns a
 * VariableManagerParameter into its argument text by reading the member's Description attribute
 * through reflection, returning null when the attribute is absent.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public class VariableManagerAdapter
  {
    private string rttToolsPath;

    public VariableManagerAdapter(string rttToolsPath)
    {
      this.rttToolsPath = rttToolsPath;
    }

    private bool CallVariableManager(string parameter, out string stdout)
    {
      bool success = false;
      Process prozess = new Process();
      prozess.StartInfo.CreateNoWindow = true;
      prozess.StartInfo.UseShellExecute = false;
      prozess.StartInfo.RedirectStandardOutput = true;
      prozess.StartInfo.FileName = Path.Combine(rttToolsPath, Properties.Resources.TOOL_NAME_VARIABLEMANAGER);
      prozess.StartInfo.Arguments = parameter;
      prozess.Start();
      // Reading all output before WaitForExit stops the child from blocking on a full output pipe
      // while the parent waits.
      stdout = prozess.StandardOutput.ReadToEnd();
      prozess.WaitForExit();
      if (prozess.ExitCode == 0)
      {
        success = true;
      }
      prozess.Dispose();
      return success;
    }

    private string GetParameterDescription(VariableManagerParameter parameter)
    {
      var attributes = (DescriptionAttribute[])typeof(VariableManagerParameter).GetField(parameter.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
      if (attributes.Length == 0)
      {
        return null;
      }
      return attributes[0].Description;
    }
  }
}
