/*
 * WithTarget and WhenComplete each return a DispatchExpression, which lets setup be chained before
 * Invoke is called.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public interface IDispatchExpression
    {
        DispatchExpression WithTarget(Action target);
        DispatchExpression WhenComplete(Action<Exception> completeAction);
        void Invoke();
    }
}
