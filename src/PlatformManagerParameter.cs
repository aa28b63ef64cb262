/*
 * Two platform manager queries, each with its command-line switch stored as a Description
 * attribute.
 */
using System.ComponentModel;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public enum PlatformManagerParameter
  {
    [Description("-p")]
    GetPlatforms,
    [Description("-w")]
    GetWorkingBoard
  }
}
