using System.Xml.Serialization;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Security;
using System;
using Syrinex;

namespace Syrinex.Direct.CaptureServer.Contract
{
  [Serializable]
  [CEContractXmlType]
  public class CaptureEngineResponse
  {
    public Guid RequestId
    {
      get;
      set;
    }

    public string Version
    {
      get;
      set;
    }

    /// <summary>
    /// Runs for every response, because each derived constructor chains here, explicitly or
    /// implicitly.
    /// </summary>
    public CaptureEngineResponse()
    {
      Version = "18.0.0.0";
    }
  }

  /// <summary>
  /// Value starts as default(T): null for reference types, and false or zero for the Boolean, Int32
  /// and enum payloads.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class CaptureEngineResponse<T> : CaptureEngineResponse
  {
    public CaptureEngineResponse()
    {
    }

    public T Value
    {
      get;
      set;
    }
  }

  /// <summary>
  /// Responses with no constructors of their own, like this one, get Value assigned after
  /// construction.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class GetTicketResponse : CaptureEngineResponse<SecurityTicket>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class TransmitRunResponse : CaptureEngineResponse<TransmitRunResponseCodes>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class TransmitItemResponse : CaptureEngineResponse
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class CloseTransmissionResponse : CaptureEngineResponse
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class GetGatewayItemResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
    public GetGatewayItemResponse()
    {
    }

    public GetGatewayItemResponse( System.Xml.XmlElement value )
    {
      Value = value;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class ValidateCredentialsResponse : CaptureEngineResponse<Syrinex.Direct.UserInfo>
  {
    public ValidateCredentialsResponse( Syrinex.Direct.UserInfo user )
    {
      Value = user;
    }

    public ValidateCredentialsResponse()
    {
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class CreateUserResponse : CaptureEngineResponse<Syrinex.Direct.UserInfo>
  {
    public CreateUserResponse()
    {
    }

    public CreateUserResponse( Syrinex.Direct.UserInfo userInfo )
    {
      Value = userInfo;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GeneratePasswordResponse : CaptureEngineResponse<string>
  {
    public GeneratePasswordResponse()
    {
    }

    public GeneratePasswordResponse( string pword )
    {
      Value = pword;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class ChangeUserPasswordEnhancedResponse : CaptureEngineResponse<string>
  {
    public ChangeUserPasswordEnhancedResponse()
      : base()
    {
    }

    public ChangeUserPasswordEnhancedResponse( string userPwd )
      : base()
    {
      Value = userPwd;
    }
  }


  [Serializable]
  [CEContractXmlType]
  public class GetEmailResponse : CaptureEngineResponse<string>
  {
    public GetEmailResponse( string email )
    {
      Value = email;
    }

    public GetEmailResponse()
    {
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class AddEmailNotificationForResetAndChangePwordResponse : CaptureEngineResponse<Boolean>
  {
    public AddEmailNotificationForResetAndChangePwordResponse( Boolean IsEmailSend )
    {
      Value = IsEmailSend;
    }

    public AddEmailNotificationForResetAndChangePwordResponse()
    { }
  }

  /// <summary>
  /// Derives from the non-generic base and carries its payload in Details, an array of per-item
  /// entries, instead of Value.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class GetAnalysisResponse : CaptureEngineResponse
  {
    public GetItemAnalysisResponseDetail[] Details
    {
      get;
      set;
    }
  }

  /// <summary>
  /// Pairs an ItemId with two ResultOrError values, one for the enterprise duplicate check and one
  /// for recognition results.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class GetItemAnalysisResponseDetail
  {
    public Guid ItemId
    {
      get;
      set;
    }

    public ResultOrError<EnterpriseDuplicateResults> EnterpriseDuplicate
    {
      get;
      set;
    }

    public ResultOrError<CarLarResults> RecognitionResults
    {
      get;
      set;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterClientResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
    public RegisterClientResponse( System.Xml.XmlElement value )
    {
      Value = value;
    }

    public RegisterClientResponse()
    {
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetBranchConfigurationResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
    public GetBranchConfigurationResponse()
    {
    }

    public GetBranchConfigurationResponse( System.Xml.XmlElement value )
    {
      Value = value;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateRequiredResponse : CaptureEngineResponse<Boolean>
  {
    public UpdateRequiredResponse()
    {
    }

    public UpdateRequiredResponse( Boolean value )
    {
      Value = value;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitEndOfDayResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class CheckEndOfDaySubmittedResponse : CaptureEngineResponse<Boolean>
  {
  }

  /// <summary>
  /// Wraps a LockCaptureRunResponseCodes value; without the constructor argument, Value is the
  /// enum's default.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class LockCaptureRunResponse : CaptureEngineResponse<LockCaptureRunResponseCodes>
  {
    public LockCaptureRunResponse()
    {
    }

    public LockCaptureRunResponse( LockCaptureRunResponseCodes value )
    {
      Value = value;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class GetItemAnalysisResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateCaptureRunResponse : CaptureEngineResponse<Boolean>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitMessageResponse : CaptureEngineResponse<MessageSubmissionStatus>
  {
    public SubmitMessageResponse()
    {
    }

    public SubmitMessageResponse( MessageSubmissionStatus status )
    {
      Value = status;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateItemCancelResponse : CaptureEngineResponse<Int32>
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class SubmitCaptureRunResponse : CaptureEngineResponse
  {
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateGroupCancelResponse : CaptureEngineResponse<Int32>
  {
    public UpdateGroupCancelResponse()
    {
    }

    public UpdateGroupCancelResponse( Int32 value )
    {
      Value = value;
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class UpdateRunCancelResponse : CaptureEngineResponse<Int32>
  {
    public UpdateRunCancelResponse( Int32 value )
    {
      Value = value;
    }

    public UpdateRunCancelResponse()
    {
    }
  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterRunResponse : CaptureEngineResponse
  {

  }

  [Serializable]
  [CEContractXmlType]
  public class RegisterImagesResponse : CaptureEngineResponse
  {

  }

  /// <summary>
  /// Returns a run's XML as the Value element; the default constructor leaves it null.
  /// </summary>
  [Serializable]
  [CEContractXmlType]
  public class GetCaptureRunXmlFromGuidResponse : CaptureEngineResponse<System.Xml.XmlElement>
  {
    public GetCaptureRunXmlFromGuidResponse()
    {
    }

    public GetCaptureRunXmlFromGuidResponse( System.Xml.XmlElement value )
    {
      Value = value;
    }
  }
}
