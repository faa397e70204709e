/*
 * Flag bits selecting analysis tests, with many alias names that share the eight base bits.
 */
using System;

namespace Syrinex.Direct.Utility
{

    [Flags]
    public enum AnalysisTests
    {
        None                    = 0x0000,
        Dream                   = 0x0001,
        Duplicate               = 0x0002,
        AmountRecognition       = 0x0004,
        Iqa1                    = 0x0008,
        Iqa2                    = 0x0010,
        DepositAmountLimit      = 0x0020,
        CaptureError            = 0x0040,
        ItemAmountLimit         = 0x0080,
        /// <summary>
        /// 0xFF is exactly the eight bits 0x01 to 0x80 combined, so All includes every test.
        /// </summary>
        All                     = 0x00FF,
        EnterpriseDuplicate = Duplicate,
        Essential = Iqa1,
        Advanced = Iqa2,
        /// <summary>
        /// Unknown and NotSpecified equal None, so a zero value selects no tests.
        /// </summary>
        Unknown = None,
        NotSpecified            = None,
        CarLar = AmountRecognition,
        CarTest = AmountRecognition,
        DupeTest = Duplicate,
        DuplicateCheck = Duplicate,
        DuplicateChequeDetection = Duplicate,
        IqaTest1 = Iqa1,
        FrontImageQualityAssurance = Iqa1,
        IqaTest2 = Iqa2,
        BackImageQualityAssurance = Iqa2
    }


}
