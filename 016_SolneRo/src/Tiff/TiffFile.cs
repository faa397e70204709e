using System.Collections;
using System.IO;

namespace SolneRo.Tiff
{
	/// <summary>
	/// A TIFF file opened for reading. ReadFile reads its header and its image file directories,
	/// whose tags describe themselves in readable form; GetShort and GetLong put values read from
	/// the file into its byte order.
	/// </summary>
	public class TiffFile : FileStream
	{
		private TiffFileHeader _header = new TiffFileHeader();
		private ArrayList _ifds = new ArrayList();

		public TiffFile(string fileName)
			: base(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)
		{
		}

		public TiffFileHeader Header { get { return _header; } }

		/// <summary>
		/// The TiffIFD objects in the order the file links them.
		/// </summary>
		public ArrayList IFDs { get { return _ifds; } }

		/// <summary>
		/// Returns false when the header is not a TIFF header or a directory cannot be read.
		/// </summary>
		public bool ReadFile()
		{
			_ifds.Clear();
			if (!_header.ReadFromFile(this))
				return false;
			Hashtable seen = new Hashtable();
			for (int offset = _header.GetOffsetToFirstIFD(); offset != 0; offset = ((TiffIFD)_ifds[_ifds.Count - 1]).NextIFDOffset)
			{
				// A directory linked twice would loop for ever.
				if (seen.ContainsKey(offset))
					return false;
				seen.Add(offset, null);
				TiffIFD ifd = new TiffIFD();
				if (!ifd.ReadFrom(this, offset))
					return false;
				_ifds.Add(ifd);
			}
			return true;
		}

		public ushort GetShort(ushort v)
		{
			return _header.GetShort(v);
		}

		public uint GetLong(uint v)
		{
			return _header.GetLong(v);
		}
	}
}
