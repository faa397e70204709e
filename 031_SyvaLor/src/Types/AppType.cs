namespace SyvaLor.Types
{
    /// <summary>
    /// Passed as an integer to the send calls; OrbocarApptypeLast is a count marker and not a real
    /// type.
    /// </summary>
    public enum AppType
    {
        OrbocarApptypePod = 1,                          //!< @brief If ApexMode == ApexModeOffline - use ORBOCAR_APPTYPE_POD_ORBOCAR_ONLY instead
        OrbocarApptypeRps = 2,                          //!< @brief If ApexMode == ApexModeOffline - use ORBOCAR_APPTYPE_RPS_ORBOCAR_ONLY instead
        OrbocarApptypeIc = 3,                           //!< @brief Intellideposit and NCR Reco/Ic running on self-service transaction machines
        OrbocarApptypeDmr = 4,                          //!< @brief Not used in current Orbocar releases (released as OrbocarApptypeIc initially)
        /// <summary>
        /// This is the POD variant that forces Apex off, for use when the Apex mode is offline.
        /// </summary>
        OrbocarApptypePodOrbocarOnly = 5,                   //!< @brief Posted on date, no Apex (IE: Apex mode forced off) @see OrbocarApptypePod, OrbocarSetRunmode() & s_advres::apex_ret
        OrbocarApptypeRpsOrbocarOnly = 6,                   //!< @brief Received in some time, no Apex (IE: Apex mode forced off) @see OrbocarApptypePod, OrbocarSetRunmode() & s_advres::apex_ret
        OrbocarApptypeIqaOnly = 7,                          //!< @brief Set it when doing only IQA without check specific local recognition
        OrbocarApptypeLast = 8
        ,ELTALIN_APP_BANK = OrbocarApptypePod
    }
}
