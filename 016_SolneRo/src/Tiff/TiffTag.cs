/*
 * Decodes one 12-byte TIFF directory entry into tag id, field type, count and value-or-offset. It
 * then builds display strings: the type name, the value in decimal and hex, a tag name, a meaning
 * for coded values, and for some tags the data stored at the offset rendered as text, hex or a
 * fraction. ReadFrom does the parsing and must set DataValueOffset before it calls the helpers,
 * because each helper seeks to that offset. The helpers leave the file position moved. Byte order
 * is left to the file's GetShort and GetLong.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SolneRo.Tiff
{
	/// <summary>
	/// This is a TIFF Tag object that contains data for the 12-byte tag structure.
	/// </summary>
	public class TiffTag
	{
		#region Member Variables

		public int TagId { get { return _tagId; } set { _tagId = value; } }
		private int _tagId;

		public int DataCount { get { return _dataCount; } set { _dataCount = value; } }
		private int _dataCount;

		public string StrTagName { get { return _strTagName; } set { _strTagName = value; } }
		private string _strTagName;

		public int DataType { get { return _dataType; } set { _dataType = value; } }
		private int _dataType;

		public string StrDataType { get { return _strDataType; } set { _strDataType = value; } }
		private string _strDataType;

		/// <summary>
		/// Holds the value itself when it fits in the entry, and otherwise the file offset of the
		/// data; GetRational, GetOffsetData and GetASCII all seek here.
		/// </summary>
		public int DataValueOffset { get { return _dataValueOffset; } set { _dataValueOffset = value; } }
		private int _dataValueOffset;

		public string StrDataValueOffset { get { return _strDataValueOffset; } set { _strDataValueOffset = value; } }
		private string _strDataValueOffset;

		/// <summary>
		/// The decimal value, plus a meaning for coded tags; TiffIFD copies this whole string as
		/// its Compression text.
		/// </summary>
		public string StrDataInTag { get { return _strDataInTag; } set { _strDataInTag = value; } }
		private string _strDataInTag;

		public string StrDataAtOffset { get { return _strDataAtOffset; } set { _strDataAtOffset = value; } }
		private string _strDataAtOffset;

		#endregion

		#region Constructor(s)/Destructor(s)

		/// <summary>
		/// This is the constructor for a TiffTag object.
		/// </summary>
		public TiffTag()
		{
		}

		#endregion

		/// <summary>
		/// Is a method that reads the tag information from a Tiff file.
		/// </summary>
		/// <param name="parentFile"> The Tiff file from which we are going to read th etag information</param>
		/// <param name="nOffset">The file offset to the beginning of the tag</param>
		/// <returns>The size in bytes of the tag structure</returns>
		internal int ReadFrom(TiffFile parentFile, int nOffset)
		{
			// The read starts at the tag's offset into a buffer the size of the whole file, but
			// only the first 12 bytes are parsed.
			parentFile.Seek(nOffset, SeekOrigin.Begin);
			byte[] data = new byte[parentFile.Length];
			parentFile.Read(data, 0, (int)parentFile.Length);
			TiffTagStruct structure;
			structure = new TiffTagStruct();
			// BinaryReader always reads little-endian, so each field comes out in that order and
			// is then passed through the file's GetShort or GetLong.
			structure = ReadUsingBinaryReader(data);

			TagId = parentFile.GetShort(structure.usTagId);
			DataType = parentFile.GetShort(structure.usDataType);
			DataCount = (int)parentFile.GetLong(structure.ulCount);
			// For BYTE data the cast keeps the low 8 bits of the value field, which BinaryReader
			// filled from the field's first byte, where a one-byte value lies.
			if (DataType == 0x01)
			{
				DataValueOffset = (byte)structure.ulValueOffset;
			}
			else if (DataType == 0x03 && DataCount <= 2)
			{
				// One or two SHORT values lie in the field's first two bytes, which become the low
				// 16 bits that the cast keeps. A big-endian 3 stored as 00 03 reads as 0x0300
				// before GetShort is applied.
				DataValueOffset = parentFile.GetShort((ushort)structure.ulValueOffset);
			}
			else
			{
				// Every other case is taken as a full 32-bit value or offset.
				DataValueOffset = (int)parentFile.GetLong(structure.ulValueOffset);
			}

			// The text starts with the numeric type: type 3 gives "3 - SHORT", and an unlisted
			// type such as 13 gives "13 - Unknown type".
			StrDataType = string.Format("{0}", DataType);
			switch (DataType)
			{
				case (int)TiffFieldType.Byte:
					StrDataType += " - BYTE";
					break;
				case (int)TiffFieldType.ASCII:
					StrDataType += " - ASCII";
					break;
				case (int)TiffFieldType.Short:
					StrDataType += " - SHORT";
					break;
				case (int)TiffFieldType.Long:
					StrDataType += " - LONG";
					break;
				case (int)TiffFieldType.Rational:
					StrDataType += " - RATIONAL";
					break;
				case (int)TiffFieldType.SByte:
					StrDataType += " - SBYTE";
					break;
				case (int)TiffFieldType.Undefined:
					StrDataType += " - UNDEFINED";
					break;
				case (int)TiffFieldType.SShort:
					StrDataType += " - SSHORT";
					break;
				case (int)TiffFieldType.SLong:
					StrDataType += " - SLONG";
					break;
				case (int)TiffFieldType.SRational:
					StrDataType += " - SRATIONAL";
					break;
				case (int)TiffFieldType.Float:
					StrDataType += " - FLOAT";
					break;
				case (int)TiffFieldType.Double:
					StrDataType += " - DOUBLE";
					break;
				default:
					StrDataType += " - Unknown type";
					break;
			}

			// For example, a value of 8 gives "8 (0x8)".
			StrDataValueOffset = string.Format("{0} (0x{1:X})", DataValueOffset, DataValueOffset);
			StrDataInTag = string.Format("{0}", DataValueOffset);
			// Reset so that tags without a data lookup leave empty text.
			StrDataAtOffset = string.Empty;

			// Picks a display name by tag id. For coded tags it also appends a meaning to
			// StrDataInTag. For ASCII, rational and array tags it reads the data at
			// DataValueOffset, which moves the file position.
			switch (TagId)
			{
				case (int)TiffTagType.NewSubfileType:
					StrTagName = "New subfile type";
					break;
				case (int)TiffTagType.SubfileType:
					StrTagName = "Subfile type";
					switch (DataValueOffset)
					{
						case 1:
							StrDataInTag += " - Full resolution";
							break;
						case 2:
							StrDataInTag += " - Reduced resolution";
							break;
						case 3:
							StrDataInTag += " - Single page";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.ImageWidth:
					StrTagName = "Image width (pixels/scanline)";
					break;
				case (int)TiffTagType.ImageLength:
					StrTagName = "Image length (scanlines)";
					break;
				case (int)TiffTagType.BitsPerSample:
					StrTagName = "Bits per sample";
					break;
				case (int)TiffTagType.Compression:
					// TiffIFD looks for this exact name to capture the compression text. A value
					// of 4 ends up as "4 - Group 4".
					StrTagName = "Compression";
					switch (DataValueOffset)
					{
						case (int)TiffCompression.Uncompressed:
							StrDataInTag += " - Uncompressed";
							break;
						case (int)TiffCompression.CCITT1D:
							StrDataInTag += " - CCITT 1D";
							break;
						case (int)TiffCompression.Group3:
							StrDataInTag += " - Group 3";
							break;
						case (int)TiffCompression.Group4:
							StrDataInTag += " - Group 4";
							break;
						case (int)TiffCompression.LZW:
							StrDataInTag += " - LZW";
							break;
						case (int)TiffCompression.JPEG:
							StrDataInTag += " - JPEG";
							break;
						case (int)TiffCompression.PackBits:
							StrDataInTag += " - Pack bits";
							break;
						default:
							StrDataInTag += " - Unknown compression";
							break;
					}
					break;
				case (int)TiffTagType.PhotometricInterpretation:
					StrTagName = "Photometric interpretation";
					switch (DataValueOffset)
					{
						case (int)TiffPhotometricInterpretation.WhiteIsZero:
							StrDataInTag += " - White is zero";
							break;
						case (int)TiffPhotometricInterpretation.BlackIsZero:
							StrDataInTag += " - Black is zero";
							break;
						case (int)TiffPhotometricInterpretation.RGB:
							StrDataInTag += " - RGB";
							break;
						case (int)TiffPhotometricInterpretation.RGBPalette:
							StrDataInTag += " - RGB palette";
							break;
						case (int)TiffPhotometricInterpretation.TransparencyMask:
							StrDataInTag += " - Transparency mask";
							break;
						case (int)TiffPhotometricInterpretation.CMYK:
							StrDataInTag += " - CMYK";
							break;
						case (int)TiffPhotometricInterpretation.YCbCr:
							StrDataInTag += " - YCbCr";
							break;
						case (int)TiffPhotometricInterpretation.CIELab:
							StrDataInTag += " - CIE lab";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.Thresholding:
					StrTagName = "Threshholding";
					switch (DataValueOffset)
					{
						case 1:
							StrDataInTag += " - No dither or halftone";
							break;
						case 2:
							StrDataInTag += " - Ordered dither or halftone";
							break;
						case 3:
							StrDataInTag += " - Randomized";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.CellWidth:
					StrTagName = "Cell width";
					break;
				case (int)TiffTagType.CellLength:
					StrTagName = "Cell length";
					break;
				case (int)TiffTagType.FillOrder:
					StrTagName = "Fill order";
					break;
				case (int)TiffTagType.DocumentName:
					StrTagName = "Document name";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.ImageDescription:
					StrTagName = "Image description";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.Make:
					StrTagName = "Make";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.Model:
					StrTagName = "Model";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.StripOffsets:
					// TiffIFD matches this exact name to take DataValueOffset as the strip offset.
					// With one strip the value field is the strip's own offset, so 500 bytes from
					// there are dumped as bytes in hex. With more strips the offset array itself
					// is formatted.
					StrTagName = "Strip offsets";
					if (DataCount == 1)
					{
						StrDataAtOffset = GetOffsetData(parentFile, 1, 500);
					}
					else
					{
						StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					}
					break;
				case (int)TiffTagType.Orientation:
					StrTagName = "Orientation";
					break;
				case (int)TiffTagType.SamplesPerPixel:
					StrTagName = "Samples per pixel";
					break;
				case (int)TiffTagType.RowsPerStrip:
					StrTagName = "Rows per strip";
					break;
				case (int)TiffTagType.StripByteCounts:
					// TiffIFD matches this exact name to take DataValueOffset as the strip byte
					// count.
					StrTagName = "Strip byte counts";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.MinSampleValue:
					StrTagName = "Min sample value";
					break;
				case (int)TiffTagType.MaxSampleValue:
					StrTagName = "Max sample value";
					break;
				case (int)TiffTagType.XResolution:
					StrTagName = "X resolution";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.YResolution:
					StrTagName = "Y resolution";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.PlanarConfiguration:
					StrTagName = "Planar configuration";
					switch (DataValueOffset)
					{
						case 1:
							StrDataInTag += " - Chunky";
							break;
						case 2:
							StrDataInTag += " - Planar";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.PageName:
					StrTagName = "Page name";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.XPosition:
					StrTagName = "X position";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.YPosition:
					StrTagName = "Y position";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.FreeOffsets:
					StrTagName = "Free offsets";
					break;
				case (int)TiffTagType.FreeByteCounts:
					StrTagName = "Free byte counts";
					break;
				case (int)TiffTagType.GrayResponseUnit:
					StrTagName = "Gray response unit";
					switch (DataValueOffset)
					{
						// The TiffResolution constants only supply the numbers 1 to 3 here. Value
						// 1 gives "0.1", and 5 gives "0.00001".
						case (int)TiffResolution.None:
							StrDataInTag += " - 0.1";
							break;
						case (int)TiffResolution.Inch:
							StrDataInTag += " - 0.01";
							break;
						case (int)TiffResolution.Centimeter:
							StrDataInTag += " - 0.001";
							break;
						case 4:
							StrDataInTag += " - 0.0001";
							break;
						case 5:
							StrDataInTag += " - 0.00001";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.GrayResponseCurve:
					StrTagName = "Gray response curve";
					break;
				case (int)TiffTagType.Group3Options:
					StrTagName = "Group 3 options";
					break;
				case (int)TiffTagType.Group4Options:
					StrTagName = "Group 4 options";
					break;
				case (int)TiffTagType.ResolutionUnit:
					StrTagName = "Resolution unit";
					switch (DataValueOffset)
					{
						case (int)TiffResolution.None:
							StrDataInTag += " - No unit";
							break;
						case (int)TiffResolution.Inch:
							StrDataInTag += " - Inch";
							break;
						case (int)TiffResolution.Centimeter:
							StrDataInTag += " - Centimeter";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.PageNumber:
					StrTagName = "Page number";
					break;
				case (int)TiffTagType.ColorResponseCurves:
					StrTagName = "Transfer function";
					break;
				case (int)TiffTagType.Software:
					StrTagName = "Software";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.DateTime:
					StrTagName = "Date/time";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.Artist:
					StrTagName = "Artist";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.HostComputer:
					StrTagName = "Host computer";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.Predictor:
					StrTagName = "Predictor";
					break;
				case (int)TiffTagType.WhitePoint:
					StrTagName = "White point";
					break;
				case (int)TiffTagType.PrimaryChromaticities:
					StrTagName = "Primary chromaticities";
					break;
				case (int)TiffTagType.ColorMap:
					StrTagName = "Color map";
					break;
				case (int)TiffTagType.HalftoneHints:
					StrTagName = "Halftone hints";
					break;
				case (int)TiffTagType.TileWidth:
					StrTagName = "Tile width";
					break;
				case (int)TiffTagType.TileLength:
					StrTagName = "Tile length";
					break;
				case (int)TiffTagType.TileOffsets:
					StrTagName = "Tile offsets";
					break;
				case (int)TiffTagType.TileByteCounts:
					StrTagName = "Tile byte counts";
					break;
				case (int)TiffTagType.InkSet:
					StrTagName = "Ink set";
					break;
				case (int)TiffTagType.InkNames:
					StrTagName = "Ink names";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.NumberOfInks:
					StrTagName = "Number of inks";
					break;
				case (int)TiffTagType.DotRange:
					StrTagName = "Dot range";
					break;
				case (int)TiffTagType.TargetPrinter:
					StrTagName = "Target printer";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.ExtraSamples:
					StrTagName = "Extra samples";
					break;
				case (int)TiffTagType.SampleFormat:
					StrTagName = "Sample format";
					break;
				case (int)TiffTagType.SMinSampleValue:
					StrTagName = "S min sample value";
					break;
				case (int)TiffTagType.SMaxSampleValue:
					StrTagName = "S max sample value";
					break;
				case (int)TiffTagType.TransferRange:
					StrTagName = "Transfer range";
					break;
				case (int)TiffTagType.JPEGProc:
					StrTagName = "JPEG proc";
					switch (DataValueOffset)
					{
						case 1:
							StrDataInTag += " - Baseline sequential";
							break;
						case 14:
							StrDataInTag += " - Lossless with Hoffman encoding";
							break;
						default:
							StrDataInTag += " - Unknown value";
							break;
					}
					break;
				case (int)TiffTagType.InterchangeFormat:
					// TiffIFD matches this exact name and stores DataValueOffset as its JpegIndex.
					StrTagName = "JPEG interchange format";
					break;
				case (int)TiffTagType.InterchangeFormatLength:
					StrTagName = "JPEG interchange format length";
					break;
				case (int)TiffTagType.RestartInterval:
					StrTagName = "JPEG restart interval";
					break;
				case (int)TiffTagType.LosslessPredictors:
					StrTagName = "JPEG lossless predictors";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.PointTransforms:
					StrTagName = "JPEG point transforms";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.QTableOffset:
					StrTagName = "JPEG Q tables";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.DCTableOffset:
					StrTagName = "JPEG DC tables";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.ACTableOffset:
					StrTagName = "JPEG AC tables";
					StrDataAtOffset = GetOffsetData(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.YCbCrCoefficients:
					StrTagName = "YCbCr coefficients";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.YCbCrSubSampling:
					StrTagName = "YCbCr subsampling";
					break;
				case (int)TiffTagType.YCbCrPositioning:
					StrTagName = "YCbCr positioning";
					break;
				case (int)TiffTagType.ReferenceBlackWhite:
					StrTagName = "Reference black white";
					StrDataAtOffset = GetRational(parentFile, DataType, DataCount);
					break;
				case (int)TiffTagType.Copyright:
					StrTagName = "Copyright";
					StrDataAtOffset = GetASCII(parentFile, DataType, DataCount);
					break;
				// The SYRINEX ids only receive fixed names; their values are not decoded.
				case (int)TiffTagType.SYRINEX1:
					StrTagName = "Orvane Reserved 1";
					break;
				case (int)TiffTagType.SYRINEX2:
					StrTagName = "Orvane Reserved 2";
					break;
				case (int)TiffTagType.SYRINEX3:
					StrTagName = "Orvane Reserved 3";
					break;
				case (int)TiffTagType.SYRINEX4:
					StrTagName = "Orvane Reserved 4";
					break;
				case (int)TiffTagType.SYRINEX5:
					StrTagName = "Orvane Reserved 5";
					break;
				default:
					StrTagName = "Unknown TIFF tag";
					break;
			}
			// The packed struct is 12 bytes. This is the entry length that TiffIFD adds to move to
			// the next entry.
			return Marshal.SizeOf(structure);
		}

		/// <summary>
		/// Only RATIONAL tags are read; any other type gives an empty string. Numerator and
		/// denominator are the two 4-byte words at DataValueOffset and DataValueOffset+4. Only that
		/// first pair is shown, even when the count is larger.
		/// </summary>
		private string GetRational(TiffFile parentFile, int nDataType, int nDataCount)
		{
			string value = string.Empty;

			if (nDataType == (int)TiffFieldType.Rational)
			{
				parentFile.Seek(DataValueOffset, SeekOrigin.Begin);
				byte[] numberBytes = new byte[4];
				parentFile.Read(numberBytes, 0, 4);
				// BitConverter reads in the machine's byte order, and GetLong then applies the
				// file's order. A numerator of 72 and a denominator of 1 give "72 / 1".
				uint numerator = (uint)BitConverter.ToInt32(numberBytes, 0);

				numberBytes = null;
				numberBytes = new byte[4];
				parentFile.Seek(DataValueOffset + 4, SeekOrigin.Begin);
				parentFile.Read(numberBytes, 0, 4);
				uint denominator = (uint)BitConverter.ToInt32(numberBytes, 0);
				numerator = parentFile.GetLong(numerator);
				denominator = parentFile.GetLong(denominator);

				value = string.Format("{0} / {1}", numerator, denominator);
			}
			return value;
		}

		/// <summary>
		/// Formats an array stored at DataValueOffset as hex. A count of 1 returns an empty string,
		/// since the single value sits in the entry itself.
		/// </summary>
		private string GetOffsetData(TiffFile parentFile, int nDataType, int nCount)
		{
			string theString = string.Empty;
			if (nCount == 1)
			{
				return theString;
			}

			// Only BYTE, SHORT and LONG get a size; other types leave 0 and return empty. The long
			// multiply keeps large counts from overflowing int; 3 shorts need 6 bytes.
			long readSize = 0;
			switch (nDataType)
			{
				case (int)TiffFieldType.Byte:
					readSize = nCount;
					break;
				case (int)TiffFieldType.Short:
					readSize = (long)nCount * 2;
					break;
				case (int)TiffFieldType.Long:
					readSize = (long)nCount * 4;
					break;
			}

			// A block larger than the whole file, or one of no size, is not read.
			if (readSize == 0 || !IsWithinFileLength(parentFile, readSize))
			{
				return theString;
			}

			byte[] data = new byte[readSize];
			try
			{
				parentFile.Seek(DataValueOffset, SeekOrigin.Begin);
				parentFile.Read(data, 0, (int)readSize);
			}
			catch (Exception)
			{
				// A failed seek or read gives an empty string instead of an exception.
				return theString;
			}

			if (nDataType == (int)TiffFieldType.Byte)
			{
				byte[] data8;
				data8 = data;
				// Each byte is shown as two uppercase hex digits, separated by spaces, with a line
				// break before every 16th. Twenty bytes give 16 values, CRLF, then 4 values.
				for (int x = 0; x < nCount; x++)
				{
					if (x > 0)
					{
						if (x % 16 == 0)
						{
							theString += "\r\n";
						}
						else
						{
							theString += " ";
						}
					}

					string tempString;
					tempString = string.Format("{0:X2}", (int)data8[x]);
					theString += tempString;
				}
			}
			else if (nDataType == (int)TiffFieldType.Short)
			{
				// The array has data.Length elements, but BlockCopy fills only the first nCount,
				// which are the only ones the loop reads.
				ushort[] data16 = new ushort[data.Length];
				// BlockCopy reinterprets the bytes in machine order, and each value is then passed
				// through GetShort.
				Buffer.BlockCopy(data, 0, data16, 0, data.Length);
				for (int x = 0; x < nCount; x++)
				{
					string tempString;
					// Each value is shown as four lowercase hex digits after GetShort; 0x0102
					// prints as "0102".
					tempString = string.Format("{0:x4}", (int)parentFile.GetShort(data16[x]));
					if (x > 0)
					{
						theString += " ";
					}
					theString += tempString;
				}
			}
			else if (nDataType == (int)TiffFieldType.Long)
			{
				// Same approach as for shorts, with four bytes per element, each shown as eight
				// lowercase hex digits after GetLong.
				uint[] data32 = new uint[data.Length];
				Buffer.BlockCopy(data, 0, data32, 0, data.Length);
				for (int x = 0; x < nCount; x++)
				{
					string tempString;
					tempString = string.Format("{0:x8}", parentFile.GetLong(data32[x]));
					if (x > 0)
					{
						theString += " ";
					}
					theString += tempString;
				}
			}
			return theString;
		}

		/// <summary>
		/// Only ASCII tags are read. nCount bytes at DataValueOffset are decoded as ASCII, and any
		/// NUL byte counted in nCount stays in the result as a '\0' character.
		/// </summary>
		private string GetASCII(TiffFile parentFile, int nDataType, int nCount)
		{
			string theString = string.Empty;
			if (nDataType == (int)TiffFieldType.ASCII)
			{
				// A count larger than the whole file returns an empty string without reading.
				if (!IsWithinFileLength(parentFile, nCount))
				{
					return theString;
				}
				byte[] data = new byte[nCount];
				try
				{
					parentFile.Seek(DataValueOffset, SeekOrigin.Begin);
					parentFile.Read(data, 0, nCount);
					theString = Encoding.ASCII.GetString(data);
				}
				catch (Exception)
				{
					// A failed seek or read gives an empty string.
					return theString;
				}
			}
			return theString;
		}

		#region TIFF Tag structures

		/// <summary>
		/// Sequential layout with Pack = 1 gives 2+2+4+4 = 12 bytes with no padding, the size that
		/// Marshal.SizeOf reports to ReadFrom.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct TiffTagStruct
		{
			public ushort usTagId;
			public ushort usDataType;
			public uint ulCount;
			public uint ulValueOffset;
		};

		#endregion

		#region Private statics

		// Returns true if a block of the given size can be held in the file.
		static private bool IsWithinFileLength(TiffFile parentFile, long size)
		{
			// True for sizes from 0 up to the file length inclusive; with a 1000-byte file, 1000
			// passes and 1001 fails.
			return size >= 0 && size <= parentFile.Length;
		}

		// Reads the data into the structure using a binary reader.
		static private TiffTagStruct ReadUsingBinaryReader(byte[] data)
		{
			TiffTagStruct TagStruct;
			// The signed reads are cast to unsigned, keeping the bit pattern. With fewer than 12
			// bytes in data, BinaryReader throws EndOfStreamException.
			using (BinaryReader binaryReader = new BinaryReader(new MemoryStream(data, false)))
			{
				TagStruct.usTagId = (ushort)binaryReader.ReadInt16();
				TagStruct.usDataType = (ushort)binaryReader.ReadInt16();
				TagStruct.ulCount = (uint)binaryReader.ReadInt32();
				TagStruct.ulValueOffset = (uint)binaryReader.ReadInt32();
			}
			return TagStruct;
		}

		#endregion
	}
}
