/*
 * Image format codes 0 to 11; they are sequential, not bits, so a value names one format and is
 * compared with ==.
 */
namespace SyvaLor.Const
{
    public class OrbocarImageFormat
    {
        public const int Sib = 0;
        public const int Orbocr = 1;
        public const int Tiff = 2;
        public const int Ncr = 3; 
        public const int Jpeg = 4;
        public const int Orboccr = 5;
        public const int Dsi = 6;
        public const int Ioca = 7;
        public const int Bti = 8; 
        public const int Pgm = 9;
        public const int Gif =10;
        public const int Png = 11;
    }
}
