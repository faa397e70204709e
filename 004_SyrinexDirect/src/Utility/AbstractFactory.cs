/*
 * Wraps delegates as reusable factory objects. The static Create overloads take a parameterless or
 * one-argument Func and return a Factory that stores it. Each call to the factory's Create runs
 * the stored delegate again, so the factory produces whatever that delegate returns on each call.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public class AbstractFactory
    { 
        public static Factory<TRESULT> Create<TRESULT>(Func<TRESULT> factoryMethod)
        {
            return new Factory<TRESULT>(factoryMethod);
        }

        public static Factory<T, TRESULT> Create<T, TRESULT>(Func<T, TRESULT> factoryMethod)
        {
            return new Factory<T, TRESULT>(factoryMethod);
        }
    }
    #region Factory Implementations

    public class Factory<TRESULT> : IFactory<TRESULT>
    {
        #region Declarations
        /// <summary>
        /// Kept as given; a null delegate is accepted here and only fails, with a
        /// NullReferenceException, when Create invokes it.
        /// </summary>
        private Func<TRESULT> _FactoryMethod;
        #endregion Declarations
        #region Constructors
        public Factory(Func<TRESULT> factoryMethod) 
        {
            _FactoryMethod = factoryMethod;
        }
        #endregion Constructors
        #region Methods
        public TRESULT Create()
        {
            return _FactoryMethod.Invoke();
        }
        #endregion Methods
    }

    public class Factory<T, TRESULT> : IFactory<T, TRESULT>
    {
        #region Declarations
        private Func<T, TRESULT> _FactoryMethod;
        #endregion Declarations
        #region Constructors
        public Factory(Func<T, TRESULT> factoryMethod)
        {
            _FactoryMethod = factoryMethod;
        }
        #endregion Constructors
        #region Methods
        public TRESULT Create(T arg)
        {
            // The argument is passed straight through to the stored delegate on every call;
            // nothing is cached between calls.
            return _FactoryMethod.Invoke(arg);
        }
        #endregion Methods
    }
    #endregion Factory Implementations
}
