using System;
using System.IO;

namespace SolneRo
{
	/// <summary>
	/// One directory entry of an image that is rebuilt into a new TIFF. Data that the entry only
	/// points to, such as rationals, longer strings and the JPEG tables, is loaded into ExtraBuffer
	/// and written after the directory.
	/// </summary>
	internal class TiffTag
	{
		internal TiffTagType tagType;
		internal TiffFieldType fieldType;
		internal ulong tagCount;
		internal ulong tagValue;
		internal byte[] ExtraBuffer;

		internal TiffTag(TiffTagType tag, TiffFieldType type, ulong count, ulong value)
		{
			tagType = tag;
			fieldType = type;
			tagCount = count;
			tagValue = value;
		}

		/// <summary>
		/// Out-of-line data is read from the buffer, at the offset held in the value.
		/// </summary>
		internal TiffTag(byte[] buffer, TiffTagType tag, TiffFieldType type, uint count, uint value)
			: this(tag, type, count, value)
		{
			LoadExtraBuffer(delegate(int offset, int length)
			{
				byte[] data = new byte[length];
				CheckRange(offset, length, buffer.Length);
				Array.Copy(buffer, offset, data, 0, length);
				return data;
			});
		}

		/// <summary>
		/// Out-of-line data is read from the stream, at the value's offset from imageOffset; the
		/// stream position is restored afterwards.
		/// </summary>
		internal TiffTag(Stream stream, long imageOffset, TiffTagType tag, TiffFieldType type, uint count, uint value)
			: this(tag, type, count, value)
		{
			long originalPosition = stream.Position;
			LoadExtraBuffer(delegate(int offset, int length)
			{
				CheckRange(offset, length, stream.Length - imageOffset);
				stream.Seek(imageOffset + offset, SeekOrigin.Begin);
				return ReadFully(stream, length);
			});
			stream.Seek(originalPosition, SeekOrigin.Begin);
		}

		internal void AddAdditionalInformation(byte[] buffer, int offset, int length)
		{
			CheckRange(offset, length, buffer.Length);
			ExtraBuffer = new byte[length];
			Array.Copy(buffer, offset, ExtraBuffer, 0, length);
		}

		internal void AddAdditionalInformation(Stream stream, int length)
		{
			ExtraBuffer = ReadFully(stream, length);
		}

		private delegate byte[] ReadAt(int offset, int length);

		private void LoadExtraBuffer(ReadAt read)
		{
			int offset = (int)Math.Min(tagValue, int.MaxValue);
			if (tagType == TiffTagType.QTableOffset)
			{
				ExtraBuffer = read(offset, 64);
			}
			else if (tagType == TiffTagType.DCTableOffset || tagType == TiffTagType.ACTableOffset)
			{
				// A Huffman table is 16 code-length counts followed by as many values as they add up to.
				int values = 0;
				foreach (byte count in read(offset, 16))
					values += count;
				ExtraBuffer = read(offset, 16 + values);
			}
			else
			{
				ulong length = tagCount * (ulong)FieldSize(fieldType);
				// Up to four bytes sit in the entry itself.
				if (length > 4)
				{
					if (length > int.MaxValue)
						throw new InvalidDataException("Tag data lies outside the image file.");
					ExtraBuffer = read(offset, (int)length);
				}
			}
		}

		private static int FieldSize(TiffFieldType type)
		{
			switch (type)
			{
				case TiffFieldType.Short:
				case TiffFieldType.SShort:
					return 2;
				case TiffFieldType.Long:
				case TiffFieldType.SLong:
				case TiffFieldType.Float:
					return 4;
				case TiffFieldType.Rational:
				case TiffFieldType.SRational:
				case TiffFieldType.Double:
					return 8;
				default:
					return 1;
			}
		}

		private static void CheckRange(int offset, int length, long limit)
		{
			if (offset < 0 || length < 0 || offset > limit || length > limit - offset)
				throw new InvalidDataException("Tag data lies outside the image file.");
		}

		private static byte[] ReadFully(Stream stream, int length)
		{
			byte[] data = new byte[length];
			int read = 0;
			while (read < length)
			{
				int chunk = stream.Read(data, read, length - read);
				if (chunk <= 0)
					throw new EndOfStreamException("Tag data ended before the expected byte count.");
				read += chunk;
			}
			return data;
		}
	}
}
