using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// Marshals work from the capture and analysis threads onto the thread of the control the
    /// application sets (its main or capture form). Without one, work runs on the calling thread.
    /// </summary>
    public static class ThreadHandle
    {
        private static Control _invokeControl;

        public static void SetInvokeControl(Control control)
        {
            _invokeControl = control;
        }

        public static bool InvokeRequired()
        {
            Control control = _invokeControl;
            return control != null && control.IsHandleCreated && !control.IsDisposed && control.InvokeRequired;
        }

        public static object Invoke(Delegate method, params object[] args)
        {
            Control control = _invokeControl;
            if (control != null && control.IsHandleCreated && !control.IsDisposed && control.InvokeRequired)
            {
                return control.Invoke(method, args);
            }
            try
            {
                return method.DynamicInvoke(args);
            }
            catch (TargetInvocationException ex)
            {
                // Thrown as Control.Invoke throws it: the delegate's own exception.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
