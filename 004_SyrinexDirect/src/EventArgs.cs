using System;

namespace Syrinex.Direct
{
    /// <summary>
    /// JIRA #CHANNEL-8166 This is a generic event argument class that wraps up some data that will be passed in the event handlers
    /// You can use this class when you need to pass some data to the listener method of your event.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        private T eventData;

        /// <summary>
        /// The method accepts another object as an argument and uses that object to set the
        /// value for an internal variable. We will be able to get the object later.
        /// </summary>
        public EventArgs(T eventData)
        {
            this.eventData = eventData;
        }
        /// <summary>
        /// The Getter for the value stored in the internal object
        /// </summary>
        public T EventData
        {
            get { return this.eventData; }
        }
        /// <summary>
        /// prduces a new object with the value passed in.
        /// </summary>
        public static EventArgs<T0> NewArgs<T0>(T0 t)
        {
            return new EventArgs<T0>(t);
        }
    }
}
