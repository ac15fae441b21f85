/*
 * Architecture names are parsed ignoring case, so "x64" gives X64. Enum.Parse also accepts
 * numbers, so "1" gives X86. Formatting returns the enum name.
 */
using System;

namespace Velvenor.ZenveVik.App.Common
{
    public enum Architecture
    {
        Unknown = 0,
        X86,
        X64,
    }

    public static class ArchitectureFormatter
    {
        public static Architecture Parse(string value)
        {
            return (Architecture)Enum.Parse(typeof(Architecture), value, true);
        }

        public static string ToString(Architecture architecture)
        {
            return architecture.ToString();
        }
    }
}
