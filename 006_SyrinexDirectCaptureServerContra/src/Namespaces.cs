/*
 * Holds XML namespace URIs for the capture contract; CEContractXmlTypeAttribute applies the
 * CEContract one.
 */
namespace Syrinex.Direct.CaptureServer.Contract
{
  public class Namespaces
  {
    public const string NS052010 = "http://schemas.vendor.example/direct/captureengine/05/2010";
    public const string NS052012 = "http://schemas.vendor.example/direct/captureengine/05/2012";
    public const string CEContract = "http://schemas.vendor.example/direct/captureserver/contract";
  }
}
