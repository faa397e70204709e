namespace SyvaLor.Types
{
    /// <summary>
    /// Values 4 to 6 and 8 are forced modes in which the mode requested by the client is ignored.
    /// </summary>
    public enum ApexMode
    {
        ApexModeOff = 0,     //!< @brief Apex is OFF.
        /// <summary>
        /// Stub behaves as off, but it can be changed at run time and is not saved to the
        /// configuration file.
        /// </summary>
        ApexModeStub = 1,    //!< @brief Apex is considered as turned off, but the variable state is program-changeable and not saved in Orbocar configuration file. This mode is intended for developers to facilitate debugging.
        ApexModeLocalKeying = 2, //!< @brief Apex is ON in LOCAL KEYING mode (cheap)
        ApexModeFull = 3,    //!< @brief Apex is ON in the EPLUS KEYING mode (expensive)
        /*
            In the following modes client-side requested mode is ignored
        */
        ApexModeForceLocal = 4, //!< @brief Apex is always ON in LOCAL KEYING mode. To be used, say, when Orbocar releases are issued and EPLUS versions aren't applicable.
        ApexModeForceFull = 5, //!< @@brief Apex is always ON in the EPLUS KEYING mode. To be used, say, when Orbocar releases are issued and EPLUS versions are running.
        ApexModeForceOff = 6, //!< @@brief Apex is always off. Changes requested by client has no meaning
        /**
            @def ApexModeOffline
            Apex is ON. All records are checked locally, so DB of Apex is stored in Orbocar.
            @def ApexModeForceOffline
            Apex is always ON, mode is forced to ApexModeOffline as above. To be used when Orbocar
            releases are issued and EPLUS versions aren't applicable. 
        **/
        ApexModeOffline = 7,
        /// <summary>
        /// This is the forced form of ApexModeOffline.
        /// </summary>
        ApexModeForceOffline = 8
    }
}
