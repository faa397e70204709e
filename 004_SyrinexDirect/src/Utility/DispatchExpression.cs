namespace Syrinex.Direct.Utility
{
    using System;

    /// <summary>
    /// Implements an IDispatchExpression that will use a supplied dispatcher to invoke
    /// work that is dispatched to it.
    /// </summary>
    public class DispatchExpression : IDispatchExpression
    {
        #region Declarations

        /// <summary>
        /// Target and OnComplete start as null until the fluent setters assign them.
        /// </summary>
        Action Target;
        Action<Exception> OnComplete;
        IThreadDispatcher Dispatcher;

        #endregion Declarations

        #region Constructors

        public DispatchExpression(IThreadDispatcher dispatcher)
        {
            // Work runs on whatever dispatcher is supplied here.
            Dispatcher = dispatcher;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Setters return this instance so that calls can be chained.
        /// </summary>
        public DispatchExpression WithTarget(Action target)
        {
            Target = target;

            return this;
        }

        /// <summary>
        /// The action receives the exception thrown by the work, or null if the work succeeded.
        /// </summary>
        public DispatchExpression WhenComplete(Action<Exception> completeAction)
        {
            OnComplete = completeAction;

            return this;
        }

        /// <summary>
        /// calls Dispatcher's Invoke method with the Target and OnComplete actions specified.
        /// </summary>
        public void Invoke()
        {
            // If WhenComplete was never called, OnComplete is null, and BackgroundDispatcher then
            // rethrows any work exception on the callback thread.
            Dispatcher.Invoke(Target, OnComplete);
        }
        #endregion Methods
    }
}
