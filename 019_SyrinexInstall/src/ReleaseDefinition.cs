using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents the Release.xml file that describes what is in the release.  Primarily it is the list of Components and required ConfigParameters.
    /// </summary>
    public class ReleaseDefinition
    {
        /// <summary>
        /// List of all components in the release.  Components are sets of files that are installed.
        /// </summary>
        [XmlArrayItem("Component")]
        public List<Component> Components
        {
            get
            {
                return _components;
            }
            set
            {
                _components = value;
            }
        }

        /// <summary>
        /// List of configuration parameters that are needed in the release.
        /// </summary>
        [XmlArrayItem("Parameter")]
        public List<ConfigParameter> ConfigParameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// Searches the release components list for a component by its name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Component FindComponent(string name)
        {
            // Built once on first lookup. Unlike the parameter cache, it has no refresh method, so
            // components added later stay invisible.
            if (_componentMap == null)
            {
                _componentMap = new Dictionary<string, Component>();
                foreach (var component in _components)
                {
                    // With duplicate names the last component wins; keys match case-sensitively.
                    _componentMap[component.Name] = component;
                }
            }
            Component component2 = null;
            _componentMap.TryGetValue(name, out component2);
            return component2;
        }

        /// <summary>
        /// Searches the release parameter list for a ConfigParameter by its name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ConfigParameter FindParameter(string name)
        {
            if (_parameterMap == null)
            {
                _parameterMap = new Dictionary<string, ConfigParameter>();
                foreach (var parameter in _parameters)
                {
                    // With duplicate names the last parameter wins; keys match case-sensitively.
                    _parameterMap[parameter.Name] = parameter;
                }
            }
            ConfigParameter parameter2 = null;
            _parameterMap.TryGetValue(name, out parameter2);
            return parameter2;
        }

        /// <summary>
        /// Adds parameters that were added to the release after the cache was built.
        /// </summary>
        public void RefreshParameterCache()
        {
            // Does nothing before the first FindParameter call, because the map is then built in
            // full on that first lookup.
            if (_parameterMap != null)
            {
                foreach (var value in _parameters)
                {
                    // Adds or overwrites entries only. Parameters removed from the list stay in
                    // the map.
                    _parameterMap[value.Name] = value;
                }
            }
        }

        private Dictionary<string, Component> _componentMap;
        private Dictionary<string, ConfigParameter> _parameterMap;

        private List<Component> _components = new List<Component>();
        private List<ConfigParameter> _parameters = new List<ConfigParameter>();
    }
}
