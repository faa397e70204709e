/*
 * Converts capture items into duplicate-detection requests and reads item ids back out of results.
 * The item's Id travels as a string in the request's alternative field, and TryGetItemId parses it
 * back from a result's item properties.
 */
using Syrinex.VectorDuplicateDetection;
using System;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public static class DuplicateExtensions
    {
        /// <summary>
        /// Any failure, including null props or null or non-GUID text, returns Guid.Empty instead
        /// of throwing.
        /// </summary>
        public static Guid TryGetItemId(this ItemProperties props) 
        {
            Guid retVal = Guid.Empty;
            try { retVal = new Guid(props.UnmatchedAlternativeField); }            
            catch (Exception) {}
            return retVal;
        }

        public static DuplicateRequest ToIsDuplicateRequest(this CaptureItemBase item)
        {
            DuplicateRequest req = FromItem(item);

            // DontInsert only checks for a match; the insert variant below also records the item
            // when it is not a duplicate.
            req.Insert = VectorInsertOptions.DontInsert;

            return req;
        }

        public static DuplicateRequest ToDuplicateInsertRequest(this CaptureItemBase item)
        {
            DuplicateRequest req = FromItem(item);
            req.Insert = VectorInsertOptions.InsertImmedIfNonDuplicate;            
            return req;
        }

        private static DuplicateRequest FromItem(CaptureItemBase item)
        {
            DuplicateRequest retVal = new DuplicateRequest()
            {
                MatchingFields = GetMatchingFields(item)                
            };

            // This id string is the key that request queues use to pair a response with its
            // request.
            retVal.OptionalFields.UnMatchedAlternativeField = item.Id.ToString();
            retVal.Date = item.Created;
            // Every request is tagged with the same fixed institution value.
            retVal.OptionalFields.Institution = "direct";

            return retVal;
        }
 

        /// <summary>
        /// Account, routing, serial and tran code come from the item's named fields; the capture
        /// sequence is converted to a string.
        /// </summary>
        public static DuplicateRequestMatchingFields GetMatchingFields(this CaptureItemBase d)
        {
            return new DuplicateRequestMatchingFields()
            {
                Account = d.Fields["Account"],
                TransRouting = d.Fields["RoutingNumber"],
                Serial = d.Fields["Serial"],
                TranCode = d.Fields["TranCode"],
                Sequence = d.CaptureSequence.ToString()
            };
        }
    }
}
