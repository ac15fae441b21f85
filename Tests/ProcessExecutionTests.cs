/*
 * Checks AppEnvironment placeholder expansion and CustomProcess execution. Setting a name twice
 * keeps the last value, and names match without regard to case. Values are inserted without being
 * expanded again, and system variables are expanded afterwards. CustomProcess runs an expanded
 * command, returns its exit code, checks it against a success list, and throws TimeoutException
 * when the time limit passes.
 */
using System;
using Velvenor.ZenveVik.App.ProcessExecution;
using Xunit;

namespace Tests
{
    public class ProcessExecutionTests
    {
        [Fact]
        public void ExpandMatchesPlaceholdersIgnoringCaseAndKeepsOneValuePerName()
        {
            var env = new AppEnvironment();
            env.SetEnvironmentVariable(AppEnvVarName.Manufacturer, "Old");
            env.SetEnvironmentVariable(AppEnvVarName.Manufacturer, "Acme");

            Assert.Equal(@"Acme\Acme", env.Expand(@"%manufacturer%\%MANUFACTURER%"));
            // A name that was never set reads as an empty string.
            Assert.Equal(string.Empty, env[AppEnvVarName.Version]);
        }

        [Fact]
        public void ExpandInsertsValueHoldingItsOwnPlaceholderOnce()
        {
            var env = new AppEnvironment();
            env.SetEnvironmentVariable(AppEnvVarName.ProductName, "a%ProductName%b");

            // Each placeholder is replaced once by the raw value, so the %ProductName% inside the
            // value stays as text.
            Assert.Equal("a%ProductName%b-a%ProductName%b", env.Expand("%ProductName%-%ProductName%"));
        }

        [Fact]
        public void ExpandResolvesSystemVariablesAfterPlaceholders()
        {
            // Sets the variable for the current process, where the Expand below looks it up.
            Environment.SetEnvironmentVariable("ZENVEVIK_TEST_ROOT", "/share");
            var env = new AppEnvironment();
            env.SetEnvironmentVariable(AppEnvVarName.SourcePath, "%ZENVEVIK_TEST_ROOT%/dev");

            // A variable defined nowhere is left as text.
            Assert.Equal("/share/dev/%NOT_SET_ANYWHERE%", env.Expand("%SourcePath%/%NOT_SET_ANYWHERE%"));
        }

        [Fact]
        public void CustomProcessRunsExpandedCommandAndValidatesExitCode()
        {
            var env = new AppEnvironment();
            env.SetEnvironmentVariable(AppEnvVarName.Version, "3");
            // "exit %Version%" becomes "exit 3", and 3 is not in the success list 0, 3010.
            var process = new CustomProcess("/bin/sh", "-c \"exit %Version%\"", 30, new[] { 0, 3010 });

            int exitCode = process.Exec(env);

            Assert.Equal(3, exitCode);
            Assert.False(process.ValidateExitCode(exitCode));
            Assert.True(process.ValidateExitCode(3010));
        }

        [Fact]
        public void CustomProcessKillsProcessOnTimeout()
        {
            // sleep 20 runs past the limit of 1 given to the constructor.
            var process = new CustomProcess("/bin/sleep", "20", 1, new[] { 0 });

            Assert.Throws<TimeoutException>(() => process.Exec(new AppEnvironment()));
        }
    }
}
