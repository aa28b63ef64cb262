// Stand-in for the RTT Manager's help topics (the host's help, not available here): topic numbers of the code checker view.
namespace HelpAbsLayerInterfaces
{
    /// <summary>
    /// Context help topic numbers; the numbers here are free ones in the plug-in's range.
    /// </summary>
    public static class RTTContextHelp
    {
        public const int PluginCodeChecker = 55808;
        public const int PluginCodeCheckerSelect = 55809;
        public const int PluginCodeCheckerConfigSelect = 55810;
        public const int PluginCodeCheckerStart = 55811;
        public const int PluginCodeCheckerCancel = 55812;
    }
}
