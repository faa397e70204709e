/*
 * Hooks the XML reader for a capture run transmission so that each overridden read step raises a
 * matching public event with the value it just produced, then returns that value to the reader
 * unchanged. Each override runs the base read first, copies its event delegate to a local and
 * invokes it only when someone has subscribed. Subscribers must be attached before Read is called,
 * because the events fire synchronously during parsing on the calling thread. A handler that
 * throws stops the read, since its exception leaves Read like any other.
 */
namespace Syrinex.Direct {
    using System.Xml.Serialization;
    
    public class CaptureRunTransmissionReader : CaptureRunTransmissionSerializer.Reader {
        
        /// <summary>
        /// The handler receives exactly what the base returned, with no null check. A subscriber
        /// must therefore cope with null if the base returns it.
        /// </summary>
        protected override CaptureRunTransmission Read1_CaptureRunTransmission(bool isNullable, bool checkType) {
            CaptureRunTransmission result = base.Read1_CaptureRunTransmission(isNullable, checkType);
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null test and the call cannot cause a NullReferenceException. Every override
            // below repeats this pattern.
            CaptureRunTransmissionDeserializedHandler handler = this.CaptureRunTransmissionDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override CaptureComponentBase Read2_CaptureComponentBase(bool isNullable, bool checkType) {
            CaptureComponentBase result = base.Read2_CaptureComponentBase(isNullable, checkType);
            CaptureComponentBaseDeserializedHandler handler = this.CaptureComponentBaseDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        /// <summary>
        /// Overrides that take a string turn text into a value, and the handler gets the converted
        /// value, not the raw text. If the base call throws, no event is raised.
        /// </summary>
        protected override DirectClientApplication Read3_DirectClientApplication(string s) {
            DirectClientApplication result = base.Read3_DirectClientApplication(s);
            DirectClientApplicationDeserializedHandler handler = this.DirectClientApplicationDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override CaptureItemBase Read5_CaptureItemBase(bool isNullable, bool checkType) {
            CaptureItemBase result = base.Read5_CaptureItemBase(isNullable, checkType);
            CaptureItemBaseDeserializedHandler handler = this.CaptureItemBaseDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override AmountType Read6_AmountType(string s) {
            AmountType result = base.Read6_AmountType(s);
            AmountTypeDeserializedHandler handler = this.AmountTypeDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override ProcessingStage Read7_ProcessingStage(string s) {
            ProcessingStage result = base.Read7_ProcessingStage(s);
            ProcessingStageDeserializedHandler handler = this.ProcessingStageDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override PhysicalItem Read8_PhysicalItem(bool isNullable, bool checkType) {
            PhysicalItem result = base.Read8_PhysicalItem(isNullable, checkType);
            PhysicalItemDeserializedHandler handler = this.PhysicalItemDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.CaptureItemAnalysis Read9_CaptureItemAnalysis(bool isNullable, bool checkType) {
            Syrinex.Direct.Utility.CaptureItemAnalysis result = base.Read9_CaptureItemAnalysis(isNullable, checkType);
            CaptureItemAnalysisDeserializedHandler handler = this.CaptureItemAnalysisDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.AnalysisStatus Read10_AnalysisStatus(string s) {
            Syrinex.Direct.Utility.AnalysisStatus result = base.Read10_AnalysisStatus(s);
            AnalysisStatusDeserializedHandler handler = this.AnalysisStatusDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.ImageQualityResults Read11_ImageQualityResults(bool isNullable, bool checkType) {
            Syrinex.Direct.Utility.ImageQualityResults result = base.Read11_ImageQualityResults(isNullable, checkType);
            ImageQualityResultsDeserializedHandler handler = this.ImageQualityResultsDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.AnalysisResult Read12_AnalysisResult(bool isNullable, bool checkType) {
            Syrinex.Direct.Utility.AnalysisResult result = base.Read12_AnalysisResult(isNullable, checkType);
            AnalysisResultDeserializedHandler handler = this.AnalysisResultDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.CarLarResults Read14_CarLarResults(bool isNullable, bool checkType) {
            Syrinex.Direct.Utility.CarLarResults result = base.Read14_CarLarResults(isNullable, checkType);
            CarLarResultsDeserializedHandler handler = this.CarLarResultsDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override Syrinex.Direct.Utility.DreamRotation Read15_DreamRotation(string s) {
            Syrinex.Direct.Utility.DreamRotation result = base.Read15_DreamRotation(s);
            DreamRotationDeserializedHandler handler = this.DreamRotationDeserialized;
            if (null != handler) handler(result);
            return result;
        }
        
        protected override VirtualItem Read16_VirtualItem(bool isNullable, bool checkType) {
            VirtualItem result = base.Read16_VirtualItem(isNullable, checkType);
            VirtualItemDeserializedHandler handler = this.VirtualItemDeserialized;
            if (null != handler) handler(result);
            return result;
        }

        /// <summary>
        /// Entry point for a whole transmission: it starts the base reader's top-level read and
        /// casts the object it returns, so the events above fire for the objects that read produces
        /// before this returns.
        /// </summary>
        internal CaptureRunTransmission Read() {
            return ((CaptureRunTransmission)(this.Read18_CaptureRunTransmission()));
        }
        
        /// <summary>
        /// Every event starts with no subscriber, so reading works with none attached. Each handler
        /// receives the value just read as its only argument.
        /// </summary>
        public event CaptureRunTransmissionDeserializedHandler CaptureRunTransmissionDeserialized;
        
        public event CaptureComponentBaseDeserializedHandler CaptureComponentBaseDeserialized;
        
        public event DirectClientApplicationDeserializedHandler DirectClientApplicationDeserialized;
        
        public event CaptureItemBaseDeserializedHandler CaptureItemBaseDeserialized;
        
        public event AmountTypeDeserializedHandler AmountTypeDeserialized;
        
        public event ProcessingStageDeserializedHandler ProcessingStageDeserialized;
        
        public event PhysicalItemDeserializedHandler PhysicalItemDeserialized;
        
        public event CaptureItemAnalysisDeserializedHandler CaptureItemAnalysisDeserialized;
        
        public event AnalysisStatusDeserializedHandler AnalysisStatusDeserialized;
        
        public event ImageQualityResultsDeserializedHandler ImageQualityResultsDeserialized;
        
        public event AnalysisResultDeserializedHandler AnalysisResultDeserialized;
        
        public event CarLarResultsDeserializedHandler CarLarResultsDeserialized;
        
        public event DreamRotationDeserializedHandler DreamRotationDeserialized;
        
        public event VirtualItemDeserializedHandler VirtualItemDeserialized;
    }
}
