/*
 * Fluent helpers: With configures an object inline, Use creates an IDisposable from a factory and
 * disposes it around one call, and Extend builds a new factory that post-processes the output of
 * an existing one.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public static class FluentExtensions
    {
        public static T With<T>(this T t, Action<T> action)
        {
            action(t);
            return t;
        }

        public static TResponse Use<T, TResponse>(this IFactory<T> builder, Func<T, TResponse> action)
            where T : IDisposable
        {
            // The instance is disposed even if the action throws, so the returned value must not
            // need the instance after this method returns.
            using (T instance = builder.Create())
            {
                return action(instance);
            }
        }

        public static IFactory<T> Extend<T>(this IFactory<T> builder, Func<T, T> extedender)
        {
            // Nothing runs now; each Create on the returned factory calls builder.Create again and
            // then the extender.
            return AbstractFactory.Create<T>(() => extedender(builder.Create()));
        }

        public static IFactory<T> Extend<T>(this IFactory<T> builder, Action<T> extedender)
        {
            return AbstractFactory.Create<T>(() => builder.Create().With(extedender));
        }
    }
}
