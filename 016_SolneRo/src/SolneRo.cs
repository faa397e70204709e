/*
 * Keeps the tags and image bytes of one TIFF-encoded image and turns them into a standalone
 * buffer. A reader passes in tags one at a time through AddTag or an AddAndInterpretTag overload.
 * Each tag is stored in _tagArray and also goes through GatherTagInfo, which caches the width,
 * height, compression, strip offset, strip byte count and orientation in fields. The interpreting
 * overloads also copy the strip bytes and read the side marker from the source buffer or stream,
 * and AddImageData can supply the strip separately once the byte count is known.
 * CreateProperBuffer then uses the cached fields and the stored tags to build either a JPEG stream
 * or a new single-directory TIFF in _standardImageBytes.
 */
using System;
using System.IO;
using System.Collections;

namespace SolneRo
{
    //Contains the byte array of the image
    internal class SolneRo
    {
        private ulong _imageHeight = 0;
        /// <summary>
        /// Offset of the image strip, counted from the start of the TIFF data; taken from the
        /// StripOffsets tag value, so only a single strip offset is kept.
        /// </summary>
        private ulong _imageDataOffset = 0;
        private ulong _imageWidth = 0;
        /// <summary>
        /// Every added TiffTag in the order it was added; CreateProperBuffer writes the TIFF
        /// directory in this same order.
        /// </summary>
        private ArrayList _tagArray = new ArrayList();
        /// <summary>
        /// Raw strip bytes exactly as they appear in the source, _byteSize long; null until
        /// StripByteCounts is interpreted or AddImageData runs.
        /// </summary>
        private byte[] _originalImageBytes = null;
        /// <summary>
        /// Output of CreateProperBuffer; for the rebuilt JPEG the array can be longer than the real
        /// content, so _standardImageLength gives the used length.
        /// </summary>
        private byte[] _standardImageBytes = null;
        private ImageSide _imageSide;
        private int _standardImageLength = 0;
        /// <summary>
        /// Stays TopLeft unless an Orientation tag with a nonzero value is seen.
        /// </summary>
        private Orientations _orientation = Orientations.TopLeft;
        private TiffCompression _compression;
        /// <summary>
        /// Strip length in bytes from the StripByteCounts tag value; every image copy sizes its
        /// array from this value.
        /// </summary>
        private UInt64 _byteSize = 0;

        internal SolneRo()
        {
        }

        internal SolneRo(
            ImageSide imageSide)
        {
            _imageSide = imageSide;
        }

        internal ArrayList TagArray
        {
            get
            { return _tagArray; }
        }

        internal byte[] OriginalImageBytes
        {
            get { return _originalImageBytes; }
        }

        internal byte[] StandardImageBytes
        {
            get { return _standardImageBytes; }
        }

        internal ImageSide ImageSide
        {
            get
            { return _imageSide; }
        }

        internal int StandardImageLength
        {
            get { return _standardImageLength; }
        }

        internal Orientations Orientation
        {
            get { return _orientation; }
        }

        internal TiffCompression Compression
        {
            get { return _compression; }
        }

        internal UInt64 ByteSize
        {
            get { return _byteSize; }
        }

        ///<summary>
        /// Looks at tag type and assigns a value based on what needs to be done with it
        ///</summary>
        internal void GatherTagInfo(TiffTagType tag, UInt64 tagValue)
        {
            // Only these six tag types update cached state; any other tag is ignored here and is
            // only stored by the caller.
            switch (tag)
            {
                case TiffTagType.ImageWidth:
                    _imageWidth = tagValue;
                    break;
                case TiffTagType.ImageLength:
                    _imageHeight = tagValue;
                    break;
                case TiffTagType.Compression:
                    _compression = (TiffCompression)tagValue;
                    break;
                case TiffTagType.StripOffsets:
                    _imageDataOffset = tagValue;
                    break;
                case TiffTagType.StripByteCounts:
                    _byteSize = tagValue;
                    break;
                case TiffTagType.Orientation:
                    // A zero orientation is skipped, so the TopLeft default remains.
                    if (tagValue > 0)
                    {
                        _orientation = (Orientations)tagValue;
                    }
                    break;
            }
        }

