using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Syrinex.Direct.Configuration
{
    /// <summary>
    /// A colour setting that XML serialisation writes as its text (a name such as "Red" or an HTML
    /// value such as "#B0C4DE").
    /// </summary>
    [Serializable]
    public class ColorString
    {
        [XmlIgnore]
        public Color Color { get; set; }

        [XmlText]
        public string Text
        {
            get { return ColorTranslator.ToHtml(Color); }
            set { Color = string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value); }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
