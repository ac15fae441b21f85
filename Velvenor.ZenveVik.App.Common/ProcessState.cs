/*
 * Stages a running process reports, and the callback signature that passes a state with its
 * message.
 */
namespace Velvenor.ZenveVik.App.Common
{
    public enum ProcessState
    {
        Info = 0,
        Running,
        Executing,
        Complete,
        Error,
        FinishedSuccessfully,
        FinishedWithErrors,
    }

    public delegate void NewStateDelegate(ProcessState state, string message);
}