        ///<summary>
        /// Creats the tag object and adds it to the list of tags
        ///</summary> 
        internal void AddTag(
            TiffTagType tag, //the type itentifies what kind this tag is
            TiffFieldType tagType, //is this a short, int, long, rational?
            UInt64 count, //how many of the type are there
            UInt64 tagValue//will be usually an offset to the value
            )
        {
            // GatherTagInfo receives the raw value, so the cached fields reflect the source even
            // when the stored tag is replaced below.
            TiffTag atag = new TiffTag(tag, tagType, count, tagValue);
            GatherTagInfo(tag, tagValue);
            if (tag == TiffTagType.PhotometricInterpretation)
            {
                // For PhotometricInterpretation, the stored tag is rebuilt with the value returned
                // by GetCustomPhotometricValue for ImageSide.Front instead of the source value.
                tagValue = WinAPI.Default.GetCustomPhotometricValue((uint)tagValue, ImageSide.Front);
                atag = new TiffTag(tag, tagType, count, tagValue);
            }
            _tagArray.Add(atag);
        }

        ///<summary>
        /// Creats the tag object and adds it to the list of tags
        ///</summary> 
        internal void AddAndInterpretTag(
            byte[] buffer,
            TiffTagType tag, //the type itentifies what kind this tag is
            TiffFieldType tagType, //is this a short, int, long, rational?
            uint count, //how many of the type are there
            uint tagValue//will be usually an offset to the value
            )
        {
            TiffTag atag = new TiffTag(buffer, tag, tagType, (uint)count, (uint)tagValue);
            GatherTagInfo(tag, tagValue);
            if (tag == TiffTagType.PhotometricInterpretation)
            {
                tagValue = WinAPI.Default.GetCustomPhotometricValue(tagValue, ImageSide.Front);
                atag = new TiffTag(buffer, tag, tagType, (uint)count, (uint)tagValue);
            }
            if (tag == TiffTagType.StripByteCounts)
            {
                // Depends on StripOffsets having been added before StripByteCounts; otherwise
                // _imageDataOffset still holds its earlier value, which starts at 0.
                CheckRange(_imageDataOffset, _byteSize, buffer.Length);
                _originalImageBytes = new byte[_byteSize];
                Array.Copy(buffer, (int)_imageDataOffset, _originalImageBytes, 0, (int)_byteSize);
            }
            else if (tag == TiffTagType.ImageDescription)
            {
                // tagValue is the offset of the description text in the buffer and count is its
                // length; both are checked before the copy.
                CheckRange(tagValue, count, buffer.Length);
                char[] cString = new char[count];
                // Array.Copy widens each byte into one char, so every byte becomes one character
                // with no decoding applied.
                Array.Copy(buffer, tagValue, cString, 0, (int)count);
                String desc = new String(cString);
                // A Side="F" marker wins over Side="B" when both appear; if neither is present,
                // _imageSide keeps its current value.
                if (desc.IndexOf("Side=\"F\"") >= 0)
                {
                    _imageSide = ImageSide.Front;
                }
                else if (desc.IndexOf("Side=\"B\"") >= 0)
                {
                    _imageSide = ImageSide.Back;
                }
            }

            _tagArray.Add(atag);
        }

