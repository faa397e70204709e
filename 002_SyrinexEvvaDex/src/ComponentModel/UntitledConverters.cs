using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace Syrinex.EvvaDex.ComponentModel
{
    /// <summary>
    /// Expands an object in a property grid without showing its type name as the title.
    /// </summary>
    public class UntitledExpandableObjectConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Array converter that shows no "(Array)" or type title.
    /// </summary>
    public class UntitledArrayConverter : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// A color that serializes to XML as its HTML name or #RRGGBB text.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UntitledExpandableObjectConverter))]
    public class ColorString
    {
        [XmlIgnore]
        public Color Color { get; set; }

        [XmlText]
        [Browsable(false)]
        public string Value
        {
            get { return ColorTranslator.ToHtml(Color); }
            set { Color = string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value); }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
