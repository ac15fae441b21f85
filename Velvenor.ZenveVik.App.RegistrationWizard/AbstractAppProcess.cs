using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Process launched when wi click on launch application button
    /// </summary>
    internal abstract class AbstractAppProcess
    {
        #region Fields

        private System.Threading.Thread thread;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Execute the process, the call must be realized from a different thread
        /// </summary>
        protected abstract void Execute();

        #endregion Methods

        #region Delegates and Events

        /// <summary>
        /// Event raised when process change status
        /// </summary>
        public event NewStateDelegate OnNewState;

        #endregion Delegates and Events

        #region Methods

        /// <summary>
        /// Call the process to start
        /// </summary>
        public void Start(bool blockCallingThread)
        {
            // Only the first call starts a thread; later calls do nothing, so one instance runs
            // Execute at most once, even after it has finished.
            if (thread == null)
            {
                // create a new working thread
                thread = new System.Threading.Thread(Execute);
                // Execute runs on this new thread, so OnNewState handlers are invoked from it
                // rather than from the caller's thread.
                thread.Start();

                // When false, Start returns while Execute may still be running.
                if (blockCallingThread)
                {
                    // Wait thread to finish
                    thread.Join();
                }
            }
        }

        /// <summary>
        /// Call the process to cancel all the process
        /// </summary>
        public void Cancel()
        {
        }

        /// <summary>
        /// Raise the event with the new state
        /// </summary>
        /// <param name="state">New state</param>
        /// <param name="message">New message</param>
        protected virtual void RaiseNewStateEvent(ProcessState state, string message)
        {
            // Copying the event to a local keeps a handler removed between the null check and the
            // call from causing a null reference.
            var handler = OnNewState;
            if (handler != null) handler.Invoke(state, message);
        }

        #endregion Methods
    }
}
