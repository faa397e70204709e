/*
 * Defines the request messages a client sends to the capture server. Each is an XML-serializable
 * class derived from CaptureEngineRequest, which supplies a request id, a version, credentials and
 * a UTC creation time. Most subclasses add a few payload properties and offer a parameterless
 * constructor for the serializer, plus one that takes credentials and the payload. Capture runs
 * and items travel as XmlElement payloads built with the ToXmlElement extension;
 * TransmitItemRequest wraps items in ItemsContainer and reads them back through SerializeAs.
 * CloseTransmissionRequest flattens a run's grouped and removed items into ItemTransmission
 * records, and GetCaptureRunXmlFromGuidRequest turns the string-keyed run request into a
 * Guid-keyed one.
 */
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Security;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.CaptureServer.Contract
{
  /// <summary>
  /// Base of every request. Every constructor funnels into the (id, version, credentials) one, so
  /// each request gets a RequestId and a Created stamp, even when built through a derived class's
  /// parameterless constructor. No constructor sets ClientId, so it stays Guid.Empty unless
  /// assigned.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  [System.Diagnostics.DebuggerDisplay( "RequestId={RequestId} Credentials={Credentials}" )]
  public class CaptureEngineRequest
  {
    /// <summary>
    /// Leaves Credentials null but still produces a fresh Guid and a timestamp. Derived
    /// parameterless constructors reach this one.
    /// </summary>
    public CaptureEngineRequest() : this( ( CaptureEngineUserCredentials ) null )
    {
    }

    /// <summary>
    /// Builds a new credentials object from the strings and a new Guid. The empty version passed
    /// along does not survive, because the main constructor overwrites Version.
    /// </summary>
    public CaptureEngineRequest( string userName, string password, string windowsUser, string tellerUser, DirectClientApplication origin ) : this( Guid.NewGuid(), string.Empty, userName, password, windowsUser, tellerUser, origin )
    {
    }

    public CaptureEngineRequest( string userName, string password, string windowsUser, string tellerUser ) : this( Guid.NewGuid(), string.Empty, userName, password, windowsUser, tellerUser, DirectClientApplication.None )
    {
    }

    public CaptureEngineRequest( Guid id, string version, string userName, string password, string windowsUser, string tellerUser, DirectClientApplication origin )
      : this( id, version, new CaptureEngineUserCredentials( userName, password, windowsUser, tellerUser, origin ) )
    {
    }

    public CaptureEngineRequest( Guid id, string version, CaptureEngineUserCredentials credentials )
    {
      RequestId = id;
      Version = version;
      Credentials = credentials;
      
      Version = "18.0.0.0";
      // DateTime.Now converted with ToUniversalTime, so Created holds UTC time whatever the
      // client's local time zone.
      Created = DateTime.Now.ToUniversalTime();
    }
    
    /// <summary>
    /// Used by most derived requests through base(credentials). The credentials object is stored as
    /// passed, not copied, so later changes to it show in the request.
    /// </summary>
    public CaptureEngineRequest( CaptureEngineUserCredentials credentials ) : this( Guid.NewGuid(), string.Empty, credentials )
    {
    }

    [XmlAttribute( "id" )]
    public Guid RequestId
    {
      get;
      set;
    }

    [XmlAttribute( "version" )]
    public string Version
    {
      get;
      set;
    }

    public CaptureEngineUserCredentials Credentials
    {
      get;
      set;
    }

    [XmlAttribute( "created" )]
    public DateTime Created
    {
      get;
      set;
    }

    [XmlAttribute( "clientId" )]
    public Guid ClientId
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetTicketRequest : CaptureEngineRequest
  {
    public Guid RunId
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class TransmitRunRequest : CaptureEngineRequest
  {
    public System.Xml.XmlElement RunXml
    {
      get;
      set;
    }

    public bool IsUpdate
    {
      get;
      set;
    }

    /// <summary>
    /// Serializes the whole run into RunXml and flags the request as an update when
    /// run.State.IsEngine() returns true. The object initializer uses the parameterless
    /// constructor, so the request gets a new RequestId and Credentials starts null.
    /// </summary>
    public static TransmitRunRequest FromCaptureRun( CaptureRun run )
    {
      return new TransmitRunRequest
      {
        RunXml = run.ToXmlElement<CaptureRun>(),
        IsUpdate = run.State.IsEngine()
      };
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class TransmitItemRequest : CaptureEngineRequest
  {
    /// <summary>
    /// Gives the item list a root type to serialize. The XmlArrayItem attributes name the base type
    /// and the PhysicalItem and VirtualItem subclasses, so XmlSerializer can write and read each of
    /// those concrete types inside the list.
    /// </summary>
    public class ItemsContainer
    {
      [XmlArrayItem( typeof ( CaptureItemBase ) )]
      [XmlArrayItem( typeof ( PhysicalItem ) )]
      [XmlArrayItem( typeof ( VirtualItem ) )]
      public List<CaptureItemBase> Items
      {
        get;
        set;
      }
    }

    /// <summary>
    /// Parameterless constructor for serialization. Items stays null here, so SetItems or the
    /// serializer must fill it before Deserialize is used.
    /// </summary>
    public TransmitItemRequest()
    {
    }

    public void SetItems( IEnumerable<CaptureItemBase> items )
    {
      // ToList enumerates the sequence exactly once, and a null sequence throws
      // ArgumentNullException. The resulting XML element replaces any earlier Items value.
      Items = new ItemsContainer { Items = items.ToList() }.ToXmlElement<ItemsContainer>();
    }

    /// <summary>
    /// This is an iterator method, so nothing runs until the result is enumerated. Each separate
    /// enumeration runs SerializeAs on Items again.
    /// </summary>
    public IEnumerable<CaptureItemBase> Deserialize()
    {
      var i = Items.SerializeAs<ItemsContainer>();

      foreach( var x in i.Items )
      {
        yield return x;
      }
    }

    /// <summary>
    /// The Guid goes to RunId, not RequestId. The base part still gets its own new RequestId and
    /// null Credentials, because this constructor chains to the parameterless base.
    /// </summary>
    public TransmitItemRequest( Guid id, IEnumerable<CaptureItemBase> items )
    {
      RunId = id;

      SetItems( items );
    }

    public System.Xml.XmlElement Items
    {
      get;
      set;
    }

    public Guid RunId
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class CloseTransmissionRequest : CaptureEngineRequest
  {
    /// <summary>
    /// Builds one ItemTransmission for every item in every group, followed by one for each of the
    /// run's removed items, in that order. This overload sends the ticket instead of credentials:
    /// Verification is ticket.ComputeHash with HMACSHA1 over run.Id.ToString(), and Credentials is
    /// left null.
    /// </summary>
    public static CloseTransmissionRequest FromRun( CaptureRun run, SecurityTicket ticket )
    {
      // The final ToArray evaluates the query immediately, and each ItemTransmission copies values
      // out of its item. Later changes to the run therefore do not alter Items.
      var items = ( from g in run.Groups.ToArray()
                  from i in g.Items.ToGenericList()
                  select new ItemTransmission( i ) ).Concat( from i in run.RemovedItems.ToGenericList()
                                                        select new ItemTransmission( i ) ).ToArray();

      return new CloseTransmissionRequest
      {
        RunId = run.Id,
        Ticket = ticket.Ticket,
        Verification = ticket.ComputeHash<System.Security.Cryptography.HMACSHA1>( run.Id.ToString() ),
        Items = items
      };
    }

    /// <summary>
    /// Builds the same item list as the ticket overload but sends the credentials, leaving Ticket
    /// and Verification null.
    /// </summary>
    public static CloseTransmissionRequest FromRun( CaptureRun run, CaptureEngineUserCredentials credentials )
    {
      var items = ( from g in run.Groups.ToArray()
                  from i in g.Items.ToGenericList()
                  select new ItemTransmission( i ) ).Concat( from i in run.RemovedItems.ToGenericList()
                                                        select new ItemTransmission( i ) ).ToArray();

      return new CloseTransmissionRequest
      {
        RunId = run.Id,
        Items = items,
        Credentials = credentials
      };
    }

    public string Ticket
    {
      get;
      set;
    }

    public string Verification
    {
      get;
      set;
    }

    public Guid RunId
    {
      get;
      set;
    }

    public ItemTransmission[] Items
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class ItemTransmission
  {
    /// <summary>
    /// Parameterless constructor for XmlSerializer; FromRun uses the item constructor below
    /// instead.
    /// </summary>
    public ItemTransmission()
    {
    }

    [XmlAttribute( "itemId" )]
    public Guid ItemId
    {
      get;
      set;
    }

    [XmlAttribute( "sequence" )]
    public double Sequence
    {
      get;
      set;
    }

    [XmlAttribute( "originalSequence" )]
    public double OriginalSequence
    {
      get;
      set;
    }

    [XmlAttribute( "cancelled" )]
    public bool Cancelled
    {
      get;
      set;
    }

    /// <summary>
    /// Copies four values out of the item, so the record does not follow later changes to that
    /// item.
    /// </summary>
    public ItemTransmission( CaptureItemBase item )
    {
      ItemId = item.Id;
      Sequence = item.CaptureSequence;
      OriginalSequence = item.OriginalCapSequence;      
      Cancelled = item.Cancelled;
    }
  }

  /// <summary>
  /// Generic holder of a value and a child list. The constructor sets only Data, so Children stays
  /// null until assigned.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class TreeNode<TData, TChildren>
  {
      public TreeNode( TData data )
      {
          Data = data;
      }

    public TData Data
    {
      get;
      set;
    }

    public List<TChildren> Children
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetGatewayItemRequest : CaptureEngineRequest
  {

    public Guid ItemId
    {
      get;
      set;
    }

    public GetGatewayItemRequest()
    : base()
    {
    }

    public GetGatewayItemRequest( CaptureEngineUserCredentials credentials, Guid itemId )
      : base( credentials )
    {
      ItemId = itemId;
    }
  }


  [Serializable]
  [CEContractXmlType]
  public class ValidateCredentialsRequest : CaptureEngineRequest
  {
    public ValidateCredentialsRequest()
      : base()
    {
    }

    public ValidateCredentialsRequest( CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
    }
  }

  /// <summary>
  /// UserName and Password here belong to the account being created. They are separate from the
  /// UserName and Password inside Credentials, which travel in the base part.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class CreateUserRequest : CaptureEngineRequest
  {
    public string UserName
    {
      get;
      set;
    }

    public string DefaultBranch
    {
      get;
      set;
    }

    public string Password
    {
      get;
      set;
    }

    public CreateUserRequest()
      : base()
    {
    }

    public CreateUserRequest( string userName, CaptureEngineUserCredentials credentials, string defaultBranch, string password )
      : base( credentials )
    {
      UserName = userName;
      DefaultBranch = defaultBranch;
      Password = password;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GeneratePasswordRequest : CaptureEngineRequest
  {
    public UserScope UserScope
    {
      get;
      set;
    }


    public GeneratePasswordRequest()
      : base()
    {
    }

    public GeneratePasswordRequest( DepositGateway.Configuration.UserScope userScope, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      UserScope = userScope;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetEmailRequest : CaptureEngineRequest
  {
    public GetEmailRequest()
      : base()
    {
    }

    public GetEmailRequest( CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
    }

  }

  [Serializable]
  [CEContractXmlType]
  public class AddEmailNotificationForResetAndChangePwordRequest : CaptureEngineRequest
  {
    public string Pword
    {
      get;
      set;
    }

    public string Email
    {
      get;
      set;
    }

    public AddEmailNotificationForResetAndChangePwordRequest()
      : base()
    {
    }

    public AddEmailNotificationForResetAndChangePwordRequest( CaptureEngineUserCredentials credentials,string pword, string email )
      : base( credentials )
    {
      Pword = pword;
      Email = email;
    }


  }

  /// <summary>
  /// Has no constructors of its own, so only the implicit parameterless path applies. ItemIds and
  /// Credentials are set after construction.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class GetAnalysisRequest : CaptureEngineRequest
  {
    public Guid[] ItemIds
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterClientRequest : CaptureEngineRequest
  {
    public string Name
    {
      get;
      set;
    }

    public Guid BranchId
    {
      get;
      set;
    }

    public Guid ScannerId
    {
      get;
      set;
    }

    public RegisterClientRequest()
      : base()
    {
    }

   
    public RegisterClientRequest( 
                                CaptureEngineUserCredentials credentials,
                                string name,
                                Guid branchId,
                                Guid scannerId )
      : base( credentials )
    {
      Name = name;
      BranchId = branchId;
      ScannerId = scannerId;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetBranchConfigurationRequest : CaptureEngineRequest
  {
    public GetBranchConfigurationRequest()
      : base()
    {
    }

    public GetBranchConfigurationRequest( CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateRequiredRequest : CaptureEngineRequest
  {
    public DateTime  LastUpdated
    {
      get;
      set;
    }

    public UpdateRequiredRequest()
      : base()
    {
    }

    public UpdateRequiredRequest( DateTime lastUpdated, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      LastUpdated = lastUpdated;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitEndOfDayRequest : CaptureEngineRequest
  {
    public string BranchName
    {
      get;
      set;
    }

    public DateTime ProcessingDate
    {
      get;
      set;
    }

    public Guid BranchId
    {
      get;
      set;
    }

    public SubmitEndOfDayRequest()
      : base()
    {
    }

    /// <summary>
    /// The argument order here is name, id, date, while CheckEndOfDaySubmittedRequest takes date
    /// then name. Callers passing by position must follow each class's own order.
    /// </summary>
    public SubmitEndOfDayRequest( 
                                string branchName, 
                                Guid branchId,
                                DateTime processingDate, 
                                CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      BranchName = branchName;
      ProcessingDate = processingDate;
      BranchId = branchId;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class CheckEndOfDaySubmittedRequest : CaptureEngineRequest
  {
    public DateTime ProcessingDate
    {
      get;
      set;
    }

    public string BranchName
    {
      get;
      set;
    }

    public CheckEndOfDaySubmittedRequest()
      : base()
    {
    }

    public CheckEndOfDaySubmittedRequest(
                                DateTime processingDate,
                                string branchName,
                                CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      ProcessingDate = processingDate;
      BranchName = branchName;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class LockCaptureRunRequest : CaptureEngineRequest
  {
    public Guid RunId
    {
      get;
      set;
    }

    public bool Locked
    {
      get;
      set;
    }

    public LockCaptureRunRequest()
      : base()
    {
    }

    public LockCaptureRunRequest( Guid runId, bool locked, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      RunId = runId;
      Locked = locked;
    }

  }

  /// <summary>
  /// Same shape as UpdateCaptureRunRequest, a run as XML plus credentials. The two are distinct
  /// types and serialize under different type names.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class UpdateCaptureRun: CaptureEngineRequest
  {
    public System.Xml.XmlElement RunXml
    {
      get;
      set;
    }

    public UpdateCaptureRun()
    : base()
    {
    }

    public UpdateCaptureRun( System.Xml.XmlElement runXml, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      RunXml = runXml;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetItemAnalysisRequest : CaptureEngineRequest
  {
    public System.Xml.XmlElement ItemXml
    {
      get;
      set;
    }

    public Guid RunId 
    {
      get;
      set;
    }

    public DateTime Date
    {
      get;
      set;
    }

    public GetItemAnalysisRequest()
    : base()
    {
    }

    public GetItemAnalysisRequest( System.Xml.XmlElement itemXml, Guid runId, DateTime date, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      ItemXml = itemXml;
      RunId = runId;
      Date = date;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateCaptureRunRequest : CaptureEngineRequest
  {
    public System.Xml.XmlElement RunXml
    {
      get;
      set;
    }

    public UpdateCaptureRunRequest()
    : base()
    {
    }

    public UpdateCaptureRunRequest( System.Xml.XmlElement runXml, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      RunXml = runXml;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitMessageRequest : CaptureEngineRequest
  {
    public System.Xml.XmlElement Message
    {
      get;
      set;
    }

    public SubmitMessageRequest()
    : base()
    {
    }

    public SubmitMessageRequest( System.Xml.XmlElement message, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      Message = message;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateItemCancelRequest : CaptureEngineRequest
  {
    public bool IsCancelled
    {
      get;
      set;
    }

    public Guid ItemId
    {
      get;
      set;
    }

    public UpdateItemCancelRequest()
    : base()
    {
    }

    public UpdateItemCancelRequest( Guid id, bool isCancelled, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      ItemId = id;
      IsCancelled = isCancelled;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitCaptureRunRequest : CaptureEngineRequest
  {
    public System.Xml.XmlElement RunXml
    {
      get;
      set;
    }

    /// <summary>
    /// Omits the explicit base() that most siblings write, but C# inserts that call implicitly, so
    /// it behaves the same.
    /// </summary>
    public SubmitCaptureRunRequest()
    {
    }

    public SubmitCaptureRunRequest( System.Xml.XmlElement xmlNode, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      RunXml = xmlNode;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateGroupCancelRequest : CaptureEngineRequest
  {
    public UpdateGroupCancelRequest()
      : base()
    {
    }

    public UpdateGroupCancelRequest( Guid id, bool isCancelled, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      GroupId = id;
      IsCancelled = isCancelled;
    }

    public Guid GroupId
    {
      get;
      set;
    }

    public bool IsCancelled
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateRunCancelRequest : CaptureEngineRequest
  {
    public Guid RunId
    {
      get;
      set;
    }

    public bool IsCancelled
    {
      get;
      set;
    }

    public UpdateRunCancelRequest()
    : base()
    {
    }

    public UpdateRunCancelRequest( Guid id, bool isCancelled, CaptureEngineUserCredentials credentials )
    : base( credentials )
    {
      RunId = id;
      IsCancelled = isCancelled;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterRunRequest : CaptureEngineRequest
  {
    /// <summary>
    /// Stores the run XML element as passed, without copying it.
    /// </summary>
    public RegisterRunRequest( System.Xml.XmlElement captureRunXml, CaptureEngineUserCredentials credentials ) : base( credentials )
    {
      CaptureRunXml = captureRunXml;
    }

    public RegisterRunRequest()
    {
    }

    public System.Xml.XmlElement CaptureRunXml
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterImagesRequest : CaptureEngineRequest
  {
    public RegisterImagesRequest()
    {
    }

    /// <summary>
    /// Stores the image wrapper array itself, so the caller and the request share one array.
    /// </summary>
    public RegisterImagesRequest( Common.TransmitImageWrapper[] imageWrappers, string branchName, CaptureEngineUserCredentials credentials ) : base( credentials )
    {
      Images = imageWrappers;
      BranchName = branchName;
    }

    public Common.TransmitImageWrapper[] Images
    {
      get;
      set;
    }

    public string BranchName
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetCaptureRunXmlFromGuidRequest : CaptureEngineRequest
  {
    public Guid RunId
    {
      get;
      set;
    }

    public GetCaptureRunXmlFromGuidRequest()
    {
    }

    /// <summary>
    /// Parses the string run id with new Guid, which throws FormatException on malformed text and
    /// ArgumentNullException on null. Null Credentials on the source request throw
    /// NullReferenceException. The shallow clone gives this request its own credentials object but
    /// still shares the Versions array. The new request also receives its own fresh RequestId
    /// rather than the source's.
    /// </summary>
    public GetCaptureRunXmlFromGuidRequest( GetCaptureRunXmlFromStringRequest request )
      : this( new Guid( request.RunId ), ( CaptureEngineUserCredentials ) request.Credentials.Clone() )
    {
    }

    public GetCaptureRunXmlFromGuidRequest( Guid runId, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      RunId = runId;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetCaptureRunXmlFromStringRequest : CaptureEngineRequest
  {
    /// <summary>
    /// Run id kept as text; the Guid-keyed request parses it when converting.
    /// </summary>
    public string RunId
    {
      get;
      set;
    }

    public GetCaptureRunXmlFromStringRequest()
    {
    }

    public GetCaptureRunXmlFromStringRequest( string guid, CaptureEngineUserCredentials credentials )
      : base( credentials )
    {
      RunId = guid;
    }
  }
}
