/*
 * Runs an external program without a window, expanding its file name and arguments through an
 * IAppEnvironment and logging standard output as info and standard error as warnings, line by
 * line. Exec waits up to a timeout given in seconds, kills the process and throws on expiry, and
 * otherwise returns the exit code. ValidateExitCode then checks that code against the success
 * codes supplied at construction and logs the outcome.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Permissions;
using System.Text;

namespace Velvenor.ZenveVik.App.ProcessExecution
{
    public class CustomProcess
    {
        private string fileName;
        private string arguments;
        private int timeout;
        private IEnumerable<int> successExitCodes;

        public CustomProcess(string fileName, string arguments, int timeout, IEnumerable<int> successExitCodes)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty");
            }

            this.fileName = fileName;
            this.arguments = arguments;
            // Seconds become milliseconds, capped to avoid overflow: 30 gives 30000, while
            // anything from 2147483 up gives Int32.MaxValue.
            this.timeout = timeout < Int32.MaxValue / 1000 ? timeout * 1000 : Int32.MaxValue;
            this.successExitCodes = successExitCodes;
        }

        /// <summary>
        /// Returns the same sequence passed to the constructor, unsorted.
        /// </summary>
        public IEnumerable<int> SuccessExitCodes => ListSuccessExitCodes();

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public int Exec(IAppEnvironment appEnvironment)
        {
            int exitCode = 0;
            try
            {
                var startInfo = new ProcessStartInfo();
                // Expansion happens at execution time, so variables set after construction are
                // used.
                startInfo.FileName = appEnvironment.Expand(fileName);
                startInfo.Arguments = appEnvironment.Expand(arguments);
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                // Both streams are decoded with code page 850.
                startInfo.StandardOutputEncoding = Encoding.GetEncoding(850);
                startInfo.StandardErrorEncoding = Encoding.GetEncoding(850);
                startInfo.CreateNoWindow = true;
                // Redirecting the streams requires UseShellExecute to be false.
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = false;

                Log.InfoFormat("Start script process: FileName='{0}' Arguments='{1}'", startInfo.FileName,
                    startInfo.Arguments);

                using (var process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.EnableRaisingEvents = true;
                    process.OutputDataReceived += ProcessOutputDataReceived;
                    process.ErrorDataReceived += ProcessErrorDataReceived;
                    process.Start();
                    // Asynchronous reading must begin after Start; draining both streams keeps a
                    // full pipe from blocking the child.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    if (!process.WaitForExit(timeout))
                    {
                        // The untimed wait after the kill lets ExitCode be read for the message;
                        // the TimeoutException then passes through the catch below.
                        process.Kill();
                        process.WaitForExit();
                        throw new TimeoutException(string.Format("Script execution timeout reached. The process was killed: ExitCode='{0}'", process.ExitCode));
                    }
                    // The timed wait may return before the output readers are drained; this
                    // wait returns once the last output and error lines were logged.
                    process.WaitForExit();

                    Log.InfoFormat("Script process completed successfully: ExitCode='{0}'", process.ExitCode);
                    exitCode = process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                // Every failure, a timeout included, is logged and rethrown unchanged, so exitCode
                // is returned only after a normal exit.
                Log.Error("Script process failed", ex);
                throw;
            }

            return exitCode;
        }

        public bool ValidateExitCode(int exitCode)
        {
            // The success codes must not be null here, since OrderBy throws on a null source;
            // sorting affects only the logged list.
            var validListCode = ListSuccessExitCodes().OrderBy(x => x).ToList();

            bool retVal = validListCode.Contains(exitCode);

            var validExitCodes = new StringBuilder();
            validExitCodes.Append("[");

            // Builds the log text: codes {3010, 0} appear as "[0, 3010]", and an empty list as
            // "[]".
            for (int i = 0; i < validListCode.Count(); i++)
            {
                validExitCodes.Append(validListCode.ElementAt(i));
                if (i != validListCode.Count() - 1)
                {
                    validExitCodes.Append(", ");
                }
            }
            validExitCodes.Append("]");

            // A code outside the list is only logged as an error; the caller learns of it through
            // the false return.
            if (retVal)
            {
                Log.InfoFormat("validate exitCode completed successfully. Exit Code='{0}' Valid Exit Codes='{1}'", exitCode, validExitCodes.ToString());
            }
            else
            {
                Log.ErrorFormat("invalid exitCode. Exit Code='{0}' Valid Exit Codes='{1}'", exitCode, validExitCodes.ToString());
            }

            return retVal;
        }

        protected IEnumerable<int> ListSuccessExitCodes()
        {
            return successExitCodes;
        }

        private void ProcessErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // The handler also runs with null Data when the stream ends, and that null is passed
            // to the logger as is.
            Log.Warn(e.Data);
        }

        private void ProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            Log.Info(e.Data);
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
