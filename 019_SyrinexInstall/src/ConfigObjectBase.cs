/*
 * Base type for named configuration objects, with a display name that falls back to the name,
 * equality by name and a string form that shows the display name. ConfigParameter builds on it
 * with a typed value that ToObjectType converts from its stored text.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public abstract class ConfigObjectBase
    {
        protected string _name = string.Empty;
        protected string _displayName;

        protected ConfigObjectBase() { }
        
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual string DisplayName
        {
            // Returns Name whenever no display name is set or it is empty, so setting it to an
            // empty string brings back the fallback.
            get { return string.IsNullOrEmpty(_displayName) ? _name : _displayName; }
            set {_displayName = value;}
        }

        public override bool Equals(object obj)
        {
            var item = obj as ConfigObjectBase;
            // Any two ConfigObjectBase objects with the same Name are equal, even when their
            // concrete types differ; otherwise object.Equals decides by reference.
            if (item != null && item.Name == this.Name)
                return true;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }

    public class ConfigParameter : ConfigObjectBase
    {
        private string _type = "String";
        private string _value = string.Empty;
        private string _description = string.Empty;
        private bool _visible = true;
        private bool _nullable;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool Nullable
        {
            get { return _nullable; }
            set { _nullable = value; }
        }

        public ConfigParameter() { }

        public bool Visible
        {
            // Forced to true when the parameter is not nullable and has no value: with Nullable
            // false and Value empty it reads true even after Visible was set to false.
            get { return !this.Nullable && string.IsNullOrEmpty(this.Value) ? true : _visible; }
            set { _visible = value; }
        }

        public object ToObjectType()
        {
            switch (_type)
            {
                case "String":
                    return _value;
                case "Integer":
                    // An empty value gives null; other text is parsed with the current culture and
                    // throws if it is not a whole number. Decimal below follows the same rule but
                    // yields a double.
                    return string.IsNullOrEmpty(_value) ? null : (object)int.Parse(_value);
                case "Decimal":
                    return string.IsNullOrEmpty(_value) ? null : (object)double.Parse(_value);
                case "Bool":
                    if (string.IsNullOrEmpty(_value)) return false;
                    string s = _value.ToLower();
                    // Only true, t, yes, y and 1, in any letter case, count as true: YES gives
                    // true, while 2 or an empty value gives false.
                    if (s == "true" || s == "t" || s == "yes" || s == "y" || s == "1") return true;
                    else return false;
                default:
                    return _value;
            }
        }
    }
}
