/*
 * Builds interface proxies on .NET remoting. GenericProxy routes each intercepted call to Handler
 * and packs the result or the exception into a ReturnMessage. TransparentProxy<T> supplies a
 * Handler that runs an optional before hook, invokes the call on Target and hands the result plus
 * the hook's state to an optional after hook. The after hook's return value replaces the result.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Syrinex.Direct.Branch {
  public class GenericProxy<T> : RealProxy {
    public Func<IMethodCallMessage, object> Handler { get; set; }
    /// <summary>
    /// By default exceptions pass through unchanged; WithExceptions can substitute a mapping.
    /// </summary>
    public Func<Exception, Exception> ProvideException = (ex) => ex;
    public GenericProxy() : base(typeof(T)) {
    }
    public GenericProxy<T> WithExceptions(Func<Exception, Exception> provideException) {
      ProvideException = provideException;
      return this;
    }
    public override IMessage Invoke(IMessage msg) {
      object ret = null;
      Exception exception = null;
      try {
        ret = Handler(new MethodCallMessageWrapper((IMethodCallMessage)msg));
      } catch (Exception ex) {
        var target = ex as TargetInvocationException;
        // Reflection wraps the target's own exception in TargetInvocationException; unwrapping
        // lets callers see the original exception type.
        exception = ProvideException(target != null ? target.InnerException : ex);
      }
      var call = msg as IMethodCallMessage;
      if (exception != null) {
        return new ReturnMessage(exception, call);
      } else {
        // No out arguments are sent back: outArgs is null and its count is 0.
        return new ReturnMessage(ret, null, 0, null, call);
      }
    }
    public T GetTransparentProxy() {
      return (T)base.GetTransparentProxy();
    }
  }

  public static class TransparentProxy {
    public static TransparentProxy<T> Create<T>(T target) {
      return new TransparentProxy<T>(target);
    }
    public static T Create<T>(T target, Func<IMethodCallMessage, object> before,
      Func<IMethodCallMessage, object, object, object> after) {
      return new TransparentProxy<T>(target)
        .BeforeInvoke(before)
        .AfterInvoke(after)
        .GetTransparentProxy();
    }
  }

  public class TransparentProxy<T> : GenericProxy<T>, IProxy<T> {
    public T Target { get; private set; }
    Func<IMethodCallMessage, object> _BeforeInvoke { get; set; }
    Func<IMethodCallMessage, object, object, object> _AfterInvoke { get; set; }
    public TransparentProxy<T> BeforeInvoke(Func<IMethodCallMessage, object> before) {
      _BeforeInvoke = before;
      return this;
    }
    public TransparentProxy<T> AfterInvoke(Func<IMethodCallMessage, object, object, object> after) {
      _AfterInvoke = after;
      return this;
    }
    public TransparentProxy(T target) {
      this.Target = target;
      this.Handler = (m) => {
        object state = null;
        if (_BeforeInvoke != null)
          state = _BeforeInvoke(m);
        // If this throws, the after hook is skipped and the before hook's state is dropped.
        object r = m.MethodBase.Invoke(Target, m.Args);
        
        if (_AfterInvoke != null) {
          return _AfterInvoke(m, r, state);
        } else {
          return r;
        }
      };
    }

  }
}
