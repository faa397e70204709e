using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Configuration
{
    /// <summary>
    /// A named image-quality threshold with a display label; IqaThresholdCollection keeps and finds
    /// it by the name's text.
    /// </summary>
    [Serializable]
    public class IqaThreshold : Threshold, ISortable
    {
        public IqaThreshold()
        {
        }

        public IqaThreshold(IqaThresholdName name, double value, double max, double min, string label)
            : base(value, max, min)
        {
            Name = name;
            Value = value;
            Label = label;
        }

        [XmlAttribute("name")]
        public IqaThresholdName Name { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlIgnore]
        public string IndexName
        {
            get { return Name.ToString(); }
        }
    }

    /// <summary>
    /// The weight that a first-level image-quality failure code adds to the score.
    /// </summary>
    [Serializable]
    public class Iqa1Weight
    {
        public ImageQualityResults1 Code { get; set; }
        public int Weight { get; set; }
    }

    /// <summary>
    /// The weight that a second-level image-quality failure code adds to the score.
    /// </summary>
    [Serializable]
    public class Iqa2Weight
    {
        public ImageQualityResults2 Code { get; set; }
        public int Weight { get; set; }
    }
}
