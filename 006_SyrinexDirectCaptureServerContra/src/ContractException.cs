/*
 * Defines an XmlType attribute that places tagged contract classes in the Namespaces.CEContract
 * XML namespace, and a fault type carrying a message and a request id.
 */
using System.Xml.Serialization;
using System;
using Syrinex;

namespace Syrinex.Direct.CaptureServer.Contract
{
  public class CEContractXmlTypeAttribute : XmlTypeAttribute
  {
    public CEContractXmlTypeAttribute()
    {
      Namespace = Namespaces.CEContract;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class CEServiceFault
  {
    public string Message
    {
      get;
      set;
    }

    public Guid RequestId
    {
      get;
      set;
    }
  }
}
