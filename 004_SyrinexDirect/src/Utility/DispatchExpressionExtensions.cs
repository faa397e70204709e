namespace Syrinex.Direct.Utility
{
    using System;

    /// <summary>
    /// Provides a fluent thread dispatcher implementation
    /// </summary>
    public static class DispatchExpressionExtensions
    {
      
        /// <summary>
        /// Provides a fluent DispatchExpression implementation
        /// </summary>
        /// <param name="d">This IThreadDispatcher instance</param>
        /// <param name="action">The work to dispatch</param>
        public static IDispatchExpression AsAsync(this IThreadDispatcher d, Action action)
        {
            // Only the target is set here, so callers chain WhenComplete and then call Invoke to
            // run the work.
            return new DispatchExpression(d)
                .WithTarget(action);
        }
    }
}
