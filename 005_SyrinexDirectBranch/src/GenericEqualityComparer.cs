/*
 * Compares objects by a key taken with the supplied function. GetHashCode is the key's hash code,
 * and Equals compares those hash codes, so two objects match when their keys hash alike. Null
 * objects hash to 0.
 */
using System;
using System.Collections.Generic;

namespace Syrinex.Direct.Branch
{
    public class GenericEqualityComparer<T, T2> : IEqualityComparer<T>
    {
        private Func<T, T2> _hashCodeFunc;

        public GenericEqualityComparer(Func<T, T2> hashCodeFunc)
        {
            if (hashCodeFunc == null)
            {
                throw new System.Data.InvalidExpressionException("Hash code function cannot be null");
            }

            _hashCodeFunc = hashCodeFunc;
        }

        public bool Equals(T x, T y)
        {
            return GetHashCode(x) == GetHashCode(y);
        }

        public int GetHashCode(T obj)
        {
            if (obj == null)
                return 0;

            
            return _hashCodeFunc(obj).GetHashCode();
        }
    }
}
