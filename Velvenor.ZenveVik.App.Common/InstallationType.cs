using System;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// The kinds a deployment type folder can be.
    /// </summary>
    public enum InstallationType
    {
        Msi = 0,
        Script,
        AppV,
    }

    public static class InstallationTypeFormatter
    {
        public static InstallationType Parse(string value)
        {
            return (InstallationType)Enum.Parse(typeof(InstallationType), value, true);
        }
    }
}
