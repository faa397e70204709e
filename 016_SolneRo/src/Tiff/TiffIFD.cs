/*
 * Reads one TIFF image file directory at a given offset: a 2-byte entry count, then that many
 * 12-byte entries parsed through TiffTag, then a 4-byte offset to the following directory. Four
 * values are picked out while reading: strip offset, strip byte count, compression text and JPEG
 * interchange offset. They are matched by each tag's display name, so they depend on the exact
 * strings TiffTag assigns.
 */
using System;
using System.Collections;
using System.IO;

namespace SolneRo.Tiff
{
	/// <summary>
	/// This is a TIFF image file directory that holds the tags of one image.
	/// </summary>
	public class TiffIFD
	{
		#region Member Variables

		/// <summary>
		/// Holds the parsed TiffTag objects in file order; if reading stops early, the tags already
		/// read stay here.
		/// </summary>
		public ArrayList TiffTagsArray { get { return _tiffTagsArray; } set { _tiffTagsArray = value; } }
		private ArrayList _tiffTagsArray;

		public int NextIFDOffset { get { return _nextIFDOffset; } set { _nextIFDOffset = value; } }
		private int _nextIFDOffset;

		/// <summary>
		/// This is the tag's DataValueOffset as read: with one strip it is the strip's own file
		/// offset, with several it is where the offset array starts.
		/// </summary>
		public int StripOffset { get { return _stripOffset; } set { _stripOffset = value; } }
		private int _stripOffset;

		public int StripCount { get { return _stripCount; } set { _stripCount = value; } }
		private int _stripCount;

		/// <summary>
		/// Stays empty when the directory has no compression tag; otherwise it holds TiffTag's
		/// display text, such as "4 - Group 4".
		/// </summary>
		public string Compression { get { return _compression; } set { _compression = value; } }
		private string _compression = string.Empty;

		public int JpegIndex { get { return _jpegIndex; } set { _jpegIndex = value; } }
		int _jpegIndex;

		#endregion

		#region Constructor(s)/Destructor(s)

		public TiffIFD()
		{
			TiffTagsArray = new ArrayList();
		}

		#endregion

		internal bool ReadFrom(TiffFile parentFile, int nOffset)
		{
			try
			{
				parentFile.Seek(nOffset, SeekOrigin.Begin);
				// The count is assembled low byte first and then handed to the file's GetShort for
				// its byte order.
				int firstCountByte = parentFile.ReadByte();
				int secondCountByte = parentFile.ReadByte();
				ushort numberOfTiffTags = (ushort)(firstCountByte | (secondCountByte << 8));	// Number of tags in the linked list

				numberOfTiffTags = parentFile.GetShort(numberOfTiffTags);
				// A directory claiming more than 50 entries is rejected before any tag is read.
				if (numberOfTiffTags > 50)
				{
					return false;
				}

				// Entries start 2 bytes past the directory start. For a directory at 8 with 10
				// entries, the tags fill bytes 10–129 and the next-directory offset sits at 130.
				nOffset += 2;
				int tempTagId = 0;
				bool sorted = false;
				for (int x = 0; x < numberOfTiffTags; x++)
				{
					//Create a new tiff tag to read all the necessary info.
					TiffTag tiffTag = new TiffTag();
					int nLen;

					//read one tag.
					nLen = tiffTag.ReadFrom(parentFile, nOffset);
					if (tiffTag.StrTagName == "Strip offsets")
					{
						_stripOffset = tiffTag.DataValueOffset;
					}
					else if (tiffTag.StrTagName == "Strip byte counts")
					{
						_stripCount = tiffTag.DataValueOffset;
					}
					else if (tiffTag.StrTagName == "Compression")
					{
						_compression = tiffTag.StrDataInTag;
					}
					else if (tiffTag.StrTagName == "JPEG interchange format")
					{
						_jpegIndex = tiffTag.DataValueOffset;
					}

					//True if something really went wrong.
					if (nLen == 0)
					{
						return false;
					}

					//order tags (its sorted in TIFF files)
					int temp = tiffTag.TagId;
					if (temp > tempTagId)
					{
						tempTagId = temp;
					}
					else
					{
						sorted = true;
					}
					TiffTagsArray.Add(tiffTag);

					nOffset += nLen;
				}

				// TiffTag.ReadFrom seeks elsewhere to read tag data, so the position must be reset
				// to the end of the entries before the next-directory offset is read.
				parentFile.Seek(nOffset, SeekOrigin.Begin);

				byte[] nxtOffset = new byte[4];
				parentFile.Read(nxtOffset, 0, 4);
				uint native = (uint)BitConverter.ToInt32(nxtOffset, 0);
				this.NextIFDOffset = (int)parentFile.GetLong(native);

				return true;
			}
			catch (Exception)
			{
				// Any exception from seeking or reading turns into false.
				return false;
			}
		}
	}
}
