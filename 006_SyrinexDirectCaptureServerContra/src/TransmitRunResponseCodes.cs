namespace Syrinex.Direct.CaptureServer.Contract
{
    /// <summary>
    /// Only two values exist, so a client cannot tell "server already has the run" from "run locked
    /// elsewhere"; both arrive as CannotLockRun (0).
    /// </summary>
    [CEContractXmlType]
    public enum TransmitRunResponseCodes
    {
        /// <summary>
        /// This respone code is indicated when TransmitRunRequest is used and indicates the Server already has the requested run
        /// or has locked the run.
        /// </summary>
        CannotLockRun = 0,
        /// <summary>
        /// This respone code is indicated when TransmitRunRequest is used and indicates the Server successfully locked that run
        /// for the client.
        /// </summary>
        Success = 1,
        [System.Xml.Serialization.XmlIgnore] Transmitted = Success
    }
}
