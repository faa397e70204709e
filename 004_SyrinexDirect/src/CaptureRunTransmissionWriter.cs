/*
 * Exposes the base writer's top-level write so a CaptureRunTransmission can be written from within
 * this assembly.
 */
namespace Syrinex.Direct {
    using System.Xml.Serialization;
    
    public class CaptureRunTransmissionWriter : CaptureRunTransmissionSerializer.Writer {
        
        internal void Write(CaptureRunTransmission obj) {
            this.Write17_CaptureRunTransmission(obj);
        }
    }
}
