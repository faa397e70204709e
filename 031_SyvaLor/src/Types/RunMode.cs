namespace SyvaLor.Types
{
    public enum RunMode           
    {
        /// <summary>
        /// 0 resets the run mode to default values; 0x10 is a single mode bit.
        /// </summary>
        OrbocarResetRunmode = 0x00000000,  //!< @brief Sets default values
        OrbocarRunmodeMulti = 0x00000010   //!< @brief Turns kind of MONITOR RUN MODE or APEX PROTECTOR RUN MODE on 
        ,ELTALIN_ONLINE_ASYNCH_MODE = OrbocarRunmodeMulti, ELTALIN_BATCH_MODE = OrbocarResetRunmode
    }
}
