/*
 * Gives System.Configuration element collections typed access. A subclass supplies only the
 * element key; this generic layer builds elements with new T(), casts lookups to T and passes add,
 * remove and clear to the base collection's protected methods. Elements read from a config file
 * and elements added in code end up in the same keyed store.
 */
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;

namespace Syrinex.Direct.Configuration {
    public abstract class ConfigurationElementCollection<T> : ConfigurationElementCollection where T : ConfigurationElement, new() {
        public ConfigurationElementCollection() { }
        protected ConfigurationElementCollection(IComparer comparer) : base(comparer) { }

        public override ConfigurationElementCollectionType CollectionType {
            // AddRemoveClearMap lets a config file use add, remove and clear elements for this
            // collection.
            get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
        }


        public List<T> ToList() {
            return this.OfType<T>().ToList();
        }

        protected override ConfigurationElement CreateNewElement() {
            var instance = new T();
            return instance;
        }
        public new T this[int index] {
            get {
                return (T)BaseGet(index);
            }
            set {
                // The setter first removes whatever holds the index and then inserts the new
                // element at that same position.
                if(BaseGet(index) != null)
                    BaseRemoveAt(index);
                BaseAdd(index, value);
            }
        }

        public new T this[string name] {
            get {
                return (T)BaseGet(name);
            }
        }

        public int IndexOf(T element) {
            return BaseIndexOf(element);
        }

        public void Add(T element) {
            BaseAdd(element);
        }

        public void AddRange(IEnumerable<T> e) {
            foreach(var item in e) {
                Add(item);
            }
        }

        public void Remove(T element) {
            // A null element is ignored. Otherwise removal goes by the key GetElementKey derives
            // from the element, not by reference.
            if(element != null)
                BaseRemove(GetElementKey(element));
        }

        public void RemoveAt(int index) {
            BaseRemoveAt(index);
        }

        public void Remove(string name) {
            BaseRemove(name);
        }

        public void Clear() {
            BaseClear();
        }

        protected abstract override object GetElementKey(ConfigurationElement element);
    }
}
