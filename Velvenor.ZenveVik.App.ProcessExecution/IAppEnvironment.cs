/*
 * Contract for reading and setting application variables by enum or string name and expanding
 * %Name% placeholders.
 */
namespace Velvenor.ZenveVik.App.ProcessExecution
{
    public interface IAppEnvironment
    {
        string this[AppEnvVarName name] { get; }

        void SetEnvironmentVariable(AppEnvVarName name, string value);

        string GetEnvironmentVariable(AppEnvVarName name);

        string GetEnvironmentVariable(string name);

        string Expand(string value);
    }
}
