/*
 * Turns a recognition service's validation reply into a response object the caller can read, and
 * builds the outgoing validation request from generic request data. A request is usually built
 * from an EltalinRequestBase: the constructor copies the base fields, and CreateRequest then packs
 * them into the nested ValidationRequest. GetInputChannel picks the channel type from the client
 * application. When the reply arrives, SetResponse stores it, and the adapter flattens the reply
 * into CarLarResults: one overall score and pass flag, one field per test result, and a separate
 * Amount entry for the discrepancy test.
 */
using Syrinex.Direct;
using Syrinex.Direct.Utility;
using WELSAVO.AmountRecognition.EltalinService;
using System;

namespace WELSAVO.AmountRecognition.EltalinAnywhere
{
    /// <summary>
    /// EltalinAnywhereAdapter class
    /// </summary>
    public static class EltalinAnywhereAdapter
    {
        /// <summary>
        /// This method transforms Validation Response data into an Orboanywhere Response object 
        /// </summary>
        /// <param name="validationResponse">Validation Response data</param>
        /// <returns>Orboanywhere Response object</returns>
        public static EltalinAnywhereResponse GenerateFromValidationResponse(ValidationResponse validationResponse)
        {
            // The raw reply is kept next to the flattened results, so callers can still reach data
            // that is not mapped below.
            var eltalinAnywhereResponse = new EltalinAnywhereResponse();
            eltalinAnywhereResponse.ValidationResponse = validationResponse;
            // Any error code other than 1000 becomes an Exception whose message is the code as
            // text, for example 1005 gives "1005". The results are still filled in, so callers
            // must check Error as well as Passed.
            if (validationResponse.Reco.ErrorCode != 1000)
                eltalinAnywhereResponse.Error = new Exception(validationResponse.Reco.ErrorCode.ToString());

            CarLarResults results = new CarLarResults();
            eltalinAnywhereResponse.Results = results;
            results.Id = validationResponse.Reco.DocName;
            results.DocType = validationResponse.Reco.DocType;
            results.EngineName = validationResponse.ProfileName;
            // The score is cast to double. Passed is true only when the overall result is exactly
            // ValidationResultType.Passed, and any other result counts as failed.
            results.Score = (double)validationResponse.TestResult.Score;
            ((AnalysisResult)results).Passed = (validationResponse.TestResult.Result == ValidationResultType.Passed);

            // With a null or empty test list, no fields are added and Amount is left unset.
            if (validationResponse.TestResult.TestResults != null && validationResponse.TestResult.TestResults.Count > 0)
            {
                foreach (var testResult in validationResponse.TestResult.TestResults)
                {
                    CarLarField field = new CarLarField();
                    // The field name is the enum name of the test type, so renaming an enum member
                    // changes the field names callers receive.
                    field.Name = testResult.Type.ToString();
                    ((AnalysisResult)field).Passed = (testResult.Result == ValidationResultType.Passed);
                    field.Score = (double)testResult.Score;
                    field.Value = testResult.Rexpression;

                    // The discrepancy test is copied into Amount, always named "Amount". If
                    // several discrepancy tests are present, the last one wins. It is still added
                    // to Fields as well.
                    if (testResult.Type == ValidationType.Discrepancy)
                    {
                        CarLarAmount amount = new CarLarAmount()
                        {
                            Name = "Amount"
                        };
                        ((AnalysisResult)amount).Passed = ((AnalysisResult)field).Passed;
                        ((CarLarField)amount).Score = field.Score;
                        ((CarLarField)amount).Value = field.Value;
                        results.Amount = amount;
                    }

                    results.Fields.Add(field);
                }
            }

            return eltalinAnywhereResponse;
        }
    }

    /// <summary>
    /// Eltalin Anywhere Request class
    /// </summary>
    [Serializable]
    public class EltalinAnywhereRequest : EltalinRequestBase
    {
        #region Properties
        /// <summary>
        /// Validation Request
        /// </summary>
        public ValidationRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        /// <summary>
        /// Eltalin Anywhere Response
        /// </summary>
        public EltalinAnywhereResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Both members start as new objects, so Request and Response are not null before
        /// CreateRequest or SetResponse runs, unless a caller sets them to null.
        /// </summary>
        private ValidationRequest _request = new ValidationRequest();
        private EltalinAnywhereResponse _response = new EltalinAnywhereResponse();
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor to initialize values
        /// </summary>
        public EltalinAnywhereRequest()
        { }

