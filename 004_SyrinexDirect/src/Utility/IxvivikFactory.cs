using Syrinex.Direct.Configuration;
using System;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Hands out one shared IxvivikSession, which is opened lazily on first Create and closed on
    /// Dispose.
    /// </summary>
    public class IxvivikFactory : IFactory<IxvivikSession>, IDisposable
    {
        /// <summary>
        /// The lock is static, so every factory instance is serialized on it, even though each
        /// instance holds its own Session.
        /// </summary>
        private static Object IxvivikLock = new Object();
        private IxvivikSession Session;
        private Func<IxvivikSession> _FactoryMethod;

        public AmountRecognitionConfiguration Config { get; set; }
        /// <summary>
        /// The default constructor builds a real IxvivikSession. The second constructor lets
        /// tests pass in a stub such as IxvivikSessionStub.
        /// </summary>
        public IxvivikFactory
        (
            AmountRecognitionConfiguration recoConfig
        )
            : this
            (
                recoConfig,
                () =>
                {
                    return new IxvivikSession();
                }
            )
        {

        }

        public IxvivikFactory
        (
            AmountRecognitionConfiguration recoConfig,
            Func<IxvivikSession> factoryMethod
        )
        {
            Config = recoConfig;
            _FactoryMethod = factoryMethod;
        }
        public IxvivikSession Create()
        {
            lock (IxvivikLock)
            {
                // The session is opened once, under the lock. If Open throws, Session stays
                // null, and a later call tries again.
                if (Session == null)
                {
                    var session = _FactoryMethod();

                    session.Open
                    (
                        Config.ServerName,
                        Config.Port.ToString(),
                        Config.UserName,
                        Config.Password,
                        Config.IxvivikVersion
                    );
                    Session = session;
                }
                return Session;
            }
        }
        public void
        Dispose()
        {
            lock (IxvivikLock)
            {
                if (Session != null)
                {
                    Session.Dispose();
                    // Clearing the field means a later Create opens a fresh session.
                    Session = null;
                }
            }
        }
    }

    /// <summary>
    /// Use for testing, as alternative creation for Ixvivik connection to real Ixvivik Engine.
    /// GetResults always returns CarLarResults with score = 100 and amount = 1234, and always passed
    /// </summary>
    public class IxvivikSessionStub : IxvivikSession
    {
        public override void Dispose()
        {
        }

        public override void Open(string Engine, string port, string user, string passwd, string version)
        {
            
        }

        public override IxvivikRequest IcrSendWithMicr(string docname, byte[] img, uint imglen, string micr, string scanName, string refr)
        {
            return new IxvivikRequest();
        }
        public override CarLarResults GetResults(EltalinRequestBase request)
        {
            return new CarLarResults()
            {
                Score = 100,
                Amount = new CarLarAmount()
                {
                    Value = "1234",
                    Score = 100,
                    Passed = true
                }
            };
            
        }
    }
}
