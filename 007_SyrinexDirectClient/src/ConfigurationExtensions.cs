/*
 * Converts the gateway's image type into the client's colour-depth flags, as used when device
 * settings are copied.
 */
using System;
using Syrinex.Direct.DepositGateway.Configuration;
using SolneRo;

namespace Syrinex.Direct.Client
{
    using ImageType = Syrinex.Direct.DepositGateway.Configuration.ImageType;

    public static class ConfigurationExtensions
    {
        public static ItemColorDepth ToItemColorDepth(this ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.Bitonal:
                    return ItemColorDepth.Bitonal;
                case ImageType.GrayScale:
                    return ItemColorDepth.Grayscale;
                case ImageType.Both:
                    // Both becomes the two flags combined with bitwise OR; any unlisted value
                    // throws ArgumentException naming it.
                    return ItemColorDepth.Bitonal | ItemColorDepth.Grayscale;
                default:
                    throw new ArgumentException("Unknown type " + imageType);
            }
        }
    }
}
