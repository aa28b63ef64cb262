/*
 * Two variable manager actions, with -s and -g as their arguments.
 */
using System.ComponentModel;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public enum VariableManagerParameter
  {
    [Description("-s")]
    Save,
    [Description("-g")]
    Generate
  }
}
