/*
 * Carries a process exit code next to the message, so console callers can tell which kind of
 * failure occurred.
 */
using System;
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    public class ConsoleRegistrationException : Exception
    {

        public ConsoleRegistrationException(int exitCode, string message) : base(message)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; private set; }
    }
}
