namespace SyvaLor.Types
{
    public enum MultiResultFunctions
    {
        /// <summary>
        /// Identifies which receive function produced a multi-result buffer.
        /// </summary>
        IcrRecv = 1,      //!< @brief extracted result from ICR buffer
        PPayRecv = 2,      //!< @brief extracted result from PPay buffer response
        AiqaAdv = 3,      //!< @brief extracted Combined Car/Lar response from ADV buffer
        AdvRecv = 4,      //!< @brief extracted Decision Code from ADV buffer
        AiqaRecv = 5,
        /// <summary>
        /// 32 and 64 are separate bit values, apart from the sequential values 1 to 5.
        /// </summary>
        AdvMultiRecv = 32, //!< @brief Extracted Decision Codes and Aiqa Result from ADV buffer
        OrbocarAdvMicr = 64
    }

}
