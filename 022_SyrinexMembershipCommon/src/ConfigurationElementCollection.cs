/*
 * Gives configuration collections typed add, remove, lookup and list operations over elements of
 * type T, on top of the framework's untyped collection. A subclass supplies only GetElementKey.
 * The framework calls CreateNewElement to build each T while it reads configuration, and every
 * keyed call below goes through that key.
 */
namespace Syrinex.Membership.Common
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    public abstract class ConfigurationElementCollection<T> : ConfigurationElementCollection 
        where T : ConfigurationElement, new()
    {
        /// <summary>
        /// Keys compare by ordinal while ignoring case, so "Admin" and "admin" name the same
        /// element.
        /// </summary>
        public ConfigurationElementCollection() 
            : base(StringComparer.OrdinalIgnoreCase) { }

        public void AddRange(IEnumerable<T> range)
        {
            foreach(var t in range)
            {
                this.Add(t);
            }
        }

        public List<T> ToList()
        {
            return this.OfType<T>().ToList();
        }

        public void Add(T settings)
        {
            this.BaseAdd(settings);
        }

        /// <summary>
        /// An index of -1 means append. Passing false means that adding an element whose key is
        /// already present does not throw.
        /// </summary>
        protected override void BaseAdd(int index, ConfigurationElement element)
        {
            if (index == -1)
            {
                base.BaseAdd(element, false);
                return;
            }

            base.BaseAdd(index, element);
        }

        public void Clear()
        {
            this.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected abstract override object GetElementKey(ConfigurationElement element);

        public int IndexOf(T settings)
        {
            return this.BaseIndexOf(settings);
        }

        public void Remove(T t)
        {
            // Removal happens only when BaseIndexOf finds the element, so removing an absent
            // element does nothing. The removal itself goes by key.
            if (this.BaseIndexOf(t) >= 0)
                this.BaseRemove(this.GetElementKey(t));
        }

        public void Remove(string name)
        {
            this.BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        public new T this[string name]
        {
            get => (T)this.BaseGet(name);
        }

        public T this[int index]
        {
            get => (T)this.BaseGet(index);
            // Removes any element already at the index, then inserts the new one there through the
            // BaseAdd override above.
            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

    }
}
