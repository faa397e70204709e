namespace Syrinex.Direct.Utility
{
    using System;

    /// <summary>
    /// Provides named method calls back to UI threads
    /// </summary>
    public interface IThreadDispatcher
    {
        #region Methods

        /// <summary>
        /// Invokes the named method on the target Work Item
        /// </summary>
        /// <param name="action"></param>
        void Invoke(Action action);

        /// <summary>
        /// Invokes passed action while using a wait event to block work thread.
        /// Invokes onComplete action when work thread has been released.
        /// </summary>
        /// <param name="onWork"></param>
        /// <param name="onWorkCompleted"></param>
        void Invoke(Action onWork, Action<Exception> onWorkCompleted);

        #endregion Methods
    }
}
