/*
 * Serves as the shared abstract base for deposit gateway configuration objects, putting them in
 * one XML namespace and giving each an optional list of lightweight child objects on top of
 * whatever state the base type keeps.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.deposit.example/direct/depositgateway/config")]
    public abstract class ConfigurationObjectBase : DepositGatewayObjectBase
    {
        /// <summary>
        /// The XML namespace of the configuration objects.
        /// </summary>
        public const string Namespace = ConfigNamespace.Value;
        /// <summary>
        /// Starts as null and nothing here creates it, so callers must assign Children before
        /// adding items or enumerating.
        /// </summary>
        private List<LightWeightConfigObject> _children;
        public ConfigurationObjectBase()
        {
        }
        internal ConfigurationObjectBase(ObjectState state)
            : base(state)
        {
        }

        public List<LightWeightConfigObject> Children
        {
            get { return _children; }
            set { _children = value; }
        }
    }
}