        ///<summary>
        /// Creats the tag object and adds it to the list of tags
        ///</summary> 
        internal void AddAndInterpretTag(
            Stream stream,
            long imageOffset,
            TiffTagType tagType,
            TiffFieldType fieldType,
            uint count, //how many of the type are there
            uint tagValue//will be usually an offset to the value
            )
        {
            // Stream variant: all tag offsets are relative to imageOffset, the position where the
            // TIFF data begins in the stream.
            TiffTag atag = new TiffTag(stream, imageOffset, tagType, fieldType, (uint)count, (uint)tagValue);
            GatherTagInfo(tagType, tagValue);
            if (tagType == TiffTagType.PhotometricInterpretation)
            {
                tagValue = WinAPI.Default.GetCustomPhotometricValue(tagValue, ImageSide.Front);
                atag = new TiffTag(stream, imageOffset, tagType, fieldType, (uint)count, (uint)tagValue);
            }
            if (tagType == TiffTagType.StripByteCounts)
            {
                // The position is saved and restored afterwards so the caller can keep reading the
                // tag directory where it left off.
                long originalPosition = stream.Position;
                // The limit is the stream length after imageOffset. Example: with a 1000-byte
                // stream and imageOffset 200, the strip must fit within 800 bytes.
                CheckRange(_imageDataOffset, _byteSize, stream.Length - imageOffset);
                long tmp;
                tmp = stream.Seek((long)_imageDataOffset + imageOffset, SeekOrigin.Begin);
                _originalImageBytes = new byte[_byteSize];
                int bytesRead = stream.Read(_originalImageBytes, 0, (int)_byteSize);
                // Stream.Read may return fewer bytes than requested, so reading continues until
                // the full _byteSize arrives; a read of zero means the stream ended early.
                while (bytesRead < (int)_byteSize)
                {
                    int chunk = stream.Read(_originalImageBytes, bytesRead, (int)_byteSize - bytesRead);
                    if (chunk <= 0)
                        throw new EndOfStreamException("Image data ended before the expected byte count.");
                    bytesRead += chunk;
                }
                tmp = stream.Seek(originalPosition, SeekOrigin.Begin);
            }
            else if (tagType == TiffTagType.ImageDescription)
            {
                long originalPosition = stream.Position;
                CheckRange(tagValue, count, stream.Length - imageOffset);
                byte[] imageDescription = new byte[count];
                long tmp;
                tmp = stream.Seek(tagValue + imageOffset, SeekOrigin.Begin);
                int bytesRead = stream.Read(imageDescription, 0, (int)count);
                // Here the description bytes are decoded as UTF-8, whereas the buffer overload
                // maps each byte to one char.
                String desc = System.Text.Encoding.UTF8.GetString(imageDescription);
                if (desc.IndexOf("Side=\"F\"") >= 0)
                {
                    _imageSide = ImageSide.Front;
                }
                else if (desc.IndexOf("Side=\"B\"") >= 0)
                {
                    _imageSide = ImageSide.Back;
                }
                tmp = stream.Seek(originalPosition, SeekOrigin.Begin);
            }

            _tagArray.Add(atag);
        }

        /// <summary>
        /// Requires _byteSize to have been set earlier by a StripByteCounts tag; offset is the
        /// strip position inside buffer.
        /// </summary>
        internal void AddImageData(byte[] buffer, int offset)
        {
            if (offset < 0)
                throw new InvalidDataException("Image data lies outside the image file.");
            CheckRange((ulong)offset, _byteSize, buffer.Length);
            _originalImageBytes = new byte[_byteSize];
            Array.Copy(buffer, offset, _originalImageBytes, 0, (int)_byteSize);
        }

        /// <summary>
        /// Reads the strip from the stream's current position and leaves the stream positioned just
        /// after it.
        /// </summary>
        internal void AddImageData(Stream stream)
        {
            if (stream.CanSeek)
            {
                // A seekable stream must still have _byteSize bytes left after its current
                // position.
                CheckRange(0, _byteSize, stream.Length - stream.Position);
            }
            else
            {
                // A stream that cannot seek has no known length, so only the int range used by the
                // later casts is checked.
                CheckRange(0, _byteSize, int.MaxValue);
            }
            _originalImageBytes = new byte[_byteSize];
            int bytesRead = stream.Read(_originalImageBytes, 0, (int)_byteSize);
            //check to see if the whole image was read
            while (bytesRead < (int)_byteSize)
            {
                int chunk = stream.Read(_originalImageBytes, bytesRead, (int)_byteSize - bytesRead);
                if (chunk <= 0)
                    throw new EndOfStreamException("Image data ended before the expected byte count.");
                bytesRead += chunk;
            }
        }

