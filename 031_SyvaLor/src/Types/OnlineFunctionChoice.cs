namespace SyvaLor.Types
{
    /// <summary>
    /// The send functions a client can choose, in the order of the test program's send list.
    /// </summary>
    public enum OnlineFunctionChoice
    {
        ELTALIN_ADV = 0,
        ELTALIN_AIQA_MULTI = 1,
        ELTALIN_PPAY = 2
    }
}
