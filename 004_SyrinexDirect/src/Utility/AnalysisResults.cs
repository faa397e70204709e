using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Amount (CAR/LAR) recognition results of one item: the amount field, the other recognised
    /// fields and the engine's score.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class CarLarResults : AnalysisResult, ICloneable
    {
        private List<CarLarField> _fields = new List<CarLarField>();

        public CarLarResults()
        {
        }

        /// <summary>
        /// Results of an engine that answers with candidate amounts only: the first candidate
        /// becomes the amount, with the engine's score.
        /// </summary>
        public CarLarResults(string[] results, double score, string engineName)
        {
            Results = results;
            Score = score;
            EngineName = engineName;
            Amount = new CarLarAmount { Value = results.FirstOrDefault() ?? string.Empty, Score = score };
        }

        public string Id { get; set; }

        public string[] Results { get; set; }

        public string EngineName { get; set; }

        public double Score { get; set; }

        public CarLarAmount Amount { get; set; }

        public string DocType { get; set; }

        public List<CarLarField> Fields
        {
            get { return _fields; }
            set { _fields = value ?? new List<CarLarField>(); }
        }

        public uint CarLarFlags { get; set; }

        /// <summary>
        /// Scores at or below this value send a passed amount to review.
        /// </summary>
        public double ReviewThreshold { get; set; }

        public object Clone()
        {
            CarLarResults clone = (CarLarResults)MemberwiseClone();
            clone.Results = Results == null ? null : (string[])Results.Clone();
            clone.Amount = Amount == null ? null : (CarLarAmount)Amount.Clone();
            clone._fields = _fields.Select(f => (CarLarField)f.Clone()).ToList();
            return clone;
        }
    }

    /// <summary>
    /// Image quality results of one item: the failure bits of the first (ImageQualityResults1) and
    /// second (ImageQualityResults2) level tests; a level passes when none of its bits is set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class ImageQualityResults : AnalysisResult, ICloneable
    {
        public int Iqa1 { get; set; }

        public int Iqa2 { get; set; }

        public double Score { get; set; }

        [XmlIgnore]
        public bool Passed1
        {
            get { return Iqa1 == (int)ImageQualityResults1.NoError; }
        }

        [XmlIgnore]
        public bool Passed2
        {
            get { return Iqa2 == (int)ImageQualityResults2.NoError; }
        }

        public override bool Passed
        {
            get { return Passed1 && Passed2; }
            set { }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
