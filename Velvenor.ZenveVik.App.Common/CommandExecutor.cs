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
        /// Throws a ZenveVikAppException when the process fails to run or its exit code is not
        /// accepted.
        /// </summary>
        public void ExecuteCustomCommand(CustomCommand command, IAppEnvironment appEnvironment)
        {
            if (command == null)
            {
                return;
            }

            OnNewState?.Invoke(ProcessState.Executing, string.Format("{0} {1}", appEnvironment.Expand(command.FileName), appEnvironment.Expand(command.Arguments)));
            var process = new CustomProcess(command.FileName, command.Arguments, command.Timeout, command.SuccessExitCodes);
            int exitCode;
            try
            {
                exitCode = process.Exec(appEnvironment);
            }
            catch (Exception e)
            {
                throw new ZenveVikAppException(ZenveVikAppExceptionType.CommandFailed, e.Message, e);
            }
            if (!process.ValidateExitCode(exitCode))
            {
                throw new ZenveVikAppException(ZenveVikAppExceptionType.CommandFailed, string.Format("The command '{0}' ended with the exit code {1}.", command.FileName, exitCode), null);
            }
        }
    }
}
