using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Index of each configuration in the code checker's configuration box.
    /// </summary>
    public enum ConfigurationCodeCheckerIndex
    {
        /// <summary>Critical checks only.</summary>
        Critical,
        /// <summary>Checks relevant for Real-Time Testing.</summary>
        Rtt,
        /// <summary>All checks.</summary>
        All,
        /// <summary>A custom .rc file.</summary>
        Custom
    }

    /// <summary>
    /// What one analysis gave back to the control.
    /// </summary>
    public class CodeCheckerResult
    {
        /// <summary>
        /// Gets or sets how the analysis ended.
        /// </summary>
        public CodeChecker.Result Result { get; set; }

        /// <summary>
        /// Gets or sets the tool's output, one message a line.
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// Gets or sets the error text of a failed analysis.
        /// </summary>
        public string Errors { get; set; }
    }

    /// <summary>
    /// Checks Python files with the code checker tool (pylint) and hands its messages to the
    /// result view through the plugin.
    /// </summary>
    public class CodeChecker
    {
        /// <summary>
        /// Each message is written on one line, fields split by '|', the message text last.
        /// </summary>
        private const string MessageTemplate = "{abspath}|{module}|{obj}|{line}|{msg_id}|{category}|{symbol}|{msg}";

        private Plugin plugin;

        /// <summary>
        /// How an analysis ended.
        /// </summary>
        public enum Result
        {
            /// <summary>The tool ran; its messages are in the output.</summary>
            Success,
            /// <summary>A syntax error or a failure of the tool.</summary>
            Error,
            /// <summary>The tool could not be run.</summary>
            Exception,
            /// <summary>The worker was asked to cancel.</summary>
            Aborted,
            /// <summary>Never returned by Analyse.</summary>
            Undefined
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeChecker"/> class.
        /// </summary>
        /// <param name="plugin">The Plugin whose tool path and events are used.</param>
        public CodeChecker(Plugin plugin)
        {
            this.plugin = plugin;
        }

        /// <summary>
        /// Gets or sets the configuration: "builtin:critical", "builtin:rtt", "builtin:all" or the
        /// path of a custom .rc file.
        /// </summary>
        public string Configuration { get; set; }

        /// <summary>
        /// Gets or sets the Python files to check.
        /// </summary>
        public List<string> Input { get; set; }

        /// <summary>
        /// Runs the code checker on the input files. A syntax error or a failure of the tool
        /// gives Error with the tool's text in errors; a cancel request of the worker gives
        /// Aborted.
        /// </summary>
        /// <param name="output">The tool's output.</param>
        /// <param name="errors">The error text when the result is not Success.</param>
        /// <param name="worker">The worker whose cancel request stops the tool, or null.</param>
        /// <returns>How the analysis ended.</returns>
        public Result Analyse(out string output, out string errors, BackgroundWorker worker)
        {
            output = string.Empty;
            errors = string.Empty;
            try
            {
                Process process = new Process();
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.FileName = Path.Combine(this.plugin.ToolPath, Resources.TOOL_NAME_CODECHECKER);
                process.StartInfo.Arguments = this.GetArguments();
                process.StartInfo.EnvironmentVariables["PYTHONPATH"] = string.Join(Path.PathSeparator.ToString(), GetModulePaths());

                StringBuilder stdout = new StringBuilder();
                StringBuilder stderr = new StringBuilder();
                process.OutputDataReceived += (sender, e) => { if (e.Data != null) { stdout.AppendLine(e.Data); } };
                process.ErrorDataReceived += (sender, e) => { if (e.Data != null) { stderr.AppendLine(e.Data); } };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                while (!process.WaitForExit(100))
                {
                    if (worker != null && worker.CancellationPending)
                    {
                        process.Kill();
                        process.WaitForExit();
                        return Result.Aborted;
                    }
                }
                process.WaitForExit();
                output = stdout.ToString();
                errors = stderr.ToString();

                // A file that does not parse is reported as message E0001. The control knows a
                // syntax error by its last line "SyntaxError: invalid syntax" and shows the line
                // four from the end, so the text is laid out as Python reports one: the file and
                // line, the message, a caret, then that last line.
                foreach (string[] fields in ParseMessages(output))
                {
                    if (fields[4] == "E0001")
                    {
                        errors = string.Join("\n", "  File \"" + Path.GetFullPath(fields[0]) + "\", line " + fields[3], "    " + fields[7], "    ^", "SyntaxError: invalid syntax");
                        return Result.Error;
                    }
                }

                // Exit status bits 2, 4, 8 and 16 tell the categories of the messages found; any
                // other bit (1 fatal, 32 usage error, a crash) means the tool itself failed.
                if ((process.ExitCode & ~(2 | 4 | 8 | 16)) != 0)
                {
                    errors = GetToolError(output, errors, process.ExitCode);
                    return Result.Error;
                }
                return Result.Success;
            }
            catch (Exception ex)
            {
                errors = ex.Message;
                return Result.Exception;
            }
        }

        /// <summary>
        /// Clears the result view, then passes each message of the tool's output to it.
        /// </summary>
        /// <param name="output">The output of a successful analysis.</param>
        public void DisplayResult(string output)
        {
            this.plugin.FireNewCodeCheckerMessageEvent(this, new CodeCheckerMessageEventArgs(CodeCheckerMessageIcon.Info, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty, string.Empty, true));
            foreach (string[] fields in ParseMessages(output))
            {
                this.plugin.FireNewCodeCheckerMessageEvent(this, new CodeCheckerMessageEventArgs(GetIcon(fields[5]), fields[4], fields[0], fields[1], fields[2], int.Parse(fields[3]), fields[7], fields[6], false));
            }
        }

        /// <summary>
        /// Splits each line of the tool's output that MessageTemplate wrote into its eight fields;
        /// other lines are skipped.
        /// </summary>
        private static IEnumerable<string[]> ParseMessages(string output)
        {
            foreach (string line in output.Split('\n'))
            {
                string[] fields = line.TrimEnd('\r').Split(new char[] { '|' }, 8);
                int lineNumber;
                if (fields.Length == 8 && int.TryParse(fields[3], out lineNumber))
                {
                    yield return fields;
                }
            }
        }

        /// <summary>
        /// The error text of a failed run: a line with the exit code, then the lines of the tool's
        /// output and error output, leaving out empty lines, module headers ("*****") and all
        /// messages but fatal ones.
        /// </summary>
        private static string GetToolError(string output, string errors, int exitCode)
        {
            List<string> lines = new List<string>() { string.Format("{0} exited with code {1}.", Resources.TOOL_NAME_CODECHECKER, exitCode) };
            foreach (string line in (output + errors).Split('\n').Select(text => text.TrimEnd('\r')))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("*************") && !ParseMessages(line).Any(fields => fields[5] != "fatal"))
                {
                    lines.Add(line);
                }
            }
            return string.Join("\n", lines);
        }

        private string GetArguments()
        {
            StringBuilder arguments = new StringBuilder();
            switch (this.Configuration)
            {
                case "builtin:critical":
                    arguments.Append("--errors-only ");
                    break;
                case "builtin:rtt":
                    arguments.Append("--disable=C,R ");
                    break;
                case "builtin:all":
                    arguments.Append("--enable=all ");
                    break;
                default:
                    arguments.AppendFormat("\"--rcfile={0}\" ", this.Configuration);
                    break;
            }
            arguments.AppendFormat("--reports=n --score=n \"--msg-template={0}\"", MessageTemplate);
            foreach (string file in this.Input)
            {
                arguments.AppendFormat(" \"{0}\"", file);
            }
            return arguments.ToString();
        }

        /// <summary>
        /// The code checker's own module paths, and the global ones when the options say so.
        /// </summary>
        private static List<string> GetModulePaths()
        {
            List<string> paths = new List<string>();
            string[] modulePaths;
            bool useGlobal;
            ConfigurationAdapter.ReadModulePaths(out modulePaths, true);
            paths.AddRange(modulePaths);
            if (ConfigurationAdapter.ReadCodeCheckerUseGloablModulePaths(out useGlobal) && useGlobal)
            {
                ConfigurationAdapter.ReadModulePaths(out modulePaths, false);
                paths.AddRange(modulePaths);
            }
            return paths;
        }

        private static CodeCheckerMessageIcon GetIcon(string category)
        {
            switch (category)
            {
                case "fatal":
                case "error":
                    return CodeCheckerMessageIcon.Error;
                case "warning":
                    return CodeCheckerMessageIcon.Warning;
                case "convention":
                case "refactor":
                case "info":
                    return CodeCheckerMessageIcon.Info;
                default:
                    return CodeCheckerMessageIcon.Question;
            }
        }
    }
}
