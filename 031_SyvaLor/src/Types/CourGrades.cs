namespace SyvaLor.Types
{
    /// <summary>
    /// Bit flags that can be combined per character.
    /// </summary>
    public enum CourGrades
    {
        CourCorrect = 0x1,     //!< @brief pre-correct
        CourSubst = 0x2,     //!< @brief substitution
        CourFtf = 0x4,     //!< @brief first-to-follow error
        CourNoRef = 0x8,       //!< @brief no reference
        CourLowRead = 0x10,    //!< @brief low read
        CourHighRead = 0x20,    //!< @brief high read
        CourLowTorvodex = 0x40,    //!< @brief low misread
        CourHighTorvodex = 0x80,    //!< @brief high misread
        CourNear = 0x100,     //!< @brief near error (if character is rejected but best read candidate is hidden)
        CourFar = 0x200,     //!< @brief far error (the character is rejected and best read candidate is hidden)
        CourFail = 0x400,     //!< @brief failure
        CourIerr = 0x800,     //!< @brief internal syntax error
        CourIgnore = 0x1000,    //!< @brief character has been deliberately ignored by parsing routine, may not contribute to incorrect glyphs.
        CourIgnoreByVolume = 0x2000,    //!< @brief character has been deliberately ignored by parsing routine in case of abnormally huge volume of rejects, may not contribute to incorrect glyphs.
        /// <summary>
        /// 0xFF0 is the OR of 0x10 through 0x800, that is CourLowRead to CourIerr, so an AND with
        /// this value tests for any reject grade.
        /// </summary>
        CourReject = 0xFF0      //!< @brief set of bit flags: CourLowRead through CourIerr
    };
}
