namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// One entry of a module path list that the options pages edit.
    /// </summary>
    public class AdditionalModulePath
    {
        public string Path { get; set; }
    }
}