        /// <summary>
        /// Throws unless [offset, offset + length) lies within [0, limit) and length fits in an
        /// int. The test compares length against limit - offset instead of adding offset + length,
        /// so the sum can never overflow. Example: offset 100, length 50, limit 120 gives 50 &gt;
        /// 20, which throws.
        /// </summary>
        private static void CheckRange(ulong offset, ulong length, long limit)
        {
            if (limit < 0 || length > int.MaxValue || offset > (ulong)limit || length > (ulong)limit - offset)
                throw new InvalidDataException("Tag data lies outside the image file.");
        }

        /// <summary>
        /// Returns the total of the 16 code-count bytes at the start of a Huffman tag's extra data,
        /// which is how many symbol bytes follow them. Returns 0 when the tag is absent.
        /// </summary>
        private static int HuffmanTableLength(TiffTag atag)
        {
            if (atag == null)
                return 0;
            byte[] table = atag.ExtraBuffer;
            if (table == null || table.Length < 16)
                throw new InvalidDataException("Huffman table is too short.");
            int specSize = 0;
            for (int i = 0; i < 16; i++)
                specSize += table[i];
            // Because this runs before the copy loops in CreateProperBuffer, a table that passes
            // this check never makes those loops read past the end of ExtraBuffer.
            if (table.Length < 16 + specSize)
                throw new InvalidDataException("Huffman table is too short.");
            return specSize;
        }

        /// <summary>
        /// Appends extra data to the first tag of the given type only; if no such tag exists,
        /// nothing happens.
        /// </summary>
        internal void AddToTag(TiffTagType tagToAdd, byte[] buffer, int offset, int length)
        {
            foreach (TiffTag atag in _tagArray)
            {
                if (atag.tagType == tagToAdd)
                {
                    atag.AddAdditionalInformation(buffer, offset, length);
                    break;
                }
            }
        }

