/*
 * Casts any object to T and returns a new T when the cast fails or a null is unboxed; for example,
 * GetAsType<int>("5") returns 0.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public static class DataConversionExtensions
    {
        public static T GetAsType<T>(this Object o) where T : new()
        {
            try
            {
                return (T)o;
            }
            catch (InvalidCastException)
            {
            }
            catch (NullReferenceException)
            {
            }
            return new T();
        }
    }
}
