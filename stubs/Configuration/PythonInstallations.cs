// Stand-in for the maker's settings library torneTec.Common.Configuration (not served here):
// the Python installations of this machine, found by asking the python3 on the PATH.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace torneTec.Common.Configuration
{
    public interface IPythonInstallation
    {
        /// <summary>The installation's folder (sys.prefix).</summary>
        string Path { get; }

        /// <summary>Major and minor version, e.g. "3.11".</summary>
        string Version { get; }
    }

    public class PythonInstallations : IEnumerable<IPythonInstallation>
    {
        private readonly List<IPythonInstallation> installations = new List<IPythonInstallation>();

        public PythonInstallations()
        {
            ProcessStartInfo start = new ProcessStartInfo("python3", "-c \"import sys; print(sys.prefix); print('%d.%d' % sys.version_info[:2])\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string[] lines = process.StandardOutput.ReadToEnd().Split('\n');
                process.WaitForExit();
                this.installations.Add(new Installation(lines[0].Trim(), lines[1].Trim()));
            }
        }

        public IPythonInstallation DefaultInstallation
        {
            get { return this.installations[0]; }
        }

        public IEnumerator<IPythonInstallation> GetEnumerator()
        {
            return this.installations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private class Installation : IPythonInstallation
        {
            public Installation(string path, string version)
            {
                this.Path = path;
                this.Version = version;
            }

            public string Path { get; private set; }

            public string Version { get; private set; }
        }
    }
}
