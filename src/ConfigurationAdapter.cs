using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using torneTec.Common.Configuration;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Provides static methods which allows to read and write user settings
    /// </summary>
    public class ConfigurationAdapter
    {
        /// <summary>
        /// Checks the disclaimer accept, if disclaimer was not accepted
        /// before or different RealTime Test Manger is installed again.
        /// </summary>
        /// <param name="version">RealTime Test Manager's version.</param>
        /// <returns>Returns true, if disclaimer was accepted before.</returns>
        public static bool CheckDisclaimerAccept(Version version)
        {
            bool bSuccess = true;

            string currentInstallation;

            // Assignment inside the condition on purpose: a failed read returns false without
            // comparing, and a successful read of a different version string also yields false. A
            // read that succeeds with an empty stored value differs from any version text and so
            // also counts as not accepted.
            if (bSuccess = ReadCurrentRTTMInstallation(out currentInstallation))
            {
                if (!currentInstallation.Equals(version.ToString()))
                {
                    bSuccess = false;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Reads the recent RealTime Test Manager files that are opened by RealTime Test Manager.
        /// </summary>
        /// <param name="value">The list of recent RealTime Test Manager files that are opened by RealTime Test Manager.</param>
        /// <returns>True, if the list successfully read. False, otherwise.</returns>
        public static bool ReadRecentFiles(out string[] value)
        {
            List<string> fileList = new List<string>();
            bool bSuccess = true;
            // Root section.
            string section = "RealTimeTestManager\\RecentFiles";

            try
            {
                ReadSettings reader = new ReadSettings();

                // Entries are returned in the order GetValueNames reports them; the numeric names
                // written by WriteRecentFiles are not re-sorted here.
                IValueNames values = reader.GetValueNames(section);

                // Add all Files
                for (int i = 0; i < values.Count; i++)
                {
                    string filePath = reader.ReadString(section, values.Item(i),
                        string.Empty);

                    // Empty values are dropped, so the returned array can be shorter than the
                    // number of stored names.
                    if (filePath != string.Empty)
                    {
                        fileList.Add(filePath);
                    }
                }

                value = fileList.ToArray();
            }
            catch (Exception)
            {
                bSuccess = false;
                // On failure callers still get a non-null, empty array, never a partial list.
                value = new string[0];
            }

            return bSuccess;
        }

        /// <summary>
        /// Exports a list containing the recent RealTime Test Manager files.
        /// </summary>
        /// <param name="recentFiles">The recent RealTime Test Manager files.</param>
        /// <returns>True, if the recent RealTime Test Manager files successfully exported. Otherwise false.</returns>
        public static bool WriteRecentFiles(List<string> recentFiles)
        {
            bool bSuccess = true;
            // Root section.
            string section = "RealTimeTestManager\\RecentFiles";

            try
            {
                WriteSettings writer = new WriteSettings();


                // Clear list
                int i = 0;

                // The section is cleared before writing so entries beyond the new list's length do
                // not survive from an earlier, longer list.
                writer.ClearSection(section);

                foreach (string file in recentFiles)
                {
                    if (!string.IsNullOrEmpty(file))
                    {
                        // Value names are the list index, so skipped empty entries leave gaps: for
                        // ["a", "", "b"] the names written are "0" and "2".
                        writer.WriteString(section, i.ToString(), file);
                    }

                    // The index advances even for skipped entries, keeping each name tied to the
                    // item's position in the input list.
                    i++;
                }

                // Nothing is persisted until Save; an exception before it leaves the earlier
                // stored list in place as far as this method is concerned.
                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Reads the RealTime Test Manager's version.
        /// </summary>
        /// <param name="value">The RealTime Test Manager's version.</param>
        /// <returns>True, if the version successfully read. False, otherwise.</returns>
        public static bool ReadCurrentRTTMInstallation(out string value)
        {
            bool bSuccess = true;

            value = string.Empty;

            try
            {
                ReadSettings reader = new ReadSettings();

                // The stored Id is Base64 of the UTF-8 version text, matching what
                // WriteCurrentRTTMInstallation writes; a value that is not valid Base64 makes
                // FromBase64String throw and the method reports false.
                string? encodedPath = reader.ReadString("RealTimeTestManager\\CurrentRTTMInstallation", "Id", string.Empty);
                // An empty stored string decodes to zero bytes, so value becomes empty and the
                // call still reports success.
                byte[]? bytes = Convert.FromBase64String(encodedPath);
                value = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;

        }

        /// <summary>
        /// Exports the current RealTime Test Manager's version.
        /// </summary>
        /// <param name="version">The RealTime Test Manager's version.</param>
        /// <returns>True, if the version successfully exported. False, otherwise.</returns>
        public static bool WriteCurrentRTTMInstallation(Version version)
        {
            bool bSuccess = true;

            string encodedVersion = string.Empty;

            try
            {
                WriteSettings writer = new WriteSettings();

                // A null version writes an empty Id instead of throwing, which later reads back as
                // an empty string.
                if (version != null)
                {
                    encodedVersion = Convert.ToBase64String(Encoding.UTF8.GetBytes(version.ToString()));
                }

                writer.WriteString("RealTimeTestManager\\CurrentRTTMInstallation",
                    "Id", encodedVersion);
                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;

        }

        /// <summary>
        /// Reads the additional module paths.
        /// </summary>
        /// <param name="value">The list of additional module paths.</param>
        /// <param name="codeChecker">True, if settings are for CodeChecker. Otherwise false.</param>
        /// <returns>True, if the list successfully read. False, otherwise.</returns>
        public static bool ReadModulePaths(out string[] value, bool codeChecker = false)
        {
            List<string> moduleList = new List<string>();
            string section = String.Empty;
            bool bSuccess = true;

            // The code checker keeps its own module path list separate from the general one; both
            // read and write pick the section the same way.
            if (codeChecker)
            {
                // Root section.
                section = "RealTimeTestManager\\CodeChecker\\ModulePaths";
            }
            else
            {
                // Root section.
                section = "RealTimeTestManager\\General\\ModulePaths";
            }


            try
            {
                ReadSettings reader = new ReadSettings();
                IValueNames values = reader.GetValueNames(section);

                // Add all Files
                for (int i = 0; i < values.Count; i++)
                {
                    string modulePath = reader.ReadString(section, values.Item(i),
                        string.Empty);

                    if (modulePath != string.Empty)
                    {
                        moduleList.Add(modulePath);
                    }
                }

                value = moduleList.ToArray();
            }
            catch (Exception)
            {
                bSuccess = false;
                value = new string[0];
            }

            return bSuccess;
        }

        /// <summary>
        /// Exports a list containing the additional module paths.
        /// </summary>
        /// <param name="additionalModulePathList">The moudle paths.</param>
        /// <param name="codeChecker">True, if settings are for CodeChecker. Otherwise false.</param>
        /// <returns>True, if the module paths successfully exported. Otherwise false.</returns>
        public static bool WriteModulePaths(BindingList<AdditionalModulePath> additionalModulePathList, bool codeChecker = false)
        {
            bool bSuccess = true;
            string section = string.Empty;

            if (codeChecker)
            {
                // Root section.
                section = "RealTimeTestManager\\CodeChecker\\ModulePaths";
            }
            else
            {
                // Root section.
                section = "RealTimeTestManager\\General\\ModulePaths";
            }


            try
            {
                WriteSettings writer = new WriteSettings();


                // Clear list
                int i = 0;

                // Clearing first means an empty binding list removes every stored path for this
                // section.
                writer.ClearSection(section);

                foreach (AdditionalModulePath modulePath in additionalModulePathList)
                {
                    // Entries whose Path is null or empty are skipped but still consume an index,
                    // as in WriteRecentFiles.
                    if (!string.IsNullOrEmpty(modulePath.Path))
                    {
                        writer.WriteString(section, i.ToString(), modulePath.Path);
                    }

                    i++;
                }

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Get RealTime Testing online help path.
        /// </summary>
        /// <param name="value">Path to RealTime Testing online help.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadHelpPath(out string value, string target)
        {
            bool bSuccess = true;

            value = string.Empty;

            try
            {
                EnvironmentAccessor envAccess = new EnvironmentAccessor();
                // Path.Combine returns target unchanged when target is a rooted path, ignoring the
                // help base path.
                value = Path.Combine(envAccess.OnlineHelpPath, target);
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Get tornetec Python path.
        /// </summary>
        /// <param name="version">Python version.</param>
        /// <param name="value">Path to Pythonwin.exe.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadPythonWinPath(string version, out string value)
        {
            bool bSuccess = false;
            value = string.Empty;

            try
            {
                // Starts with a backslash because it is appended by plain concatenation to the
                // installation path rather than combined.
                string pythonWin = "\\lib\\site-packages\\Pythonwin\\Pythonwin.exe";

                PythonInstallations installations = new PythonInstallations();

                string path = installations.DefaultInstallation.Path + pythonWin;

                // Check if installed version is default version
                if (installations.DefaultInstallation.Version.CompareTo(version) == 0 && File.Exists(path))
                {
                    bSuccess = true;
                    value = path;
                }
                else
                {
                    // No break after a match, so when several installations share the version, the
                    // last one with an existing executable wins.
                    foreach (IPythonInstallation installation in installations)
                    {
                        if (installation.Version.CompareTo(version) == 0)
                        {
                            path = installation.Path + pythonWin;

                            if (File.Exists(path))
                            {
                                bSuccess = true;
                                value = path;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Unlike the other methods, the exception is written to the error stream before
                // reporting failure.
                Console.Error.WriteLine(exception);
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Reads layout of RealTime Test Manager.
        /// </summary>
        /// <param name="dockingLayout">Layout of docking panes.</param>
        /// <param name="barLayout">Layout of bars.</param>
        public static bool ReadLayout(out string dockingLayout, out string barLayout)
        {
            dockingLayout = string.Empty;
            barLayout = string.Empty;
            bool bSuccess = true;

            try
            {
                ReadSettings reader = new ReadSettings();
                dockingLayout = reader.ReadString("RealTimeTestManager\\View",
                    "DockingLayout", string.Empty);
                barLayout = reader.ReadString("RealTimeTestManager\\View",
                    "BarLayout", string.Empty);
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Saves layout of RealTime Test Manager.
        /// </summary>
        /// <param name="dockingLayout">Layout of docking panes.</param>
        /// <param name="barLayout">Layout of bars.</param>
        public static bool WriteLayout(string dockingLayout, string barLayout)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();
                writer.WriteString("RealTimeTestManager\\View", "DockingLayout",
                    dockingLayout);
                writer.WriteString("RealTimeTestManager\\View", "BarLayout",
                    barLayout);
                // Both layout strings are written before the single Save, so they are persisted
                // together.
                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Reads the ConfigurationManager configuration for the Code Checker.
        /// </summary>
        /// <param name="value">The ConfigurationManager configurationfor the Code Checker.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadDefaultCodeCheckerConfiguration(out int value)
        {
            bool bSuccess = true;

            value = 0;

            try
            {
                ReadSettings reader = new ReadSettings();
                // Zero is both the initial value and the default passed to the reader, so a
                // missing entry reads as configuration 0 with success.
                value = reader.ReadInt32("RealTimeTestManager\\CodeChecker", "DefaultConfiguration", value);
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Writes the ConfigurationManager configuration for the Code Checker.
        /// </summary>
        /// <param name="value">The ConfigurationManager configurationfor the Code Checker.</param>
        public static bool WriteDefaultCodeCheckerConfiguration(int value)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();
                writer.WriteInt32("RealTimeTestManager\\CodeChecker",
                    "DefaultConfiguration", value);
                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if layout should be stored when application closes.
        /// </summary>
        /// <param name="value">True, if the layout should be stored.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadSaveViewSettings(out bool value)
        {
            bool bSuccess = true;
            int saveLayoutSettings = 0;
            value = false;

            try
            {
                ReadSettings reader = new ReadSettings();
                saveLayoutSettings = reader.ReadInt32("RealTimeTestManager\\View", "SaveSettings",
                    saveLayoutSettings);
                // Only exactly 1 means true; any other stored number, including 2 or -1, reads as
                // false.
                if (saveLayoutSettings == 1)
                {
                    value = true;
                }
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if view settings should be stored when application closes.
        /// </summary>
        /// <param name="value">True, if view settings should be stored.</param>
        public static bool WriteSaveViewSettings(bool value)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();

                if (value)
                {
                    writer.WriteInt32("RealTimeTestManager\\View",
                        "SaveSettings", 1);
                }
                else
                {
                    writer.WriteInt32("RealTimeTestManager\\View",
                        "SaveSettings", 0);
                }

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if platforms should be searched on startup.
        /// </summary>
        /// <param name="seekPlatformsOnStartup">True, if platforms should be searched on startup.</param>
        /// <param name="seekPlatformsOnStartupForNet">True, if a full network scan should be done on startup.</param>
        public static bool ReadSeekPlatformsOnStartup(out bool seekPlatformsOnStartup, out bool seekPlatformsOnStartupForNet)
        {
            bool bSuccess = true;
            seekPlatformsOnStartup = false;
            seekPlatformsOnStartupForNet = false;

            try
            {
                // This reader is built with an EnvironmentAccessor while the matching writer is
                // not, so read and write may not address the same store.
                ReadSettings reader = new ReadSettings(new EnvironmentAccessor());

                // Both startup options default to 1, so with nothing stored platform search and
                // the full network scan are on.
                if (reader.ReadInt32("Options\\PlatformManagementGeneralProperties", "InitialSearch", 1) == 1)
                {
                    seekPlatformsOnStartup = true;
                }
                if (reader.ReadInt32("Options\\PlatformManagementGeneralProperties", "InitialFullScan", 1) == 1)
                {
                    seekPlatformsOnStartupForNet = true;
                }

            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Stores if platforms should be searched on startup.
        /// </summary>
        /// <param name="seekPlatformsOnStartup">True, if platforms should be searched on startup.</param>
        /// <param name="seekPlatformsOnStartupForNet">True, if a full network scan should be done on startup.</param>
        public static bool WriteSeekPlatformsOnStartup(bool seekPlatformsOnStartup, bool seekPlatformsOnStartupForNet)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();

                // Booleans are stored as 1 or 0 so the reader's "== 1" test round-trips them.
                if (seekPlatformsOnStartup)
                {
                    writer.WriteInt32("Options\\PlatformManagementGeneralProperties",
                        "InitialSearch", 1);
                }
                else
                {
                    writer.WriteInt32("Options\\PlatformManagementGeneralProperties",
                        "InitialSearch", 0);
                }
                if (seekPlatformsOnStartupForNet)
                {
                    writer.WriteInt32("Options\\PlatformManagementGeneralProperties",
                        "InitialFullScan", 1);
                }
                else
                {
                    writer.WriteInt32("Options\\PlatformManagementGeneralProperties",
                        "InitialFullScan", 0);
                }

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if code checker should use gloabl module paths.
        /// </summary>
        /// <param name="value">True, if code checker should use gloabl module paths. False, otherwise.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadCodeCheckerUseGloablModulePaths(out bool value)
        {
            bool bSuccess = true;
            int useGloablModulePaths = 0;
            value = false;

            try
            {
                ReadSettings reader = new ReadSettings();

                useGloablModulePaths = reader.ReadInt32("RealTimeTestManager\\CodeChecker", "UseGloablModulePaths",
                    useGloablModulePaths);
                // Only the stored value 1 maps to true; a missing entry falls back to 0 and reads
                // as false.
                if (useGloablModulePaths == 1)
                {
                    value = true;
                }
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if code should use gloabl module paths.
        /// </summary>
        /// <param name="value">True, if code checker should use gloabl module paths.</param>
        public static bool WriteCodeCheckerUseGloablModulePaths(bool value)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();

                if (value)
                {
                    writer.WriteInt32("RealTimeTestManager\\CodeChecker",
                        "UseGloablModulePaths", 1);
                }
                else
                {
                    writer.WriteInt32("RealTimeTestManager\\CodeChecker",
                        "UseGloablModulePaths", 0);
                }

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Read editor path.
        /// </summary>
        /// <param name="value">Editor path.</param>
        /// <returns>True, if success. Otherwise false.</returns>
        public static bool ReadEditorPath(out string value)
        {
            bool bSuccess = true;
            value = String.Empty;

            try
            {
                ReadSettings reader = new ReadSettings();

                // A missing entry yields an empty path with success, so callers must treat an
                // empty string as no editor set.
                value = reader.ReadString("RealTimeTestManager\\General", "EditorPath",
                    String.Empty);
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Writes editor path.
        /// </summary>
        /// <param name="value">Editor path.</param>
        public static bool WriteEditorPath(string value)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();

                writer.WriteString("RealTimeTestManager\\General", "EditorPath",
                    value);

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if RTT unzips demos on start.
        /// </summary>
        /// <returns>True, if RTTM should unzip demos on start. Otherwise false.</returns>
        public static bool ReadUnzipDemosOnStart()
        {
            // Here the return value is the setting itself, not a success flag: a missing entry,
            // any text other than the exact lowercase "true", and a read failure all return false
            // and cannot be told apart.
            bool bSuccess = false;
            string value = string.Empty;

            try
            {
                ReadSettings readerSettings = new ReadSettings();

                value = readerSettings.ReadString("RealTimeTestManager\\General", "UnzipDemosOnStart", string.Empty);
                // The comparison is case-sensitive, so "True" reads as false; the writer always
                // stores lowercase "true" or "false".
                if (value == "true")
                {
                    bSuccess = true;
                }
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines if RTTM should unzip demos on start.
        /// </summary>
        /// <param name="value">True, if RTTM should unzip demos on start.</param>
        public static bool WriteUnzipDemosOnStart(bool value)
        {
            bool bSuccess = true;

            try
            {
                WriteSettings writer = new WriteSettings();

                if (value)
                {
                    // Stored as text rather than a 1/0 integer, unlike the other boolean settings
                    // in this class.
                    writer.WriteString("RealTimeTestManager\\General", "UnzipDemosOnStart", "true");
                }
                else
                {
                    writer.WriteString("RealTimeTestManager\\General", "UnzipDemosOnStart", "false");
                }

                writer.Save();
            }
            catch (Exception)
            {
                bSuccess = false;
            }

            return bSuccess;
        }
    }
}
