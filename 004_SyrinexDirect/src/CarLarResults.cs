/*
 * Declares a void callback signature that takes one amount recognition result.
 */
using System.Dynamic;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public delegate void CarLarResultsDeserializedHandler(Syrinex.Direct.Utility.CarLarResults carLarResults);
}
