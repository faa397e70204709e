/*
 * Keeps a numeric value between a minimum and a maximum, which default to 0 and 100, with the
 * value starting at 0. Each setter checks the new number against the other two and throws
 * ArgumentException instead of storing an out-of-range value, so Minimum <= Value <= Maximum holds
 * after every successful set.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Direct.Configuration {
    [TypeConverter(typeof(EvvaDex.ComponentModel.UntitledExpandableObjectConverter)),ComVisible(false)]
    public class Threshold {
        double _value;
        double _minimum;
        double _maximum = 100;
        
        public Threshold() {
        }
        
        /// <summary>
        /// The arguments come in value, max, min order but are applied as Maximum, Value, Minimum,
        /// and each is checked against the fields already set. For example, (50, 80, 10) first sets
        /// Maximum to 80 over the 0 default, then Value to 50 within [0, 80], then Minimum to 10,
        /// which is below 50.
        /// </summary>
        public Threshold(double value, double max, double min) {
            Maximum = max;
            Value = value;
            Minimum = min;
        }
        [XmlAttribute("minimum")]
        public double Minimum { get { return _minimum; }
            set {
                if(value > Maximum) {
                    throw new ArgumentException("Minimum cannot be greater than Maximum.", "Threshold.Minimum");
                }
                if(Value < value) {
                    throw new ArgumentException("Cannot set Threshold.Minimum to be greater than Threshold.Value.",
                                                "Minimum");
                }
                _minimum = value;
            }
        }
        [XmlAttribute("maximum")]
        public double Maximum { get { return _maximum; }
            set {
                if(value < Minimum) {
                    throw new ArgumentException("Maximum cannot be less than Minimum.", "Threshold.Maximum");
                }
                if(Value > value) {
                    throw new ArgumentException("Cannot set Threshold.Maximum to be less than Threshold.Value.",
                                                "Maximum");
                }
                _maximum = value;
            }
        }

        public double Value { get { return _value; }
            set {
                if(value > Maximum || value < Minimum) {
                    throw new ArgumentException("Value must be less than or equal to the Maximum, and greater than or equal to the Minimum.",
                                                "Threshold.Value");
                }
                _value = value;
            }
        }
    }
}
