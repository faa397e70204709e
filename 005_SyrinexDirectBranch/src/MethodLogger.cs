/*
 * Wraps an interface in a remoting proxy that traces each call's entry and its exit with elapsed
 * milliseconds, tagged with a name the caller chooses. The stopwatch started before the call
 * travels as state to the after hook. Calls that match the get_/set_ check, and Dispose, are timed
 * but not traced.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Diagnostics;
using Syrinex.Gui;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Branch {
  public class MethodLogger {
    public static T Create<T>(T t, string name) {
      return new MethodLogger<T>(t, name).GetTransparentProxy();
    }
  }
  public class MethodLogger<T> : TransparentProxy<T> {
    protected virtual object BeforeInvokeImpl(IMethodCallMessage method, string name) {
      if (method.MethodName.Contains("get_", "set_") == false) {
        if (method.MethodName != "Dispose") {
          Trace.WriteLine(string.Format("==> {1}.{0}", method.MethodName, name));
        }
      }
      return Stopwatch.StartNew();
    }
    /// <summary>
    /// Runs only when the target call returns normally; a call that throws leaves only its ==&gt;
    /// line.
    /// </summary>
    protected virtual object AfterInvokeImpl(IMethodCallMessage method, object ret, object state, string name) {

      if (method.MethodName.Contains("get_", "set_") == false) {
        if (method.MethodName != "Dispose") {
          // Example: a call taking 12 ms on a logger named Engine traces "<== Engine.Ping 12
          // (ms)".
          Trace.WriteLine(string.Format("<== {2}.{0} {1} (ms)", method.MethodName, ((Stopwatch)state).ElapsedMilliseconds, name));
        }
      }
      return ret;
    }
    public MethodLogger(T target, string name) : base(target) {
      BeforeInvoke((method) => BeforeInvokeImpl(method, name));
      AfterInvoke((method, ret, state) => AfterInvokeImpl(method, ret, state, name));
    }
  }
}
