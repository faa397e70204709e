using Syrinex.Direct;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Common;
using System.Linq;

namespace CaptureServerUploadService
{
	/// <summary>
	/// Provides extension methods for the proxy service. 
	/// </summary>
    public static class ProxyExtensions
    {
        /// <summary>
        /// Converts a internal image wrapper to a proxy image wrapper.
        /// </summary>
        /// <param name="w">Internal image wrapper.</param>
        /// <returns>Foreign image wrapper.</returns>
        public static ImageWrapper ToProxyType(this Syrinex.Direct.Common.ImageWrapper w)
        {
            // Only the listed properties are carried over, and the ImageData array is shared
            // rather than copied.
            var proxyImage = new ImageWrapper
            {
                ImageData = w.ImageData,
                ImageType = w.ImageType,
                IsVirtual = w.IsVirtual,
                ItemGuid = w.ItemGuid,
                RawMicr = w.RawMicr
            };
            return proxyImage;
        }

        /// <summary>
        /// Converts an internal transmit image wrapper 
        /// to foreign transmit image wrapper.
        /// </summary>
        /// <param name="w">Internal transmit image wrapper.</param>
        /// <returns>Foreign transmit image wrapper.</returns>
        public static TransmitImageWrapper ToProxyType(this Syrinex.Direct.Common.TransmitImageWrapper w)
        {
            var proxyTransmitImageWrapper = new TransmitImageWrapper()
            {
                CaptureRunDate = w.CaptureRunDate,
                CaptureRunGuid = w.CaptureRunGuid,
                Images = w.Images.Select(ToProxyType).ToArray()
            };
            return proxyTransmitImageWrapper;
        }

        public static UserCredentials GetCredentials(this CaptureEngineInstallSettings settings)
        {
            // Sent after the assembly version snapshot as an extra "CompressResponse" pair.
            var versions = new GenericPair<string, string>[]
            {
            new GenericPair<string, string>("CompressResponse", "true")
            };

            // The password here is the one stored in install settings, which
            // ChangeUserPasswordEnhanced updates in the cached settings.
            UserCredentials credentials = new UserCredentials
            {
                Identifier = settings.BranchProxyIdentity,
                Password = settings.BranchProxyPassword,
                Client = DirectClientApplication.ServerAdaptor,
                Versions = AssemblyVersionBuilder.Shapshot.Select(
                    pair => pair.ToGenericPair()).Concat(versions).ToArray()
            };
            return credentials;
        }
    }
}
