using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Response Status Code for CRUD operations
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum CRUDOperationStatus
    {
        /// <summary>
        /// Fail is 0, so an unset status reads as failure. The implicit values run Success = 1
        /// through CouponCustomFieldLimitsExceeds = 8.
        /// </summary>
        Fail=0,
        Success,
        OutOfDate,
        NotFound,
        DepositCustomFieldLimitsExceeds,
        CheckCustomFieldLimitsExceeds,
        BatchCustomFieldLimitsExceeds,
        CouponCustomFieldLimitsExceeds,
        /// <summary>
        /// The explicit 9 follows on from the implicit values; inserting a member above would make
        /// 9 collide with another member.
        /// </summary>
        QuestionHasUserResponse = 9 //this value is added for a "special" case for question removal and following behavior -
                                // if a question is removed from the configuration, and the total number of questions for an user
                                // drops below the security question minimum count, this question will be exclued from
                                // question validation. Legacy responses will be kept in the database so that they can be
                                // validated against later as long as the question is not used again.
    }
}
