/*
 * Presents an ASP.NET Cache through the dictionary-style members of ICacheDictionary. Every write
 * stores the value at the configured Priority with an absolute expiry of now plus Duration,
 * registers OnCacheItemRemoved and raises CollectionChanged with Add. When the cache drops an
 * entry stored this way, by expiry, removal, replacement or memory pressure, that callback
 * disposes IDisposable values if AutoDispose is on and raises CollectionChanged with Remove.
 * Default lazily wraps the application cache reached through the current request and reuses that
 * instance afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.Caching;
using System.Diagnostics;

using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Utility
{
    public class WebCacheDictionary : ICacheDictionary
    {
        public const int DefaultCacheSeconds = 300;
        /// <summary>
        /// High priority makes the cache slower to evict these entries under memory pressure than
        /// lower-priority ones.
        /// </summary>
        public const System.Web.Caching.CacheItemPriority DefaultPriority = System.Web.Caching.CacheItemPriority.High;

        public Cache _cache;
        /// <summary>
        /// The default lifetime here and in the constructors is DefaultCacheSeconds seconds.
        /// </summary>
        public TimeSpan _duration = new TimeSpan(0, 0, DefaultCacheSeconds);
        public CacheItemPriority _priority = DefaultPriority;

        private CacheItemRemovedCallback _removedCallback;

        private static WebCacheDictionary _default;

        private bool _autoDispose = true;

        /// <summary>
        /// Handlers receive a KeyValuePair&lt;string, object&gt; as the event element, for both Add
        /// and Remove.
        /// </summary>
        private System.ComponentModel.CollectionChangeEventHandler _onCollectionChanged;
        public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged
        {
            add { _onCollectionChanged += value; }
            remove { _onCollectionChanged -= value; }
        }

        protected virtual void OnCollectionChanged(CollectionChangeEventArgs ev)
        {
            if (_onCollectionChanged != null)
                _onCollectionChanged(this, ev);
        }

        /// <summary>
        /// Keys are cast to string, so a non-string key throws InvalidCastException here and in
        /// every member that takes a key.
        /// </summary>
        protected void OnInsertComplete(Object key, Object value)
        {
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, new System.Collections.Generic.KeyValuePair<string, object>((string)key, value)));
        }

        protected void OnRemoveComplete(Object key, Object value)
        {
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, new System.Collections.Generic.KeyValuePair<string, object>((string)key, value)));
        }


        public WebCacheDictionary(Cache cache)
            : this(cache, new TimeSpan(0, 0, DefaultCacheSeconds), DefaultPriority)
        { }

        public WebCacheDictionary(Cache cache, CacheItemPriority priority)
            : this(cache, new TimeSpan(0, 0, DefaultCacheSeconds), priority)
        { }

        public WebCacheDictionary(Cache cache, TimeSpan duration)
            : this(cache, duration, DefaultPriority)
        { }

        /// <summary>
        /// Duration and Priority apply only to entries written afterwards; existing entries keep
        /// the expiry they were stored with.
        /// </summary>
        public WebCacheDictionary(Cache cache, TimeSpan duration, CacheItemPriority priority)
        {
            Cache = cache;
            Duration = duration;
            Priority = priority;
        }

        public Cache Cache
        {
            get { return _cache; }
            set { _cache = value; }
        }

        public bool AutoDispose
        {
            get { return _autoDispose; }
            set { _autoDispose = value; }
        }

        public CacheItemPriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// The first access must happen while HttpContext.Current is set, for example during a
        /// request; later accesses return the stored instance even outside a request.
        /// </summary>
        public static WebCacheDictionary Default
        {
            get
            {
                if (_default == null)
                {
                    if (HttpContext.Current == null || HttpContext.Current.Cache == null)
                        throw new NullReferenceException("Cannot create default instance, HttpContext.Current or Current.Cache is null");

                    _default = new WebCacheDictionary(HttpContext.Current.Cache);
                }
                return _default;
            }
        }

        #region IDictionary Members

        public void Add(object key, object value)
        {
            // Expiry is absolute: an entry added at time T with the default Duration is gone at T
            // plus 300 seconds, however often it is read. Cache.Add leaves an existing entry under
            // the same key in place, and the Add event is raised either way.
            Cache.Add((string)key, value, null, DateTime.Now.Add(Duration), Cache.NoSlidingExpiration, Priority, OnCacheItemRemoved);
            OnInsertComplete((string)key, value);
        }

        public void Clear()
        {
            // The enumerator covers the whole underlying Cache, so Clear removes every entry in
            // it, including entries not written through this object.
            IDictionaryEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Cache.Remove(enumerator.Key.ToString());
                OnRemoveComplete(enumerator.Key.ToString(), enumerator.Value);
            }
        }

        public bool Contains(object key)
        {
            // The ASP.NET Cache cannot hold null values, so null here means the key is absent or
            // has expired.
            return this._cache[(string)key] != null;
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            return _cache.GetEnumerator();
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public ICollection Keys
        {
            get { throw new NotImplementedException(); }
        }

        public void Remove(object key)
        {
            // No event is raised here; for entries stored through this object, the cache's removed
            // callback handles disposal and the Remove event.
            _cache.Remove((string)key);
        }

        public ICollection Values
        {
            get { throw new NotImplementedException(); }
        }

        public object this[object key]
        {
            get { return Cache[(string)key]; }
            // Setting through the indexer uses Insert, so it replaces any value already cached.
            set
            {
                // Replacing an entry makes the cache call OnCacheItemRemoved for the old value, so
                // a replaced IDisposable value is disposed when AutoDispose is on.
                Cache.Insert((string)key, value, null, DateTime.Now.Add(Duration), Cache.NoSlidingExpiration, Priority, OnCacheItemRemoved);
                OnInsertComplete((string)key, value);
            }
        }
        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsSynchronized
        {
            get { throw new NotImplementedException(); }
        }

        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone uses the same Cache, so entries written through either
            // object are visible to both, and it starts with the same event handlers.
            return this.MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Invoked by the cache, not by this class, when an entry stored by Add or the indexer
        /// leaves it; the reason is Removed, Expired, Underused or DependencyChanged.
        /// </summary>
        public virtual void OnCacheItemRemoved(string key, object value, CacheItemRemovedReason reason)
        {
            Trace.WriteLine("WebCacheDictionary: OnCacheItemRemoved: " + key + " reason = " + reason.ToString());

            // The Remove event is raised only in this branch, so non-disposable values, or any
            // value while AutoDispose is off, leave without notifying handlers. A failing Dispose
            // is traced and swallowed so the event still fires.
            if (AutoDispose && value != null && value is IDisposable)
            {
                try
                {
                    ((IDisposable)value).Dispose();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }

                OnRemoveComplete(key, value);
            }
        }
    }
}