        /// <summary>
        /// Parameterized constructor to initialize base class value
        /// </summary>
        /// <param name="baseRequest"></param>
        public EltalinAnywhereRequest(EltalinRequestBase baseRequest)
        {
            // The base fields must be copied first, because CreateRequest reads ItemId, Image,
            // Micr, Amount, InputChannel and ProfileName from this object.
            CopyFrom(baseRequest);
        }
        #endregion
         

        /// <summary>
        /// Set the Response object
        /// </summary>
        /// <param name="response">EltalinAnywhereResponse object</param>
        public override void SetResponse(object response)
        {
            // The cast throws InvalidCastException for any other response type. A null value
            // passes the cast and is stored.
            _response = (EltalinAnywhereResponse)response;
        }

        /// <summary>
        /// Create an EltalinAnywhere Request from base data
        /// </summary>
        public void CreateRequest()
        {
            // Each call replaces Reco completely. Only the front page image is sent, with four
            // required fields (Car, Date, Micr and Payee).
            _request.Reco = new RecoRequest()
            {
                UniqueDocName = ItemId,
                ImageData = new ImageParameters()
                {
                    ImageBuffer = Image,
                    Page = ImagePage.Front
                },
                RequiredFields = new System.Collections.Generic.List<RecoField>()
                {
                    RecoField.Car,
                    RecoField.Date,
                    RecoField.Micr,
                    RecoField.Payee
                }
            };

            // CurrentDate is read from the local clock when the request is built, not when it is
            // sent.
            _request.MetaData = new DocumentMetaData()
            {
                MicrLineData = Micr,
                Amount = Amount,
                Channel = GetInputChannel(InputChannel),
                CurrentDate = DateTime.Now
            };

            _request.ProfileName = ProfileName;
        }

        
        /// <summary>
        /// Get the EltalinChannelType value from DirectClientApplication
        /// </summary>
        /// <param name="clientApplication"></param>
        /// <returns></returns>
        private ChannelType GetInputChannel(DirectClientApplication clientApplication)
        {
            // Several applications share a channel. For example, CARSSAApp maps to Teller and
            // DepositCollectionIntegration maps to Merchant. Any application not listed here falls
            // back to Other.
            switch (clientApplication)
            { 
                case DirectClientApplication.CodelineApp:
                case DirectClientApplication.CARSSAApp:
                case DirectClientApplication.ElectronicCaptureWindows:
                    return ChannelType.Teller;
                case DirectClientApplication.EscrowAnalysisApp:
                case DirectClientApplication.DepositCollectionIntegration:
                    return ChannelType.Merchant;
                case DirectClientApplication.ATMApplication:
                    return ChannelType.Atm;
                default:
                    return ChannelType.Other;
            }
        }

        /// <summary>
        /// This method copies all the parameters from the parent class and assignes them to the current class
        /// All Request paramters from DirectBase class should be copied
        /// </summary>
        /// <param name="baseRequest">EltalinRequestBase object</param>
        private void CopyFrom(EltalinRequestBase baseRequest)
        {
            //Request parameters
            this.ItemId = baseRequest.ItemId;
            this.DocName = baseRequest.DocName;
            this.Image = baseRequest.Image;
            this.ImageLength = baseRequest.ImageLength;
            this.Micr = baseRequest.Micr;
            this.ScanName = baseRequest.ScanName;
            this.Refr = baseRequest.Refr;
            this.Reconnect = baseRequest.Reconnect;
            this.Amount = baseRequest.Amount;
            this.InputChannel = baseRequest.InputChannel;
            // Any property added to EltalinRequestBase must also be copied here, or requests built
            // through the copying constructor will silently leave it at its default.
            this.ProfileName = baseRequest.ProfileName;
        }
    }

    /// <summary>
    /// Eltalin Anywhere Response class
    /// </summary>
    [Serializable()]
    public class EltalinAnywhereResponse : IxvivikResponse
    {
        #region Constructor
        public EltalinAnywhereResponse()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Validation Response
        /// </summary>
        public ValidationResponse ValidationResponse { get; set; }

        #endregion
    }
}
