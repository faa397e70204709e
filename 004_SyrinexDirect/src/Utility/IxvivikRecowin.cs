/*
 * Mirrors an unmanaged window-description record for marshalling: fields are laid out in
 * declaration order with 4-byte packing, refr is copied inline as a fixed 32-character string
 * buffer, and Size reports the marshalled byte size.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
   [StructLayout(LayoutKind.Sequential, Pack = 4)]
   [ComVisible(false)]
   public struct IxvivikRecowin
   {
      public ushort origin;
      public ushort startPixel;
      public ushort numPixels;
      public ushort startScan;
      public ushort numScans;
      public ushort orient;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
      public String refr;
      public ushort wintype;
      public ushort winflags;

       public static int Size
       {
           get
           {
               return Marshal.SizeOf(typeof(IxvivikRecowin));
           }
       }
   }
}