        internal void AddToTag(TiffTagType tagToAdd, Stream stream, int length)
        {
            foreach (TiffTag atag in _tagArray)
            {
                if (atag.tagType == tagToAdd)
                {
                    atag.AddAdditionalInformation(stream, length);
                    break;
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first tag of the given type, or null if there is none.
        /// </summary>
        private TiffTag GetTag(TiffTagType searchTag)
        {
            foreach (TiffTag atag in _tagArray)
            {
                if (atag.tagType == searchTag)
                    return atag;
            }
            return null;
        }
        /// <summary>
        /// Returns the TIFF size minus the first 8 header bytes: 6 bytes for the tag count and
        /// next-directory field, 12 bytes per tag, each tag's extra data, and the image bytes. For
        /// JPEG, the image part is _standardImageLength, so it counts only after CreateProperBuffer
        /// has run.
        /// </summary>
        internal int CalculateBytesNeededForNewTiffImage()
        {
            int retVal = 6;
            if ((_compression == TiffCompression.JPEG) && (_standardImageBytes != null))
            {
                retVal += _standardImageLength;
            }
            else if ((_compression != TiffCompression.JPEG) && (_originalImageBytes != null))
            {
                retVal += _originalImageBytes.Length;
            }

            foreach (TiffTag atag in _tagArray)
            {
                retVal += 12; //tag id, tag type, tag count, tag value - 12 bytes each
                if (atag.ExtraBuffer != null)
                {
                    retVal += atag.ExtraBuffer.Length;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reverses BitConverter's host-order bytes. On a little-endian host this gives the
        /// big-endian order that JPEG segments use, e.g. 0xffd8 becomes ff d8.
        /// </summary>
        private byte[] SwapShort(ushort value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Array.Reverse(buffer);
            return buffer;
        }

        /// <summary>
        /// For JPEG it wraps the strip in JPEG headers built from the stored tags; for any other
        /// compression it writes a new TIFF that holds every stored tag followed by the strip. If
        /// JPEG is set but no image bytes exist, nothing is built.
        /// </summary>
        internal void CreateProperBuffer()
        {
            if (_compression == TiffCompression.JPEG)
            {
                if (_originalImageBytes != null)
                {
                    // A strip that already begins with the JPEG start-of-image marker is copied
                    // unchanged.
                    if ((_originalImageBytes[0] == 0xff) && (_originalImageBytes[1] == 0xd8))
                    {
                        _standardImageLength = _originalImageBytes.Length;
                        _standardImageBytes = new byte[_originalImageBytes.Length];
                        _originalImageBytes.CopyTo(_standardImageBytes, 0);
                        return;
                    }
                    //make a byte array big enough to hold the appropriate JPEG data 
                    int insertionPoint = 0;
                    // The fixed segments take 162 bytes: 2 for SOI, 6 for DRI, 18 for APP0, 69 for
                    // DQT, 21 for each DHT, 13 for SOF0 and 10 for SOS, plus 2 for EOI, with the
                    // Huffman symbol bytes added on top. Example: table sums of 12 and 162 need
                    // 336 bytes, and the spare space is never less than 512.
                    int tableBytes = HuffmanTableLength(GetTag(TiffTagType.DCTableOffset))
                        + HuffmanTableLength(GetTag(TiffTagType.ACTableOffset));
                    _standardImageBytes = new byte[_originalImageBytes.Length + Math.Max(512, 162 + tableBytes)];
                    // From here on, each segment is written at a fixed offset that follows from
                    // the lengths of the segments before it.
                    Array.Copy(SwapShort(0xffd8), 0, _standardImageBytes, insertionPoint, 2); //0xd8
                    insertionPoint = 2;
                    Array.Copy(SwapShort(0xffdd), 0, _standardImageBytes, insertionPoint, 2); //0xdd
                    // The restart-interval segment is 6 bytes long, so the next segment starts at
                    // 8.
                    Array.Copy(SwapShort(4), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    TiffTag atag;
                    if ((atag = GetTag(TiffTagType.RestartInterval)) != null)
                    {
                        // The restart interval is the tag's value cut to 16 bits.
                        Array.Copy(SwapShort((ushort)atag.tagValue), 0, _standardImageBytes, insertionPoint + 4, 2); //Ri
                    }
                    else
                    {
                        //zero out the restart interval because it is not defined
                        Array.Copy(SwapShort(0), 0, _standardImageBytes, insertionPoint + 4, 2); //Ri
                    }
                    insertionPoint = 8;
                    // APP0 segment with length 16, occupying bytes 8 through 25; the bytes from +4
                    // to +11 are fixed identifier and version values.
                    Array.Copy(SwapShort(0xffe0), 0, _standardImageBytes, insertionPoint, 2); //0xe0
                    Array.Copy(SwapShort(16), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    _standardImageBytes[insertionPoint + 4] = (byte)0x4a;
                    _standardImageBytes[insertionPoint + 5] = (byte)0x46;
                    _standardImageBytes[insertionPoint + 6] = (byte)0x49;
                    _standardImageBytes[insertionPoint + 7] = (byte)0x46;
                    _standardImageBytes[insertionPoint + 8] = (byte)0x00;
                    _standardImageBytes[insertionPoint + 9] = (byte)0x01;
                    _standardImageBytes[insertionPoint + 10] = (byte)0x01;
                    _standardImageBytes[insertionPoint + 11] = (byte)0x01;
                    //_standardImageBytes[insertionPoint + 12] = high byte of resolution
                    //_standardImageBytes[insertionPoint + 13] = low byte of resolution
                    if ((atag = GetTag(TiffTagType.XResolution)) != null)
                    {
                        _standardImageBytes[insertionPoint + 12] = (byte)0x00;
                        // Only the first byte of the resolution tag's extra data is used, as the
                        // low byte, with the high byte set to zero; without the tag both bytes are
                        // zero.
                        _standardImageBytes[insertionPoint + 13] = (byte)atag.ExtraBuffer[0];
                    }
                    else
                    {
                        Array.Clear(_standardImageBytes, insertionPoint + 12, 2);
                    }
                    //_standardImageBytes[insertionPoint + 14] = high byte of resolution
                    //_standardImageBytes[insertionPoint + 15] = low byte of resolution
                    if ((atag = GetTag(TiffTagType.YResolution)) != null)
                    {
                        _standardImageBytes[insertionPoint + 14] = (byte)0x00;
                        _standardImageBytes[insertionPoint + 15] = (byte)atag.ExtraBuffer[0];
                    }
                    else
                    {
                        Array.Clear(_standardImageBytes, insertionPoint + 14, 2);
                    }
                    // The last two APP0 bytes are zero, so no thumbnail data follows.
                    _standardImageBytes[insertionPoint + 16] = (byte)0;
                    _standardImageBytes[insertionPoint + 17] = (byte)0;


                    insertionPoint = 26;
                    Array.Copy(SwapShort(0xffdb), 0, _standardImageBytes, insertionPoint, 2); //0xdb
                    // The quantization segment length 67 covers the 2-byte length, 1 table-info
                    // byte and 64 table entries, so the segment ends at 95.
                    Array.Copy(SwapShort(67), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    _standardImageBytes[insertionPoint + 4] = (byte)0x0;
                    if ((atag = GetTag(TiffTagType.QTableOffset)) != null)
                    {
                        Array.Copy(atag.ExtraBuffer, 0, _standardImageBytes, insertionPoint + 5, 64);
                    }
                    else
                    {
                        // Without a quantization tag, all 64 entries are zero.
                        Array.Clear(_standardImageBytes, insertionPoint + 5, 64);
                    }

                    insertionPoint = 95;
                    Array.Copy(SwapShort(0xffc4), 0, _standardImageBytes, insertionPoint, 2); //0xc4
                    // This byte selects the DC table with id 0; the AC segment below uses 0x10 for
                    // the AC table with id 0.
                    _standardImageBytes[insertionPoint + 4] = (byte)0; //ht/hc info
                    int specSize = 0;
                    if ((atag = GetTag(TiffTagType.DCTableOffset)) == null)
                    {
                        // Without a DC table tag, all 16 counts are zero and the segment length is
                        // 19: 2 for the length, 1 info byte and 16 counts.
                        Array.Clear(_standardImageBytes, insertionPoint + 5, 16);
                        Array.Copy(SwapShort(19), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    }
                    else
                    {
                        int src = 0;
                        int dest = 0;
                        // The first 16 bytes are copied as code counts and summed into specSize,
                        // which gives how many symbol bytes to copy next.
                        for (dest = 0; dest < 16; dest++)
                        {
                            _standardImageBytes[insertionPoint + 5 + dest] = atag.ExtraBuffer[src];
                            specSize += _standardImageBytes[insertionPoint + 5 + dest];
                            src++;
                        }
                        for (dest = 0; dest < specSize; dest++)
                        {
                            _standardImageBytes[insertionPoint + 5 + 16 + dest] = atag.ExtraBuffer[src];
                            src++;
                        }
                        Array.Copy(SwapShort((ushort)(specSize + 19)), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    }

                    // Each Huffman segment takes 21 + specSize bytes, so the next one starts right
                    // after it. Example: 95 + 21 + 12 = 128.
                    insertionPoint = insertionPoint + 21 + specSize;
                    Array.Copy(SwapShort(0xffc4), 0, _standardImageBytes, insertionPoint, 2); //0xc4
                    _standardImageBytes[insertionPoint + 4] = (byte)0x10; //ht/hc info
                    specSize = 0;
                    if ((atag = GetTag(TiffTagType.ACTableOffset)) == null)
                    {
                        Array.Clear(_standardImageBytes, insertionPoint + 5, 16);
                        Array.Copy(SwapShort(19), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    }
                    else
                    {
                        int src = 0;
                        int dest = 0;
                        for (dest = 0; dest < 16; dest++)
                        {
                            _standardImageBytes[insertionPoint + 5 + dest] = atag.ExtraBuffer[src];
                            specSize += _standardImageBytes[insertionPoint + 5 + dest];
                            src++;
                        }
                        for (dest = 0; dest < specSize; dest++)
                        {
                            _standardImageBytes[insertionPoint + 5 + 16 + dest] = atag.ExtraBuffer[src];
                            src++;
                        }
                        Array.Copy(SwapShort((ushort)(specSize + 19)), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    }

                    insertionPoint = insertionPoint + 21 + specSize;

                    //add the segment information
                    Array.Copy(SwapShort(0xffc0), 0, _standardImageBytes, insertionPoint, 2); //0xc0
                    // The frame header describes one 8-bit component, with height and width cut to
                    // 16 bits, sampling factor 1 by 1 and quantization table 0.
                    Array.Copy(SwapShort(0x0B), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    _standardImageBytes[insertionPoint + 4] = (byte)0x08; //precision
                    Array.Copy(SwapShort((ushort)_imageHeight), 0, _standardImageBytes, insertionPoint + 5, 2);
                    Array.Copy(SwapShort((ushort)_imageWidth), 0, _standardImageBytes, insertionPoint + 7, 2);
                    _standardImageBytes[insertionPoint + 9] = (byte)0x01;
                    _standardImageBytes[insertionPoint + 10] = (byte)0x00; //component id
                    _standardImageBytes[insertionPoint + 11] = (byte)0x11; //sampling factors
                    _standardImageBytes[insertionPoint + 12] = (byte)0x00; //quantization table
                    insertionPoint = insertionPoint + 13;
                    // The scan segment takes 10 bytes, so the entropy-coded data begins right
                    // after it.
                    int scanStart = insertionPoint + 10;
                    //add the start of scan info
                    Array.Copy(SwapShort(0xffda), 0, _standardImageBytes, insertionPoint, 2); //0xda
                    Array.Copy(SwapShort(0x08), 0, _standardImageBytes, insertionPoint + 2, 2); //segment length
                    // One component that uses DC and AC tables 0, with spectral selection 0 to 63
                    // and no successive approximation.
                    _standardImageBytes[insertionPoint + 4] = (byte)0x01;
                    _standardImageBytes[insertionPoint + 5] = (byte)0x00;
                    _standardImageBytes[insertionPoint + 6] = (byte)0x00;
                    _standardImageBytes[insertionPoint + 7] = (byte)0x00;
                    _standardImageBytes[insertionPoint + 8] = (byte)0x3F;
                    _standardImageBytes[insertionPoint + 9] = (byte)0x00;

                    //add the image data
                    Array.Copy(_originalImageBytes, 0, _standardImageBytes, scanStart, _originalImageBytes.Length);
                    Array.Copy(SwapShort(0xFFD9), 0, _standardImageBytes, scanStart + _originalImageBytes.Length, 2); //0xd9
                    // Used length, smaller than the allocated array. Example: DC and AC sums of 12
                    // and 162 give scanStart 334, so a 1000-byte strip yields 1336.
                    _standardImageLength = scanStart + _originalImageBytes.Length + 2;
                }
            }
            else
            {
                //JBIG or some other format, rebuild it as a TIFF buffer
                int headerLength = 8 + CalculateBytesNeededForNewTiffImage();
                // The first directory entry starts at 10: 2 bytes byte order, 2 bytes version, 4
                // bytes first-directory offset, 2 bytes tag count.
                int tagOffset = 2 + 2 + 4 + 2;
                // Extra tag data starts after all entries and the 4-byte next-directory field.
                // Example: 3 tags give 10 + 36 + 4 = 50.
                int tagDataPointer = tagOffset + (_tagArray.Count * 12) + 4; //for long indicating no additional information
                _standardImageBytes = new byte[headerLength];
                // Numbers are written with BitConverter in the host's byte order, which matches
                // the little-endian byte-order mark on little-endian hosts.
                Array.Copy(BitConverter.GetBytes((short)0x4949), 0, _standardImageBytes, 0, 2); //byte order at position 0
                Array.Copy(BitConverter.GetBytes((short)42), 0, _standardImageBytes, 2, 2); //version at position 2
                Array.Copy(BitConverter.GetBytes((int)8), 0, _standardImageBytes, 4, 4); //first tag list offset at position 4
                Array.Copy(BitConverter.GetBytes((short)_tagArray.Count), 0, _standardImageBytes, 8, 2); //tag count at position 8
                TiffTag atag;
                foreach (TiffTag t in _tagArray)
                {
                    atag = t;
                    Array.Copy(BitConverter.GetBytes((short)atag.tagType), 0, _standardImageBytes, tagOffset, 2);
                    Array.Copy(BitConverter.GetBytes((short)atag.fieldType), 0, _standardImageBytes, tagOffset + 2, 2);
                    Array.Copy(BitConverter.GetBytes((int)atag.tagCount), 0, _standardImageBytes, tagOffset + 4, 4);
                    // StripOffsets is repointed to the strip's new place at the very end of the
                    // buffer, and the strip is copied there. Example: 3 tags, one with 8 extra
                    // bytes and a 100-byte strip give headerLength 158, so the strip fills bytes
                    // 58 through 157.
                    if (atag.tagType == TiffTagType.StripOffsets)
                    {
                        if (_originalImageBytes != null)
                        {
                            Array.Copy(BitConverter.GetBytes(headerLength - _originalImageBytes.Length), 0,
                                _standardImageBytes, tagOffset + 8, 4);
                            Array.Copy(_originalImageBytes, 0, _standardImageBytes, headerLength - _originalImageBytes.Length,
                                _originalImageBytes.Length);
                        }
                        else
                        {
                            // With no image bytes loaded, the source offset is kept as it is.
                            Array.Copy(BitConverter.GetBytes((int)atag.tagValue), 0, _standardImageBytes, tagOffset + 8, 4);
                        }
                    }
                    else if (atag.ExtraBuffer != null)
                    {
                        // Tags with extra data get a pointer to a copy of that data, and the
                        // copies are packed one after another from tagDataPointer.
                        Array.Copy(BitConverter.GetBytes(tagDataPointer), 0,
                            _standardImageBytes, tagOffset + 8, 4);
                        Array.Copy(atag.ExtraBuffer, 0, _standardImageBytes, tagDataPointer, atag.ExtraBuffer.Length);
                        tagDataPointer += atag.ExtraBuffer.Length;
                    }
                    else
                    {
                        // Tags without extra data keep their value inside the entry itself.
                        Array.Copy(BitConverter.GetBytes((int)atag.tagValue), 0, _standardImageBytes, tagOffset + 8, 4);
                    }
                    tagOffset += 12; //12 total bytes for the tag
                }
                //add to flag that there is no additional information
                Array.Copy(BitConverter.GetBytes((int)0), 0, _standardImageBytes, tagOffset, 4);
                _standardImageLength = headerLength;
            }
        }

    }
}
