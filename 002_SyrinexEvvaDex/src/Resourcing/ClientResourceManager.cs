using System;
using System.Collections.Generic;

namespace Syrinex.EvvaDex.Resourcing
{
    /// <summary>
    /// The resources a client shows. Bind runs a binder now and again whenever Current is replaced,
    /// so bound texts follow the resource pack in use. Current defaults to an XmlFileResourceManager.
    /// </summary>
    public abstract class ClientResourceManager
    {
        private static ClientResourceManager _current;
        private static readonly List<Action<ClientResourceManager>> _binders = new List<Action<ClientResourceManager>>();

        public static ClientResourceManager Current
        {
            get { return _current ?? (_current = new XmlFileResourceManager()); }
            set
            {
                _current = value;
                Action<ClientResourceManager>[] binders;
                lock (_binders)
                    binders = _binders.ToArray();
                foreach (var binder in binders)
                    binder(Current);
            }
        }

        public abstract IResourcePack ResourcePack { get; }

        public void Bind(Action<ClientResourceManager> binder)
        {
            lock (_binders)
                _binders.Add(binder);
            binder(this);
        }
    }
}
