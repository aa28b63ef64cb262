/*
 * Lists option words for a bytecode generator command line; each member's Description attribute
 * holds its literal argument text, such as a switch or sign/notsign.
 */
using System.ComponentModel;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public enum ByteCodeGeneratorParameter
  {
    [Description("-g")]
    Generate,
    [Description("sign")]
    Sign,
    [Description("notsign")]
    NotSign,
    [Description("-m")]
    Mode,
    [Description("-p")]
    UserSearchPath,
    [Description("-f")]
    FileName,
    [Description("-v")]
    Verbose,
    [Description("-i")]
    IgnoreMissingModules
  }
}
