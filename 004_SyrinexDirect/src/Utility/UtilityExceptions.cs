using System;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// A recognition (Ixvivik) session could not do what was asked.
    /// </summary>
    [Serializable]
    public class IxvivikSessionException : Exception
    {
        public IxvivikSessionException(string message) : base(message) { }
        public IxvivikSessionException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The worker thread of a recognition session failed.
    /// </summary>
    [Serializable]
    public class IxvivikThreadException : IxvivikSessionException
    {
        public IxvivikThreadException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Asks the listeners whether an item may be inserted; a listener sets Cancelled to refuse.
    /// </summary>
    public class ItemInsertConfirmationEventArgs : EventArgs
    {
        public bool Cancelled { get; set; }
    }
}
