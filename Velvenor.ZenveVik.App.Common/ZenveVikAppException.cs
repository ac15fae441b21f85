/*
 * Exception carrying a ZenveVikAppExceptionType beside its message and inner exception, telling
 * whether copying, registering, reading the configuration file or a command failed.
 */
using System;

namespace Velvenor.ZenveVik.App.Common
{
    public enum ZenveVikAppExceptionType
    {
        CopyFailed = 0,
        RegisterAppFailed,
        ConfigurationFileReadingFailed,
        CommandFailed,
    }

    public class ZenveVikAppException : Exception
    {
        public ZenveVikAppException(ZenveVikAppExceptionType type, string message, Exception inner)
            : base(message, inner)
        {
            Type = type;
        }

        public ZenveVikAppExceptionType Type { get; private set; }
    }
}
