using System.IO;
using System.Runtime.InteropServices;

namespace SolneRo.Tiff
{
	/// <summary>
	/// This is a Tiff File Header object that contains data for a standard Tiff file header.
	/// </summary>
	public class TiffFileHeader
	{
		#region Member Variables

		/// <summary>
		/// True when the header starts with 0x4949; GetShort and GetLong swap bytes only when this
		/// is false.
		/// </summary>
		public bool LittleEndian { get { return _littleEndian; } set { _littleEndian = value; } }
		private bool _littleEndian;

		/// <summary>
		/// File offset of the first image directory, set by ReadFromFile from the header's third
		/// field.
		/// </summary>
		public int NextIFDOffset { get { return _nextIFDOffset; } set { _nextIFDOffset = value; } }
		private int _nextIFDOffset;

		#endregion

		#region Constructor(s)/Destructor(s)

		/// <summary>
		/// This is the constructor for a TiffFileHeader object.
		/// </summary>
		public TiffFileHeader()
		{
		}

		#endregion

		#region Method(s) (other than property accessors)

		/// <summary>
		/// Valid only after ReadFromFile has returned true; until then this is zero.
		/// </summary>
		internal int GetOffsetToFirstIFD()
		{
			return NextIFDOffset;
		}

		//Reads the data into the structure using a binary reader.
		static private ImageFileHeaderStruct ReadUsingBinaryReader(byte[] data)
		{
			ImageFileHeaderStruct imageFileHeaderStruct;
			// BinaryReader always reads little-endian, so on a big-endian file these fields hold
			// byte-swapped values until GetShort or GetLong converts them.
			using (BinaryReader binaryReader = new BinaryReader(new MemoryStream(data, false)))
			{
				imageFileHeaderStruct.usByteOrder = (ushort)binaryReader.ReadInt16();
				imageFileHeaderStruct.usTiffId = (ushort)binaryReader.ReadInt16();
				imageFileHeaderStruct.ulNextIFD = (uint)binaryReader.ReadInt32();
			}
			return imageFileHeaderStruct;
		}

		//Reads the data into the structure using the Marshal class.
		static private ImageFileHeaderStruct ReadUsingPtrToStructure(byte[] data)
		{
			ImageFileHeaderStruct imageFileHeaderStruct;
			// The array is pinned so its address stays fixed while the structure is copied out,
			// and it is freed straight after.
			GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
			imageFileHeaderStruct = (ImageFileHeaderStruct)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(ImageFileHeaderStruct));
			handle.Free();
			return imageFileHeaderStruct;
		}

		/// <summary>
		/// Read the Tiff File Header from a Tiff file that is already open.
		/// </summary>
		/// <param name="parentFile"> the Tiff file from which we are going to extract the data in the header</param>
		/// <returns>True if the file starts with a valid TIFF header</returns>
		public bool ReadFromFile(TiffFile parentFile)
		{
			bool boundary = false;

			parentFile.Seek(0, SeekOrigin.Begin);
			// The whole file is read, but only the first 8 bytes are used for the header.
			byte[] TempData = new byte[parentFile.Length];
			parentFile.Read(TempData, 0, (int)parentFile.Length);
			ImageFileHeaderStruct structure = new ImageFileHeaderStruct();
			structure = ReadUsingBinaryReader(TempData);

			ushort byteOrder = structure.usByteOrder;
			// Both byte-order marks read the same in either byte order, so they can be checked
			// before the order is known.
			if (byteOrder == 0x4D4D || byteOrder == 0x4949)
			{
				// This must be set before GetShort and GetLong below, because both depend on it.
				LittleEndian = byteOrder == 0x4949;
				// In a big-endian file, 42 is read raw as 0x2A00 (10752) and swapped back to 42.
				ushort tiffId = GetShort(structure.usTiffId);
				if (tiffId == 42)
				{
					_nextIFDOffset = (int)GetLong(structure.ulNextIFD);
					boundary = true;
				}
			}
			return boundary;
		}


		#endregion

		/// <summary>
		/// Swaps the endian of an unsigned 32-bit quantity.
		/// </summary>
		static public uint SwapUInt32(uint v)
		{
			// Swaps each 16-bit half and exchanges the halves, so 0x11223344 becomes 0x44332211.
			return ((SwapUInt16((ushort)v) & 0xffffu) << 16) | (SwapUInt16((ushort)(v >> 16)) & 0xffffu);
		}

		/// <summary>
		/// Swaps the endian of a signed 16-bit quantity.
		/// </summary>
		static public short SwapInt16(short v)
		{
			return (short)(((v & 0xff) << 8) | ((v >> 8) & 0xff));
		}

		/// <summary>
		/// Swaps the endian of a signed 32-bit quantity.
		/// </summary>
		static public int SwapInt32(int v)
		{
			// The masks keep the sign extension of the inner SwapInt16 results from spreading into
			// the other half.
			return ((SwapInt16((short)v) & 0xffff) << 16) | (SwapInt16((short)(v >> 16)) & 0xffff);
		}

		/// <summary>
		/// Swaps the endian of a signed 64-bit quantity.
		/// </summary>
		static public long SwapInt64(long v)
		{
			return ((SwapInt32((int)v) & 0xffffffffL) << 32) | (SwapInt32((int)(v >> 32)) & 0xffffffffL);
		}

		/// <summary>
		/// Swaps the endian of an unsigned 16-bit quantity.
		/// </summary>
		static public ushort SwapUInt16(ushort v)
		{
			return (ushort)(((v & 0xff) << 8) | ((v >> 8) & 0xff));
		}

		/// <summary>
		/// Swaps the endian of an unsigned 64-bit quantity.
		/// </summary>
		static public ulong SwapUInt64(ulong v)
		{
			return ((SwapUInt32((uint)v) & 0xffffffffUL) << 32) | (SwapUInt32((uint)(v >> 32)) & 0xffffffffUL);
		}

		/// <summary>
		/// Returns an unsigned 32-bit quantity, swapping the endianess if necessary.
		/// </summary>
		public uint GetLong(uint v)
		{
			// On a big-endian file the value is byte-swapped; the cast to uint keeps only the low
			// 32 bits of the combined expression.
			if (!LittleEndian)
			{
				return (uint)(((SwapUInt32(v) & 0xffffffffu) << 32) | (SwapUInt32(v) & 0xffffffffu));
			}
			else
			{
				return v;
			}
		}

		/// <summary>
		/// Returns an unsigned 16-bit quantity, swapping the endianess if necessary.
		/// </summary>
		public ushort GetShort(ushort v)
		{
			if (!LittleEndian)
			{
				return SwapUInt16(v);
			}
			else
			{
				return v;
			}
		}

		#region TIFF File Header structures

		/// <summary>
		/// Pack = 1 gives an 8-byte layout with no padding, matching the on-disk header.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ImageFileHeaderStruct
		{
			public ushort usByteOrder;
			public ushort usTiffId;
			public uint ulNextIFD;
		};

		#endregion
	}
}
