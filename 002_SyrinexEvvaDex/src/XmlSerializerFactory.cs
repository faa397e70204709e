/*
 * Caches one XmlSerializer per Type in a static Hashtable, so later calls for a type reuse its
 * instance.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Syrinex.EvvaDex {
    public class XmlSerializerFactory {

        private XmlSerializerFactory() {
        }
        private static Hashtable _serializers = new Hashtable();

        public static XmlSerializer GetSerializer(Type t) {
            XmlSerializer s = null;

            // Lookup and insert share one lock, so two threads cannot both add the same type.
            lock (_serializers.SyncRoot) {
                s = (XmlSerializer) _serializers[t];
                if (s == null) {
                    s = new XmlSerializer(t);
                    _serializers.Add(t, s);
                }
            }

            return s;
        }
    }
}
