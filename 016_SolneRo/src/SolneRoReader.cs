/*
 * Parses TIFF data from files, byte arrays or seekable streams into a list of per-page image
 * objects, and can write that list back out as one little-endian multi-page TIFF or return a
 * single page as a decoded, re-oriented System.Drawing image. Standard input is recognised by its
 * II or MM byte-order mark and the magic 42, and is parsed by following the IFD chain. Input whose
 * first 16-bit value is 10 takes a fixed-layout path instead: it reads one header directory, a
 * 32-character key, and then one or two image directories chosen by the key's first two letters.
 * Every parse sets the shared byte-order flag that the integer helpers consult and appends to the
 * same list, so repeated Add calls build up pages in call order.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.Diagnostics;

namespace SolneRo {
	public class SolneRoReader {
		/// <summary>
		/// Byte order of the input being parsed. Each Interpret method sets it before any
		/// multi-byte read, and every ToUInt and ReadUInt helper consults it, so it only reflects
		/// the most recent input.
		/// </summary>
		private bool _isBigEndian;
		/// <summary>
		/// Parsed pages in the order they were read. Add calls append and nothing removes, and
		/// BuildMultiPageTiff writes the pages in this order.
		/// </summary>
		private ArrayList _imageArray = new ArrayList();
		/// <summary>
		/// Expected key for the fixed-layout buffer path. It is only traced and asserted against
		/// the key read from the data and never decides what gets parsed.
		/// </summary>
		public string PrimaryKey = String.Empty;
		public SolneRoReader() {
		}
		public SolneRoReader(string fileName) {
			AddImageFromFile(fileName);
		}

		public SolneRoReader(byte[] buffer) {
			AddImageFromBuffer(buffer);
		}

		public void AddImageFromFile(string fileName) {
			byte[] buffer = null;

			// The whole file is loaded into memory and parsed as a byte array, so
			// InterpretBuffer's rules apply, including adding nothing for unrecognised data.
			using (FileStream streamIn = File.Open(fileName, FileMode.Open, FileAccess.Read)) {
				buffer = new byte[streamIn.Length];
				streamIn.Read(buffer, 0, buffer.Length);
			}

			InterpretBuffer(buffer);
		}

		public void AddImageFromBuffer(byte[] buffer) {
			InterpretBuffer(buffer);
		}

		public void AddImageFromStream(Stream stream, long offset) {
			InterpretStream(stream, offset);
		}

		/// <summary>
		/// Parsing starts at the stream's current position, and IFD offsets found inside are taken
		/// relative to that position.
		/// </summary>
		public void AddImageFromStream(Stream stream) {
			InterpretStream(stream, stream.Position);
		}

		/// <summary>
		/// The whole file is built in memory first; FileMode.Create replaces any existing file.
		/// </summary>
		public void BuildMultiPageTiff(string fileName) {
			byte[] byteBuffer = BuildMultiPageTiff();

			using (FileStream outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
				outFile.Write(byteBuffer, 0, byteBuffer.Length);
			}
		}
		/// <summary>
		/// Lays out an 8-byte header and then one block per page, each
		/// CalculateBytesNeededForNewTiffImage bytes long. A block holds the IFD (a 2-byte count,
		/// 12 bytes per entry, a 4-byte next pointer), then out-of-line tag data, with pixel data
		/// packed at the block's end. For example, a first page of 1000 bytes holding 600 JPEG
		/// bytes starts at 8, puts its data at 8 + 1000 - 600 = 408 and points to a second IFD at
		/// 1008. With no pages the result is the 8-byte header with a zero first-IFD offset.
		/// </summary>
		public byte[] BuildMultiPageTiff() {
			int byteSize;
			int headerOffset = 8;
			int tagOffset = 8;
			int	extraOffset;
			int imageOffset = 8;
			int	imageByteSize = 0;
			byte[] newBuffer;

			// The first pass sums block sizes so the output array is allocated once; the second
			// pass must get the same size per page for the offsets to line up.
			foreach (SolneRo image in _imageArray) {
				headerOffset += image.CalculateBytesNeededForNewTiffImage();
			}

			newBuffer = new byte[headerOffset];
			Array.Copy(BitConverter.GetBytes((ushort) 0x4949), 0, newBuffer, 0, 2);				// write "II"
			Array.Copy(BitConverter.GetBytes((ushort) 42), 0, newBuffer, 2, 2);					// write tiff id
			Array.Copy(BitConverter.GetBytes(_imageArray.Count==0 ? 0 : 8), 0, newBuffer, 4, 4);// write offset to 1st IFD
			for (int i=0; i<_imageArray.Count; i++) {
				// imageOffset is where the current page's block and IFD start. imageByteSize is
				// reset so a page never inherits the previous page's data position.
				tagOffset = imageOffset;									// set the offset to write the tag content
				imageByteSize = 0;
				SolneRo image = (SolneRo) _imageArray[i];
				byteSize = image.CalculateBytesNeededForNewTiffImage();		// total length of the tags calculation
				Array.Copy(BitConverter.GetBytes((ushort) image.TagArray.Count), 0, newBuffer, tagOffset, 2); // write number of directory entries
				tagOffset += 2;													// increment the pointer
				// Out-of-line data goes right after the IFD entries and the next pointer. For
				// example, a block at 8 with 10 tags gives tagOffset 10 and extraOffset 10 + 120 +
				// 4 = 134.
				extraOffset = tagOffset + 12*image.TagArray.Count + 4;			// calculate extra offset for directory offset
				foreach (TiffTag tag in image.TagArray) {
					Array.Copy(BitConverter.GetBytes((ushort) tag.tagType), 0, newBuffer, tagOffset, 2);	// write tag type
					Array.Copy(BitConverter.GetBytes((ushort) tag.fieldType), 0, newBuffer, tagOffset+2, 2);	// write tag field type
					// Only the first four of the eight bytes produced for the count are copied.
					Array.Copy(BitConverter.GetBytes((ulong) tag.tagCount), 0, newBuffer, tagOffset+4, 4);	// write count
					// Strip offsets are rewritten to where this method places the pixel data
					// rather than copied from the source.
					if (tag.tagType == TiffTagType.StripOffsets) {
						if (image.Compression == TiffCompression.JPEG) {
							if (image.StandardImageBytes!=null) {
								// For JPEG pages the StandardImageBytes are placed at the end of
								// the block. imageByteSize keeps that position for a later
								// InterchangeFormat tag.
								imageByteSize = imageOffset + byteSize - image.StandardImageLength;
								Array.Copy(BitConverter.GetBytes(imageByteSize), 0, newBuffer, tagOffset+8, 4);	// write value
								Array.Copy(image.StandardImageBytes, 0, newBuffer, imageByteSize, image.StandardImageLength);	// write JPG data
							}
							else
								Array.Copy(BitConverter.GetBytes(tag.tagValue), 0, newBuffer, tagOffset+8, 4);	// write value
						}
						else if (image.OriginalImageBytes!=null) {
							imageByteSize = imageOffset + byteSize - image.OriginalImageBytes.Length;
							Array.Copy(BitConverter.GetBytes(imageByteSize), 0, newBuffer, tagOffset+8, 4);	// write value	
							Array.Copy(image.OriginalImageBytes, 0, newBuffer, imageByteSize, image.OriginalImageBytes.Length);	// write data
						}
						else
							Array.Copy(BitConverter.GetBytes(tag.tagValue), 0, newBuffer, tagOffset+8, 4);	// write value
					}
					else if (tag.tagType == TiffTagType.InterchangeFormat) {
						// Uses the data position recorded by the same page's StripOffsets tag, so
						// StripOffsets must come earlier in TagArray; otherwise 0 is written.
						Array.Copy(BitConverter.GetBytes(imageByteSize), 0, newBuffer, tagOffset+8, 4);	// write value	
					}
					else if (tag.tagType == TiffTagType.InterchangeFormatLength) {
						Array.Copy(BitConverter.GetBytes(image.StandardImageLength), 0, newBuffer, tagOffset+8, 4);	// write value	
					}
					else if (tag.ExtraBuffer!=null) {
						// Each tag with out-of-line data gets a pointer into the extra area, which
						// grows by each buffer's length so successive tags do not overlap.
						Array.Copy(BitConverter.GetBytes(extraOffset), 0, newBuffer, tagOffset+8, 4);		// write offset
						Array.Copy(tag.ExtraBuffer, 0, newBuffer, extraOffset, tag.ExtraBuffer.Length);	// write extra data
						extraOffset += tag.ExtraBuffer.Length;											// increment extra offset
					}
					else
						Array.Copy(BitConverter.GetBytes(tag.tagValue), 0, newBuffer, tagOffset+8, 4);	// write value
					tagOffset += 12;									// incremeny pointer to the next tag
				}
				// The last page writes a zero next-IFD pointer to end the chain. Every other page
				// points to the next block, which starts byteSize bytes later.
				if (i+1 == _imageArray.Count)							// last tiff structure, last image / last offset
					imageOffset = 0;
				else {
					imageOffset += byteSize;				
				}
				Array.Copy(BitConverter.GetBytes((ulong) imageOffset), 0, newBuffer, tagOffset, 4);// write offset to next IFD
			}
			
			return newBuffer;
		}

		/// <summary>
		/// Decodes the stream with GDI+ and applies one RotateFlip per listed orientation. Any
		/// orientation not listed leaves the image as decoded.
		/// </summary>
		private System.Drawing.Image ProperlyOrientedImageFromStream (Stream stream, Orientations orientation) {
			System.Drawing.Image saveImage = System.Drawing.Image.FromStream(stream);

			switch (orientation) {
				case Orientations.TopRight:
					saveImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
				    break;
				case Orientations.BottomRight:
					saveImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
					break;
				case Orientations.BottomLeft:
					saveImage.RotateFlip(RotateFlipType.Rotate180FlipX);
					break;
				case Orientations.LeftTop:
					saveImage.RotateFlip(RotateFlipType.Rotate90FlipX);
					break;
				case Orientations.RightTop:
					saveImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
					break;
				case Orientations.RightBottom:
					saveImage.RotateFlip(RotateFlipType.Rotate270FlipX);
					break;
				case Orientations.LeftBottom:
					saveImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
					break;
				default:
					// do nothing to image
					break;
			}
			return saveImage;
		}

		/// <summary>
		/// Only Bitonal and Grayscale are handled; any other depth returns null.
		/// </summary>
		public System.Drawing.Image GetFrontImage(ItemColorDepth type) {
			if (type == ItemColorDepth.Bitonal)
				return GetFrontBitonalImage();
			if (type == ItemColorDepth.Grayscale)
				return GetFrontGrayImage();
			
			return null;
		}

		public System.Drawing.Image GetBackImage(ItemColorDepth type) {
			if (type == ItemColorDepth.Bitonal) 
				return GetBackBitonalImage();
			if (type == ItemColorDepth.Grayscale)
				return GetBackGrayImage();
			
			return null;
		}

		/// <summary>
		/// Grayscale pages are the JPEG-compressed ones. The first Front page wins at once,
		/// otherwise the first Unspecified page seen is used, and null is returned if neither
		/// exists.
		/// </summary>
		public System.Drawing.Image GetFrontGrayImage() {
			SolneRo tempImage = null;

			foreach (SolneRo image in _imageArray) {
				if (image.Compression == TiffCompression.JPEG) {
					if (image.ImageSide == ImageSide.Front) {
						tempImage = image;
						break;
					}

					if (image.ImageSide == ImageSide.Unspecified && tempImage == null) {
						tempImage = image;
					}
				}
			}

			if (tempImage != null) {
				return ProperlyOrientedImageFromStream(new MemoryStream(tempImage.StandardImageBytes), tempImage.Orientation);
			}

			return null;
		}

		/// <summary>
		/// Back counterpart of GetFrontGrayImage, except that without a Back page the last
		/// Unspecified JPEG page is used, because later matches overwrite earlier ones.
		/// </summary>
		public System.Drawing.Image GetBackGrayImage() {
			SolneRo tempImage = null;

			foreach (SolneRo image in _imageArray) {
				if (image.Compression == TiffCompression.JPEG) {
					if (image.ImageSide == ImageSide.Back) {
						tempImage = image;
						break;
					}

					if (image.ImageSide == ImageSide.Unspecified) {
						tempImage = image;
					}
				}
			}

			if (tempImage != null) {
				return ProperlyOrientedImageFromStream(new MemoryStream(tempImage.StandardImageBytes), tempImage.Orientation);
			}

			return null;
		}

		/// <summary>
		/// Bitonal pages are any page not JPEG-compressed. Selection follows GetFrontGrayImage, and
		/// the page's StandardImageBytes are what get decoded.
		/// </summary>
		public System.Drawing.Image GetFrontBitonalImage() {
			SolneRo tempImage = null;

			foreach (SolneRo image in _imageArray) {
				if (image.Compression != TiffCompression.JPEG) {
					if (image.ImageSide == ImageSide.Front) {
						tempImage = image;
						break;
					}

					if (image.ImageSide == ImageSide.Unspecified && tempImage == null) {
						tempImage = image;
					}
				}
			}

			if (tempImage != null) {
				return ProperlyOrientedImageFromStream(new MemoryStream(tempImage.StandardImageBytes), tempImage.Orientation);
			}

			return null;
		}

		/// <summary>
		/// Back counterpart; as in GetBackGrayImage, the last Unspecified page is used when no Back
		/// page exists.
		/// </summary>
		public System.Drawing.Image GetBackBitonalImage() {
			SolneRo tempImage = null;

			foreach (SolneRo image in _imageArray) {
				if (image.Compression != TiffCompression.JPEG) {
					if (image.ImageSide == ImageSide.Back) {
						tempImage = image;
						break;
					}

					if (image.ImageSide == ImageSide.Unspecified) {
						tempImage = image;
					}
				}
			}

			if (tempImage != null) {
				return ProperlyOrientedImageFromStream(new MemoryStream(tempImage.StandardImageBytes), tempImage.Orientation);
			}

			return null;
		}

		private ushort ToUInt16(byte[] byteBuffer, int offset) {
			if (_isBigEndian) {
				return BigEndianToUInt16(byteBuffer, offset);
			}
			else {
				return BitConverter.ToUInt16(byteBuffer, offset);
			}
		}

		/// <summary>
		/// Reads byte by byte so that a short stream raises EndOfStreamException instead of
		/// returning a partial value.
		/// </summary>
		private ushort ReadUInt16(Stream stream) {
			byte[] buffer = new byte[2];

			int thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[0] = (byte) thisByte;
			}

			thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[1] = (byte) thisByte;
			}
			
			if (_isBigEndian) {
				return BigEndianToUInt16(buffer, 0);
			}
			else {
				return BitConverter.ToUInt16(buffer, 0);
			}
		}

		/// <summary>
		/// Most significant byte first: bytes 0x01, 0x02 give 0x0102 = 258.
		/// </summary>
		private ushort BigEndianToUInt16(byte[] byteBuffer, int offset) {
			return (ushort) ((Convert.ToUInt16(byteBuffer[offset]) << 8) + Convert.ToUInt16(byteBuffer[offset+1]));
		}

		private uint ToUInt32(byte[] byteBuffer, int offset) {
			if (_isBigEndian) {
				return BigEndianToUInt32(byteBuffer, offset);
			}
			else {
				return BitConverter.ToUInt32(byteBuffer, offset);
			}
		}

		private uint ReadUInt32(Stream stream) {
			byte[] buffer = new byte[4];

			int thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[0] = (byte) thisByte;
			}

			thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[1] = (byte) thisByte;
			}

			thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[2] = (byte) thisByte;
			}

			thisByte = stream.ReadByte();

			if (thisByte == -1) {
				throw new EndOfStreamException();
			}
			else {
				buffer[3] = (byte) thisByte;
			}

			if (_isBigEndian) {
				return BigEndianToUInt32(buffer, 0);
			}
			else {
				return BitConverter.ToUInt32(buffer, 0);
			}
		}

		/// <summary>
		/// The four bytes are shifted in from most to least significant; 0x00 0x00 0x01 0x02 gives
		/// 258.
		/// </summary>
		private uint BigEndianToUInt32(byte[] byteBuffer, int offset) {
			return (uint) ((Convert.ToUInt32(byteBuffer[offset]) << 24) + (Convert.ToUInt32(byteBuffer[offset+1]) << 16) + 
				(Convert.ToUInt32(byteBuffer[offset+2]) << 8) + Convert.ToUInt16(byteBuffer[offset+3]));
		}

		/// <summary>
		/// Reads the fixed layout from a byte array: a header directory whose SYRINEX1 tag sets a
		/// rotation flag, then a 32-byte key, then one image directory per qualifying key letter,
		/// each followed by fixed-size tag blocks and image data. Every position comes from the
		/// running offset, so each read depends on the sizes consumed before it.
		/// </summary>
		private void InterpretImageVisionBuffer(byte[] byteBuffer) {
			// This is a special-case for ImageVision's subset of TIFF.
			// They only have one IFD, so we have to use the exact offsets that
			// we know are in that TIFF.
			bool rotate180 = false;
			int offset = 0;
			TiffFieldType fieldType;
			TiffTagType tagType;
			uint tempFieldType;
			uint tagValue;
			ushort i2;

			int lastOffset = byteBuffer.Length;

			// This layout is always read as little-endian, overriding any earlier value.
			_isBigEndian = false;

			// The entry count is read from offset 0, the same 16-bit value InterpretBuffer
			// compared with 10, so this header directory has 10 entries.
			i2 = ToUInt16(byteBuffer, offset);
			offset += 2;

			// Entries are read only while a full 12-byte entry fits before the buffer's end. Only
			// SYRINEX1 is acted on here; the other values are read and dropped.
			for (int i = 0; i < i2 && (offset + 12) < lastOffset; i++, offset += 12) {
				// Get tag type
				tagType =  (TiffTagType) ToUInt16(byteBuffer, offset);

				// Next 2 bytes are the field type
				fieldType = (TiffFieldType) ToUInt16(byteBuffer, offset + 2);

				// Next four bytes are the number of values in this field
				tempFieldType = ToUInt32(byteBuffer, offset + 4);

				// Next four bytes are the value OR offset
				if (fieldType == TiffFieldType.Short) {
					tagValue = ToUInt16(byteBuffer, offset + 8);
				}
				else {
					tagValue = ToUInt32(byteBuffer, offset + 8);
				}

				if (tagType == TiffTagType.SYRINEX1 && tagValue == 1) {
					rotate180 = true;
				}
			}

			// Skips the 4-byte next-directory pointer; the key follows directly.
			offset += 4;

			// A buffer too short to hold the 32-byte key adds nothing.
			if (offset + 32 > lastOffset) {
				return;
			}

			// Each byte becomes one char, and the key is cut at the first NUL so padding takes no
			// part in the EndsWith or letter checks.
			char[] charArray = new char[32];

			Array.Copy(byteBuffer, offset, charArray, 0, 32);

			string primaryKey = new string(charArray);

			int lastIndex = primaryKey.IndexOf('\0');
			if (lastIndex >= 0) {
				primaryKey = primaryKey.Substring(0, lastIndex);
			}

			// For diagnostics only: a mismatch raises a Trace assertion, but parsing continues.
			Trace.WriteLine(String.Format("Requested: {0} - Retrieved: {1}", PrimaryKey, primaryKey), TraceLevel.Info.ToString());
			Trace.Assert(primaryKey.IndexOf(PrimaryKey) != -1, "Image for Sequence " + PrimaryKey + " was requested but the Image for Sequence " + primaryKey + " was returned.");

			// Moves past the 32 key bytes plus 4 more bytes to reach the first image directory.
			offset += 36;

			// The key's first letter selects the first image: F or D make a Front page and B a
			// Back page. Any other first letter goes straight to the second-letter check at the
			// same offset.
			if (primaryKey.Length > 0 && (primaryKey[0] == 'F' || primaryKey[0] == 'B' || primaryKey[0] == 'D')) {
				SolneRo image = null;

				if (primaryKey[0] == 'F' || primaryKey[0] == 'D')
					image = new SolneRo(ImageSide.Front);
				else if (primaryKey[0] == 'B')
					image = new SolneRo(ImageSide.Back);

				// Returning here adds no image from this key, including the second one.
				if (offset < 0 || offset + 2 > lastOffset) {
					return;
				}

				i2 = ToUInt16(byteBuffer, offset);
				offset += 2;

				for (int i = 0; i < i2 && (offset + 12) < lastOffset; i++, offset += 12) {
					// Get tag type
					tagType = (TiffTagType) ToUInt16(byteBuffer, offset);

					// Next 2 bytes are the field type
					fieldType = (TiffFieldType) ToUInt16(byteBuffer, offset + 2);

					// Next four bytes are the number of values in this field
					tempFieldType = ToUInt32(byteBuffer, offset + 4);

					// Next four bytes are the value OR offset
					if (fieldType == TiffFieldType.Short) {
						tagValue = ToUInt16(byteBuffer, offset + 8);
					}
					else {
						tagValue = ToUInt32(byteBuffer, offset + 8);
					}

					// Add tag
					image.AddTag(tagType, fieldType, tempFieldType, tagValue);

					// Add orientation if needed
					if (tagType == TiffTagType.StripOffsets) {
						if (primaryKey.EndsWith(",180")) {
							if (rotate180) {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 1);
							}
							else {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 3);
							}
						}
						else {
							if (rotate180) {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 3);
							}
							else {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 1);
							}
						}
					}
				}
				
				offset += 4;

				// Compression is known only because the directory's tags were added above. The
				// fixed blocks follow back to back: 8, 8, 8, 8, 0x16, 64, 0x20 and 0xc0 bytes at
				// offsets 0, 8, 16, 24, 32, 54, 118 and 150, ending at 150 + 192 = 0x156, and
				// image data starts 44 bytes later at 0x182.
				if (image.Compression == TiffCompression.JPEG) {
					// Add extra tags
					image.AddToTag(TiffTagType.XResolution, byteBuffer, offset, 8);
					image.AddToTag(TiffTagType.YResolution, byteBuffer, offset + 8, 8);
					image.AddToTag(TiffTagType.XPosition, byteBuffer, offset + 16, 8);
					image.AddToTag(TiffTagType.YPosition, byteBuffer, offset + 24, 8);
					image.AddToTag(TiffTagType.PageName, byteBuffer, offset + 32, 0x16);
					image.AddToTag(TiffTagType.QTableOffset, byteBuffer, offset + 54, 64);
					image.AddToTag(TiffTagType.DCTableOffset, byteBuffer, offset + 118, 0x20);
					image.AddToTag(TiffTagType.ACTableOffset, byteBuffer, offset + 150, 0xc0);
					image.AddImageData(byteBuffer, offset + 0x156 + 44);

					// Advancing by 0x182 plus image.ByteSize puts offset at the second directory,
					// which is read only if the key's second letter qualifies.
					offset += 0x182 + (int)(image.ByteSize);
				}
				else {
					// Add extra tags
					image.AddToTag(TiffTagType.XResolution, byteBuffer, offset, 8);
					image.AddToTag(TiffTagType.YResolution, byteBuffer, offset + 8, 8);
					image.AddImageData(byteBuffer, offset + 16);

					offset += 16 + (int)(image.ByteSize);
				}

				// CreateProperBuffer runs after all tags and data are set, before the page is
				// stored.
				image.CreateProperBuffer();
				_imageArray.Add(image);
			}

			// The second letter selects a second image: here B or D make a Back page and F a Front
			// page, so a key starting "DD" yields a front page and then a back page.
			if (primaryKey.Length > 1 && (primaryKey[1] == 'F' || primaryKey[1] == 'B' || primaryKey[1] == 'D')) {
				SolneRo image = null;

				if (primaryKey[1] == 'B' || primaryKey[1] == 'D')
					image = new SolneRo(ImageSide.Back);
				else if (primaryKey[1] == 'F')
					image = new SolneRo(ImageSide.Front);

				if (offset < 0 || offset + 2 > lastOffset) {
					return;
				}

				i2 = ToUInt16(byteBuffer, offset);
				offset += 2;

				for (int i = 0; i < i2 && (offset + 12) < lastOffset; i++, offset += 12) {
					// Get tag type
					tagType =  (TiffTagType) ToUInt16(byteBuffer, offset);

					// Next 2 bytes are the field type
					fieldType = (TiffFieldType) ToUInt16(byteBuffer, offset + 2);

					// Next four bytes are the number of values in this field
					tempFieldType = ToUInt32(byteBuffer, offset + 4);

					// Next four bytes are the value OR offset
					if (fieldType == TiffFieldType.Short) {
						tagValue = ToUInt16(byteBuffer, offset + 8);
					}
					else {
						tagValue = ToUInt32(byteBuffer, offset + 8);
					}

					// Add tag
					image.AddTag(tagType, fieldType, tempFieldType, tagValue);

					// Add orientation if needed
					if (tagType == TiffTagType.StripOffsets) {
						// Unlike the first image, the four suffix/flag combinations (both, suffix
						// only, flag only, neither) map to Orientation values 2, 3, 4 and 1.
						if (primaryKey.EndsWith(",180")) {
							if (rotate180) {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 2);
							}
							else {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 3);
							}
						}
						else {
							if (rotate180) {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 4);
							}
							else {
								image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 1);
							}
						}
					}
				}
				
				offset += 4;

				if (image.Compression == TiffCompression.JPEG) {
					// Add extra tags
					image.AddToTag(TiffTagType.XResolution, byteBuffer, offset, 8);
					image.AddToTag(TiffTagType.YResolution, byteBuffer, offset + 8, 8);
					image.AddToTag(TiffTagType.XPosition, byteBuffer, offset + 16, 8);
					image.AddToTag(TiffTagType.YPosition, byteBuffer, offset + 24, 8);
					image.AddToTag(TiffTagType.PageName, byteBuffer, offset + 32, 0x16);
					image.AddToTag(TiffTagType.QTableOffset, byteBuffer, offset + 54, 64);
					image.AddToTag(TiffTagType.DCTableOffset, byteBuffer, offset + 118, 0x20);
					image.AddToTag(TiffTagType.ACTableOffset, byteBuffer, offset + 150, 0xc0);
					// Nothing is read after the second image, so offset is not advanced.
					image.AddImageData(byteBuffer, offset + 0x156 + 44);
				}
				else {
					// Add extra tags
					image.AddToTag(TiffTagType.XResolution, byteBuffer, offset, 8);
					image.AddToTag(TiffTagType.YResolution, byteBuffer, offset + 8, 8);
					image.AddImageData(byteBuffer, offset + 16);
				}
					
				image.CreateProperBuffer();
				_imageArray.Add(image);
			}
		}

		/// <summary>
		/// Detects byte order from the first two bytes, checks the magic 42, then follows the IFD
		/// chain from the header's offset and builds one page per IFD. Unrecognised or truncated
		/// input returns without adding pages or raising an error, and pages parsed before a bad
		/// IFD stay in the list.
		/// </summary>
		private void InterpretBuffer(byte[] byteBuffer) {
			ushort checkNumber;
			ushort sbo;
			uint ifdOffset;
			int lastOffset = byteBuffer.Length;

			// Fewer than 8 bytes cannot hold the header, so nothing is parsed.
			if (lastOffset < 8)
				return; 

			// Read before the byte order is known; 0x4949 and 0x4d4d are the same in either byte
			// order, so the order of the read does not affect matching them.
			checkNumber = BitConverter.ToUInt16(byteBuffer, 0);

			if (checkNumber == 0x4949) {
				_isBigEndian = false;
			}
			else if (checkNumber == 0x4d4d) {
				_isBigEndian = true;
			}
			else if (checkNumber == 10){
				InterpretImageVisionBuffer(byteBuffer);
				return;
			}
			else {
				// invalid first two bytes
				return;
			}

			sbo = ToUInt16(byteBuffer, 2);
			if (sbo != 42) {
				// Check for invalid ID number
				return;
			}

			ifdOffset = ToUInt32(byteBuffer, 4);

			Hashtable nextOffsetTable = new Hashtable(30);

			// A zero offset ends the chain. For example, header offset 8 reads the IFD at 8, and
			// if its trailing pointer is 0 the loop stops after one page.
			while (ifdOffset != 0) {
				// An offset at or past the last byte cannot hold a tag count.
				if (ifdOffset+1 >= lastOffset) {		// Check for overrun.
					return;
				}

				// Already-visited offsets stop parsing, so an IFD chain that loops back does not
				// repeat forever.
				if (nextOffsetTable[ifdOffset] != null) {
					return;
				}
				
				nextOffsetTable.Add(ifdOffset, 0);
				ushort numTags = ToUInt16(byteBuffer, (int) ifdOffset);
				
				// A count above 100 is treated as corrupt and ends parsing.
				if (numTags > 100) {
					return;
				}

				int tempOffset = (int) ifdOffset + 2;
				SolneRo image = new SolneRo();

				// Entries are read only while a full 12-byte entry fits. If the loop stops early,
				// the next-IFD pointer is read from where it stopped.
				for (int i = 0; i < numTags && (tempOffset + 12) < lastOffset; i++, tempOffset += 12) {
					uint uiTemp = 0;

					// Get tag type
					TiffTagType tagType =  (TiffTagType) ToUInt16(byteBuffer, tempOffset);

					// Next 2 bytes are the field type
					TiffFieldType fieldType = (TiffFieldType) ToUInt16(byteBuffer, tempOffset + 2);

					// Next four bytes are the number of values in this field
					uint fieldTypeCount = ToUInt32(byteBuffer, tempOffset + 4);

					// Next four bytes are the value OR offset
					if (fieldType == TiffFieldType.Short) {
						// SHORT values sit in the first two bytes of the 4-byte value field; other
						// types read all four, which hold either the value or an offset to it.
						uiTemp = ToUInt16(byteBuffer, tempOffset + 8);
					}
					else {
						uiTemp = ToUInt32(byteBuffer, tempOffset + 8);
					}

					// Add tag and interpret data if needed
					image.AddAndInterpretTag(byteBuffer, tagType, fieldType, fieldTypeCount, uiTemp);

				}

				image.CreateProperBuffer();
				_imageArray.Add(image);

				// Get the next IFD offset, make sure value is within bounds.
				ifdOffset = ToUInt32(byteBuffer, tempOffset);
			}
		}

		/// <summary>
		/// Stream form of InterpretBuffer: the TIFF starts at offset in the stream, and each IFD
		/// offset read from it is added to that base, so an embedded TIFF is parsed in place. Reads
		/// advance the stream position, so each step relies on the one before leaving it right
		/// after its bytes. A stream that ends mid-read throws EndOfStreamException.
		/// </summary>
		private void InterpretStream(Stream stream, long offset) {
			// Seeking to each IFD needs a seekable stream.
			if (stream.CanSeek == false) {
				throw new ArgumentException( "SolneRoReader only accepts streams that can seek.", "stream" );
			}

			ushort checkNumber;
			ushort sbo;
			
			long newOffset = stream.Seek(offset, SeekOrigin.Begin);
			// If Seek lands on a different position, offset is outside the stream's range.
			if (newOffset != offset) {
				throw new ArgumentOutOfRangeException("offset", offset, "Image offset out of range.");
			}

			// Reset so a previous parse's byte order does not affect the check-number read.
			_isBigEndian = false;
			
			checkNumber = ReadUInt16(stream);

			if (checkNumber == 0x4949) {
				_isBigEndian = false;
			}
			else if (checkNumber == 0x4d4d) {
				_isBigEndian = true;
			}
			else if (checkNumber == 10){
				// The fixed-layout reader continues from the current position, right after these
				// two bytes.
				InterpretImageVisionStream(stream);
				return;
			}
			else {
				// invalid first two bytes
				return;
			}

			sbo = ReadUInt16(stream);
			if (sbo != 42) {
				// Check for invalid ID number
				return;
			}

			long ifdOffset = ReadUInt32(stream);
			// Header offsets are relative to the TIFF start; for example, base 100 and stored
			// offset 8 seek to 108.
			ifdOffset += newOffset;

			Hashtable nextOffsetTable = new Hashtable(30);
			while (ifdOffset != 0) {
				// Same overrun, repeat and count checks as the buffer version.
				if (ifdOffset+1 >= stream.Length) {		// Check for overrun.
					return;
				}
				
				if (nextOffsetTable[ifdOffset] != null) {
					return;
				}
				
				nextOffsetTable.Add(ifdOffset, 0);
				
				stream.Seek(ifdOffset, SeekOrigin.Begin);
				
				ushort numTags = ReadUInt16(stream);

				if (numTags > 100) {
					return;
				}

				SolneRo image = new SolneRo();
				
				for (int i = 0; i < numTags; i++) {
					uint uiTemp = 0;
					
					// Get tag type
					TiffTagType tagType =  (TiffTagType) ReadUInt16(stream);
					
					// Next 2 bytes are the field type
					TiffFieldType fieldType = (TiffFieldType) ReadUInt16(stream);
					
					// Next four bytes are the number of values in this field
					uint fieldTypeCount = ReadUInt32(stream);
					
					// Next four bytes are the value OR offset
					
					if (fieldType == TiffFieldType.Short) {
						// A SHORT value takes two of the four value bytes; the other two are read
						// and discarded to keep the stream on the next 12-byte entry.
						uiTemp = ReadUInt16(stream);
						ReadUInt16(stream);
					}
					else {
						uiTemp = ReadUInt32(stream);
					}
					
					// Add tag and interpret data if needed
					image.AddAndInterpretTag(stream, offset, tagType, fieldType, fieldTypeCount, uiTemp);
				}
				
				image.CreateProperBuffer();
				_imageArray.Add(image);
				
				// Get the next IFD offset, make sure value is within bounds.
				ifdOffset = ReadUInt32(stream);
				// The next pointer is also relative to the base offset.
				ifdOffset += offset;
			}
		}

		/// <summary>
		/// Continues right after the 2-byte value 10 that was matched as the check number. That
		/// value is the header directory's entry count, which is why exactly 10 entries are read
		/// here; only SYRINEX1 with value 1 has an effect.
		/// </summary>
		private void InterpretImageVisionStream(Stream stream) {
			bool multipageTiff = false;
			bool rotate180 = false;

			// This is a special-case for ImageVision's subset of TIFF.
			// They only have one IFD, so we have to use the exact offsets that
			// we know are in that TIFF.
			_isBigEndian = false;
            int numTags = 10;

			for (int i = 0; i < numTags; i++) {
				uint tempFieldType = 0;
				TiffTagType tagType =  (TiffTagType) ReadUInt16(stream);
				
				// Next 2 bytes are the field type
				TiffFieldType fieldType = (TiffFieldType) ReadUInt16(stream);
				
				// Next four bytes are the number of values in this field
				uint tagValue = ReadUInt32(stream);

				if (fieldType == TiffFieldType.Short) {
					tempFieldType = ReadUInt16(stream);
					ReadUInt16(stream);
				}
				else {
					tempFieldType = ReadUInt32(stream);
				}

				if (tagType == TiffTagType.SYRINEX1 && tempFieldType == 1) {
					multipageTiff = true;
				}
			}

			// Skips the header directory's next pointer.
			ReadUInt32(stream);

			byte[] tempBuffer = new byte[32];

			// Read the tag value the first time.
			int offset = stream.Read(tempBuffer, 0, tempBuffer.Length);

			// Make sure to read ALL of the value.
			while (offset < 32) {
				int bytesRead = stream.Read(tempBuffer, offset, tempBuffer.Length - offset);
				if (bytesRead <= 0) {
					throw new EndOfStreamException();
				}
				offset += bytesRead;
			}

			// Decoded as UTF-8 without trimming, so any padding stays part of the key.
			string primaryKey = System.Text.Encoding.UTF8.GetString(tempBuffer);

			// Skips the 4 bytes between the key and the first image directory, as the buffer
			// layout does.
			ReadUInt32(stream);

			// rotate180 is true when exactly one of the ",180" suffix and the header flag holds;
			// for example, suffix present and flag set gives false.
			if (primaryKey.EndsWith(",180")) {
				rotate180 = !multipageTiff;
			}
			else {
				rotate180 = multipageTiff;
			}

			// A first letter of F, B or D reads one image (B is Back, F and D are Front). Only
			// then is the second letter checked, where B and D mean Back and F means Front.
			if (primaryKey[0] == 'F' || primaryKey[0] == 'B' || primaryKey[0] == 'D') {
				if (primaryKey[0] == 'B')
					ReadImageVisionItemData(ImageSide.Back, rotate180, stream);
				else
					ReadImageVisionItemData(ImageSide.Front, rotate180, stream);

				if (primaryKey[1] == 'F' || primaryKey[1] == 'B' || primaryKey[1] == 'D') {
					if (primaryKey[1] == 'B' || primaryKey[1] == 'D')
						ReadImageVisionItemData(ImageSide.Back, rotate180, stream);
					else
						ReadImageVisionItemData(ImageSide.Front, rotate180, stream);
				}
			}
		}

		/// <summary>
		/// Reads one image directory from the current stream position and inserts an Orientation
		/// tag right after StripOffsets: 3 for rotate180, 1 otherwise. It then reads the fixed tag
		/// blocks and image data that follow and appends the page. Both images of a key get this
		/// same mapping.
		/// </summary>
		private void ReadImageVisionItemData(ImageSide imageSide, bool rotate180, Stream stream) {
			SolneRo image = new SolneRo(imageSide);;

			int tags = ReadUInt16(stream);

			for (int i = 0; i < tags; i++) {
				uint tempFieldType = 0;

				// Get tag type
				TiffTagType tagType =  (TiffTagType) ReadUInt16(stream);
				
				// Next 2 bytes are the field type
				TiffFieldType fieldType = (TiffFieldType) ReadUInt16(stream);
				
				// Next four bytes are the number of values in this field
				uint fieldTypeCount = ReadUInt32(stream);
				
				// Next four bytes are the value OR offset
				
				if (fieldType == TiffFieldType.Short) {
					tempFieldType = ReadUInt16(stream);
					ReadUInt16(stream);
				}
				else {
					tempFieldType = ReadUInt32(stream);
				}
				
				// Add tag
				image.AddTag(tagType, fieldType, fieldTypeCount, tempFieldType);

				if (tagType == TiffTagType.StripOffsets) {
					if (rotate180) {
						image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 3);
					}
					else {
						image.AddTag(TiffTagType.Orientation, TiffFieldType.Short, 1, 1);
					}
				}
			}

			// Skips the directory's next pointer; the fixed blocks come next.
			ReadUInt32(stream);

			// Compression is known from the tags just added. JPEG blocks are read in the same
			// order and sizes as in the buffer version, and then 44 bytes are skipped before the
			// image data.
			if (image.Compression == TiffCompression.JPEG) {
				// Add extra tags
				image.AddToTag(TiffTagType.XResolution, stream, 8);
				image.AddToTag(TiffTagType.YResolution, stream, 8);
				image.AddToTag(TiffTagType.XPosition, stream, 8);
				image.AddToTag(TiffTagType.YPosition, stream, 8);
				image.AddToTag(TiffTagType.PageName, stream, 0x16);
				image.AddToTag(TiffTagType.QTableOffset, stream, 64);
				image.AddToTag(TiffTagType.DCTableOffset, stream, 0x20);
				image.AddToTag(TiffTagType.ACTableOffset, stream, 0xc0);
				stream.Seek(44L, SeekOrigin.Current);
				image.AddImageData(stream);
			}
			else {
				// Add extra tags
				image.AddToTag(TiffTagType.XResolution, stream, 8);
				image.AddToTag(TiffTagType.YResolution, stream, 8);
				image.AddImageData(stream);
			}

			// A second call reads its directory from wherever this one leaves the stream, so it
			// depends on this one consuming exactly its own bytes.
			image.CreateProperBuffer();
			_imageArray.Add(image);
		}
	}
}
