using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// Points the settings store at a new temporary file for each test, and removes it after.
    /// </summary>
    public abstract class Settings : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "rtt-tests-" + Guid.NewGuid().ToString("N"));

        protected Settings()
        {
            Directory.CreateDirectory(this.Folder);
            Environment.SetEnvironmentVariable("RTT_SETTINGS_FILE", Path.Combine(this.Folder, "settings.xml"));
        }

        public virtual void Dispose()
        {
            Directory.Delete(this.Folder, true);
        }

        protected string File(string name, string text = "")
        {
            string path = Path.Combine(this.Folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }
    }
}
