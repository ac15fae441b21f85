using System;
using Velvenor.ZenveVik.App.ProcessExecution;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Runs a site's command through CustomProcess; a null command does nothing.
    /// </summary>
    public class CommandExecutor
    {
        public event NewStateDelegate OnNewState;

        /// <summary>
        /// Throws when the process fails to run or its exit code is not accepted.
        /// </summary>
        public void ExecuteCustomCommand(CustomCommand command, IAppEnvironment appEnvironment)
        {
            if (command == null)
            {
                return;
            }

            OnNewState?.Invoke(ProcessState.Executing, string.Format("{0} {1}", appEnvironment.Expand(command.FileName), appEnvironment.Expand(command.Arguments)));
            var process = new CustomProcess(command.FileName, command.Arguments, command.Timeout, command.SuccessExitCodes);
            int exitCode = process.Exec(appEnvironment);
            if (!process.ValidateExitCode(exitCode))
            {
                throw new InvalidOperationException(string.Format("The command '{0}' ended with the exit code {1}.", command.FileName, exitCode));
            }
        }
    }
}
