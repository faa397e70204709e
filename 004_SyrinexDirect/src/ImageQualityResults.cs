/*
 * Declares a void callback signature that takes one image quality result.
 */
using System.Dynamic;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public delegate void ImageQualityResultsDeserializedHandler(Syrinex.Direct.Utility.ImageQualityResults imageQualityResults);
}
