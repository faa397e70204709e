/*
 * Holds the identity sent with each capture engine request: user name, password, Windows user,
 * teller id, origin application, machine name and a list of string pairs named versions. The XML
 * attributes fix the wire names. The constructor chain lets a caller omit the origin, which then
 * becomes DirectClientApplication.None, or omit every argument, which gives empty strings.
 */
using System.Xml.Serialization;
using System;
using Syrinex;

namespace Syrinex.Direct.CaptureServer.Contract
{
  [Serializable]
  [CEContractXmlType]
  [System.Diagnostics.DebuggerDisplay( "UserName={UserName} Origin={Origin} Versions={Versions} WindowsUserName={WindowsUserName} TellerId={TellerId}" )]
  public class CaptureEngineUserCredentials : ICloneable
  {
    public CaptureEngineUserCredentials()
      : this( string.Empty, string.Empty, string.Empty, string.Empty )
    {
    }

    public CaptureEngineUserCredentials( string userName, string password, string windowsUser, string tellerId ) : this( userName, password, windowsUser, tellerId, DirectClientApplication.None )
    {
    }
    public CaptureEngineUserCredentials( string userName, string password, string windowsUser, string tellerId, DirectClientApplication origin )
    {
      UserName = userName;
      Password = password;
      WindowsUserName = windowsUser;
      TellerId = tellerId;
      Origin = origin;
      // Starts as an empty array rather than null, so a fresh object can be looped over safely. No
      // constructor sets MachineName, so it stays null until assigned.
      Versions = new GenericPair<string, string>[ 0 ];
    }

    [XmlAttribute( "username" )]
    public string UserName
    {
      get;
      set;
    }

    [XmlAttribute( "password" )]
    public string Password
    {
      get;
      set;
    }

    [XmlAttribute( "windowsUsername" )]
    public string WindowsUserName
    {
      get;
      set;
    }

    [XmlAttribute( "tellerId" )]
    public string TellerId
    {
      get;
      set;
    }

    [XmlAttribute( "origin" )]
    public DirectClientApplication Origin
    {
      get;
      set;
    }

    [XmlArrayItem ("version")]
    public GenericPair<string, string>[] Versions
    {
      get;
      set;
    }

    [XmlAttribute( "machineName" )]
    public string MachineName
    {
      get;
      set;
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. Reassigning a property on the clone leaves the
    /// original alone, but both objects share the same Versions array, so changing an element in
    /// one shows up in the other.
    /// </summary>
    public object Clone()
    {
      return MemberwiseClone();
    }
  }
}
