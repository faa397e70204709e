/*
 * Bit-flag helpers for the approval, analysis, image-quality and edit enums: casts, membership
 * tests, combining, clearing and splitting. Has for EditFlags, the approval codes and
 * DepositApprovalStatus needs every bit of value set. Has for AnalysisTests, the image-quality
 * results and EngineLocation needs just one shared bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    public static class EnumExtensions
    {
        /// <summary>
        /// A plain cast that keeps the numeric value; no bit is translated.
        /// </summary>
        public static FIApprovalCodes AsFIApprovalCodes(this AnalysisTests e)
        {
            return (FIApprovalCodes) e;
        }

        public static AtmFIApprovalCodes AsAtmFIApprovalCodes(this AnalysisTests e)
        {
            return (AtmFIApprovalCodes) e;
        }

        /// <summary>
        /// With value 0 this is always true, since anything ANDed with 0 is 0.
        /// </summary>
        public static bool Has(this EditFlags e, EditFlags value)
        {
            return (e & value) == value;
        }

                        
        /// <summary>
        /// Returns e OR value; e is passed by copy, so callers must use the return value.
        /// </summary>
        public static FIApprovalCodes Add(this FIApprovalCodes e, FIApprovalCodes value)
        {
            var i = (int) e | (int) value;
            e = (FIApprovalCodes) i;
            return (FIApprovalCodes) i;
        }

        public static FIApprovalCodes Remove(this FIApprovalCodes e, FIApprovalCodes value)
        {
            return RemoveImpl(e, value);
        }

        /// <summary>
        /// Zero yields just None. Otherwise it yields every value from GetTypes whose bits all lie
        /// in e, except zero. Example: bits 1 and 4 yield 1, 4 and any defined value combining
        /// them.
        /// </summary>
        public static IEnumerable<FIApprovalCodes> Split(this FIApprovalCodes e)
        {
            if (e == 0)
                return new[]{FIApprovalCodes.None};
                
            return FrameworkHelpers.Enum.GetTypes<FIApprovalCodes>().Where(i => e.Has(i) && i != 0);
        }

        /// <summary>
        /// Zero is tested apart so Has(None) is true only when e itself is zero.
        /// </summary>
        public static bool Has(this FIApprovalCodes e, FIApprovalCodes value)
        {
            if(value == 0)
                return e == value;
                
            return (e & value) == value;
        }    

        public static AtmFIApprovalCodes Add(this AtmFIApprovalCodes e, AtmFIApprovalCodes value)
        {
            var i = (int) e | (int) value;
            e = (AtmFIApprovalCodes) i;
            return (AtmFIApprovalCodes) i;
        }

        public static AtmFIApprovalCodes Remove(this AtmFIApprovalCodes e, AtmFIApprovalCodes value)
        {
            return RemoveImpl(e, value);
        }

        public static IEnumerable<AtmFIApprovalCodes> Split(this AtmFIApprovalCodes e)
        {
            if (e == 0)
                return new[]{AtmFIApprovalCodes.None};
                
            return FrameworkHelpers.Enum.GetTypes<AtmFIApprovalCodes>().Where(i => e.Has(i) && i != 0);
        }

        public static bool Has(this AtmFIApprovalCodes e, AtmFIApprovalCodes value)
        {
            if(value == 0)
                return e == value;
                
            return (e & value) == value;
        }

        /// <summary>
        /// Any-bit test: a combined value matches when only part of it is set, and value 0 is
        /// always false.
        /// </summary>
        public static bool Has(this AnalysisTests e, AnalysisTests value)
        {
            return (e & value) !=0;
        }

        public static bool Has(this ImageQualityResults1 e, ImageQualityResults1 value)
        {
            return (e & value) !=0;
        }

        public static bool Has(this ImageQualityResults2 e, ImageQualityResults2 value)
        {
            return (e & value) !=0;
        }

        public static bool Has(this AmountRecognitionConfiguration.EngineLocation e, AmountRecognitionConfiguration.EngineLocation value)
        {
            return (e & value) !=0;
        }

        /// <summary>
        /// None gives an empty list, and zero never appears because the any-bit test fails for it.
        /// </summary>
        public static IEnumerable<ImageQualityResults1> Split(this ImageQualityResults1 iqaValue)
        {
            return iqaValue != ImageQualityResults1.None ? FrameworkHelpers.Enum.GetTypes<ImageQualityResults1>().Where(i => iqaValue.Has(i)) : new List<ImageQualityResults1>();
        }

        public static IEnumerable<ImageQualityResults2> Split(this ImageQualityResults2 iqaValue)
        {
            return iqaValue != ImageQualityResults2.None ? FrameworkHelpers.Enum.GetTypes<ImageQualityResults2>().Where(i => iqaValue.Has(i)) : new List<ImageQualityResults2>();
        }

        public static bool Has(this DepositApprovalStatus e, DepositApprovalStatus value)
        {
            return (e & value) == value;
        }

        public static DepositApprovalStatus Remove(this DepositApprovalStatus e, DepositApprovalStatus value)
        {
            return RemoveImpl(e, value);
        }

        /// <summary>
        /// Unboxes both to int and returns e AND NOT value. An enum whose underlying type is not
        /// int fails the unbox and is reported as ArgumentException.
        /// </summary>
        private static T RemoveImpl<T>(this Enum type, T value)
        {
            try
            {
                return (T) (object) ((int) (object) type & ~(int) (object) value);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("Could not remove value from enumerated type '{0}'.", typeof (T).Name), ex);
            }
        }
    }
}
