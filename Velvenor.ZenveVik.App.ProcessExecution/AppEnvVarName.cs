/*
 * Names of the application variables usable as %Name% placeholders.
 */
namespace Velvenor.ZenveVik.App.ProcessExecution
{
    public enum AppEnvVarName
    {
        Manufacturer = 0,
        ProductName,
        Version,
        PackageVersion,
        SourcePath,
        DestinationPath,
    }
}
