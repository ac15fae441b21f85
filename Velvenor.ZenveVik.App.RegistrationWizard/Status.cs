/*
 * Pairs a success flag with an optional message; the one-argument constructor leaves Message null.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    class Status
    {
        public Status(bool success)
        {
            Success = success;
        }

        public Status(bool success, string message) : this(success)
        {
            Message = message;
        }

        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
