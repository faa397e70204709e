using System;
using Syrinex.Direct.DepositGateway.Configuration;
using SolneRo;
using ImageType = Syrinex.Direct.DepositGateway.Configuration.ImageType;

namespace Syrinex.Direct.Client
{
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Maps the gateway image type to the capture colour depth. Any value outside the three
        /// known members throws ArgumentException.
        /// </summary>
        public static ItemColorDepth ToItemColorDepth(this ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.Bitonal:
                    return ItemColorDepth.Bitonal;
                case ImageType.Grayscale:
                    return ItemColorDepth.Grayscale;
                case ImageType.Color:
                    return ItemColorDepth.Color;
                default:
                    throw new ArgumentException("Unknown type " + imageType);
            }
        }
    }
}
