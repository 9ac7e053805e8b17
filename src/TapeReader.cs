/*
 * Reads a tape image file as a little-endian binary stream and turns what it finds into typed
 * record objects. ReadRecord is the entry point. It finds the next marker, either by scanning a
 * 1024-byte window in block mode or by peeking at a 4-byte value, then hands the reader,
 * positioned at that marker, to the matching entry type. ReadBlock and ReadStringAt follow 4-byte
 * descriptors whose offsets are relative to a base position the caller supplies, while ReadTag,
 * ReadString and ReadDateTime read in place. Every helper shares one stream position, so the order
 * of calls decides what each one reads.
 */
using System;
using System.Text;
using System.IO;



namespace App
{
    /// <summary>
    /// Inheriting from BinaryReader means the inherited reads such as ReadUInt16, ReadUInt32 and
    /// ReadBytes share one position with the helpers below.
    /// </summary>
    internal class TapeReader : BinaryReader
    {
 
        /// <summary>
        /// FileMode.Open throws if the file does not exist, and the file is opened read-only. The
        /// stream belongs to the reader and is closed with it.
        /// </summary>
        public TapeReader(string fileName) : base(new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {

        }
        /// <summary>
        /// Returns null when no known marker is found, so callers must check. In block mode
        /// only the second to fifth kinds can be produced.
        /// </summary>
        public RecordHeader ReadRecord(bool isBlockMode, bool extractFiles, string outputPath)
        {

            MarkerKind structId = 0;
            //get the stream position 
            //read the first 1024 bytes to determine the block type
            if (isBlockMode)
            {

                // Saved so that an accepted marker can be reached again as beginPosition plus its
                // index in the window.
                long beginPosition = this.BaseStream.Position;
                // Near the end of the stream fewer than 1024 bytes come back, and the window is
                // shorter. When no marker is accepted, the stream stays past the bytes read.
                byte[] holdFirstBytes = this.ReadBytes(1024);
                // ASCII decoding gives one char per byte, so a string index found below is also
                // the byte offset within holdFirstBytes.
                string holdFirstBytesString = System.Text.Encoding.ASCII.GetString(holdFirstBytes);


                long offset = -1;
                // The markers are tested in a fixed order, and the first one found anywhere in the
                // window wins even if a marker tested later occurs earlier. A match is accepted
                // only when the byte four past its start is zero or lies outside the window. For
                // example, with a match at index 100 in 1024 bytes, byte 104 must be 0, and the
                // stream then returns to beginPosition + 100. Otherwise structId is left unset.
                if (holdFirstBytesString.Contains(StringPool.ReadString(4896)))
                {
                    //if the blockType bytes are not the last 4 bytes, then reset the stream and create a block
                    offset = holdFirstBytesString.IndexOf(StringPool.ReadString(4896));
                    if (offset + 4 < holdFirstBytes.Length && holdFirstBytes[offset + 4] != 0)
                    {

                    }
                    else
                    {
                        this.BaseStream.Position = beginPosition + offset;
                        structId = MarkerKind.MarkerSecond;
                    }
                }
                else if (holdFirstBytesString.Contains(StringPool.ReadString(108)))
                {
                    //if the blockType bytes are not the last 4 bytes, then reset the stream and create a block
                    offset = holdFirstBytesString.IndexOf(StringPool.ReadString(108));
                    if (offset + 4 < holdFirstBytes.Length && holdFirstBytes[offset + 4] != 0)
                    {

                    }
                    else
                    {
                        this.BaseStream.Position = beginPosition + offset;
                        structId = MarkerKind.MarkerThird;
                    }
                }
                else if (holdFirstBytesString.Contains(StringPool.ReadString(117)))
                {
                    //if the blockType bytes are not the last 4 bytes, then reset the stream and create a block
                    offset = holdFirstBytesString.IndexOf(StringPool.ReadString(117));
                    if (offset + 4 < holdFirstBytes.Length && holdFirstBytes[offset + 4] != 0)
                    {

                    }
                    else
                    {
                        this.BaseStream.Position = beginPosition + offset;
                        structId = MarkerKind.MarkerFourth;
                    }


                }
                else if (holdFirstBytesString.Contains(StringPool.ReadString(126)))
                {
                    //if the blockType bytes are not the last 4 bytes, then reset the stream and create a block
                    offset = holdFirstBytesString.IndexOf(StringPool.ReadString(126));
                    if (offset + 4 < holdFirstBytes.Length && holdFirstBytes[offset + 4] != 0)
                    {

                    }
                    else
                    {
                        this.BaseStream.Position = beginPosition + offset;
                        structId = MarkerKind.MarkerFifth;
                    }
                }
            }
            else
            {
                // Outside block mode the next 4 bytes are taken as the kind without moving the
                // stream.
                structId = PeekBlockKind();
            }

            // Each case passes this reader, still positioned at the marker, along with the
            // caller's flags to the entry type for that kind.
            switch (structId)
            {
                case MarkerKind.MarkerFirst:
                    {

                        return new FileEntry(this, isBlockMode, extractFiles, outputPath);

                    }
                case MarkerKind.MarkerSecond:
                    {

                        return new ExtendedEntry(this, isBlockMode, extractFiles, outputPath);
                    }
                case MarkerKind.MarkerThird:
                    {

                        return new NamedEntry(this, isBlockMode, extractFiles, outputPath);

                    }
                case MarkerKind.MarkerFourth:
                    {

                        return new TimestampedEntry(this, isBlockMode, extractFiles, outputPath);

                    }
                case MarkerKind.MarkerFifth:
                    {

                        return new VersionedEntry(this, isBlockMode, extractFiles, outputPath);


                    }
                case MarkerKind.MarkerSixth:
                    {

                        return new SizedEntry(this, isBlockMode, extractFiles, outputPath);

                    }
                case MarkerKind.MarkerSeventh:
                    {

                        return new MarkerRecord(this, isBlockMode, extractFiles, outputPath);
                    }
                case MarkerKind.MarkerEighth:
                    {
                        return new TimedEntry(this, isBlockMode, extractFiles, outputPath);

                    }
                case MarkerKind.MarkerNinth:
                    {

                        return new ValueRecord(this, isBlockMode, extractFiles, outputPath);
                    }
                case MarkerKind.MarkerTenth:
                    {
                        return new IndexTable(this, isBlockMode, extractFiles, outputPath);


                    }
                default:
                    {

                        return null;

                    }

            }


        }
        public ArchiveEntry.EntryInfo CreateBlockCursor()
        {
            // Passes this reader itself, not a copy, so any reads made through the cursor move
            // this reader's position.
            return new ArchiveEntry.EntryInfo(this);
        }
        public MarkerKind PeekBlockKind()
        {
            // At least five bytes must remain, so exactly four remaining still reports 0. For
            // example, Length 100 and Position 96 give 100 >= 100, and nothing is read.
            if (this.BaseStream.Position + 4 >= this.BaseStream.Length)
            {
                return 0;
            }
            //we want to read the first 4 bytes and find out what this is about to be.
            MarkerKind result = (MarkerKind)this.ReadUInt32();
            // Seeking back after the UInt32 read leaves the position unchanged, so the marker is
            // still ahead of the stream.
            this.BaseStream.Seek(-4, SeekOrigin.Current);
            return result;

        }
        public string ReadTag()
        {
            // This is the same guard as in PeekBlockKind, but a tag that does get read is consumed
            // and the stream moves on four bytes.
            if (this.BaseStream.Position + 4 >= this.BaseStream.Length)
            {
                return "";
            }
            
            return this.ReadString(4, ResultCode.Ascii);

        }

        /// <summary>
        /// Reads a 4-byte descriptor at the current position, ending in a ushort offset, then jumps
        /// to beginPositionInBytes plus that offset, where the record chosen by typeHint, width and
        /// context is constructed. For example, base 0x200 with offset 0x30 puts the record at
        /// 0x230. A matched record leaves the stream wherever its constructor stops.
        /// </summary>
        public RecordBase ReadBlock(long beginPositionInBytes, StatusCode typeHint, byte width, MarkerKind context)
        {
            long currentPosition = this.BaseStream.Position;

            ushort offsetType = this.ReadUInt16();

            ushort offset = this.ReadUInt16();
            this.BaseStream.Seek(beginPositionInBytes + offset, SeekOrigin.Begin);


            // Each pair of typeHint and width selects a group of records, and context picks one of
            // them. A pair used with a context that has no entry falls through to the fallback.
            if (typeHint == StatusCode.StatusOne && width == 0)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new HeaderRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new ExtendedHeaderRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusThirteen && width == 1)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new BlobRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new SignedBlobRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusThirteen && width == 2)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new LongBlobRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new AltLongBlobRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusFourteen && width == 0)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new SingleValueRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new FlagsRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusFourteen && width == 1)
            {
                if (context == MarkerKind.MarkerThird)
                {
                    return new PairRecord(this);
                }
                if (context == MarkerKind.MarkerFourth)
                {
                    return new VersionRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new ExtendedVersionRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusTwentyFive && width == 0)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new CounterRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new IdRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusTwentySix && width == 0)
            {
                if (context == MarkerKind.MarkerFourth)
                {
                    return new ShortVersionRecord(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new NamedRecord(this);
                }
            }
            if (typeHint == StatusCode.StatusTwentySeven && width == 0)
            {
                if (context == MarkerKind.MarkerThird)
                {
                    return new ArchiveHeader(this);
                }
                if (context == MarkerKind.MarkerFourth)
                {
                    return new SecurityHeader(this);
                }
                if (context == MarkerKind.MarkerFifth)
                {
                    return new ExtendedSecurityHeader(this);
                }
            }
            // No combination matched, so the stream returns to just after the 4-byte descriptor
            // and an empty RecordBase comes back. The next read then starts at the following
            // descriptor.
            this.BaseStream.Seek(currentPosition + 4, SeekOrigin.Begin);
            return new RecordBase();


        }
        /// <summary>
        /// Reads a descriptor made of a ushort byte length and a ushort offset from
        /// beginPositionInBytes, decodes that many bytes at the target, and always returns to just
        /// after the descriptor. The length counts bytes, so for Unicode, which is UTF-16
        /// little-endian, a length of 10 gives 5 characters.
        /// </summary>
        public string ReadStringAt(long beginPositionInBytes, ResultCode stringType)
        {
            long currentPosition = this.BaseStream.Position;

            ushort length = this.ReadUInt16();
            long stringPosition = beginPositionInBytes + this.ReadUInt16();
            this.BaseStream.Seek(stringPosition, SeekOrigin.Begin);

            string returnString;
            if (stringType == ResultCode.Ascii)
            {
                byte[] holdBytes = this.ReadBytes(length);

                ASCIIEncoding ae = new ASCIIEncoding();
                returnString = ae.GetString(holdBytes);
            }
            else if (stringType == ResultCode.Unicode)
            {
                byte[] holdBytes = this.ReadBytes(length);

                UnicodeEncoding ae = new UnicodeEncoding();
                returnString = ae.GetString(holdBytes);
            }
            else
            {
                // Any other string type reads nothing at the target, but the seek below still
                // skips the descriptor.
                returnString = "";
            }
            this.BaseStream.Seek(currentPosition + 4, SeekOrigin.Begin);
            return returnString;
        }
        /// <summary>
        /// Reads in place and advances by length bytes. For a type other than Ascii or Unicode,
        /// nothing is consumed and the result is empty. At the end of the stream ReadBytes returns
        /// fewer bytes, which gives a shorter string.
        /// </summary>
        public string ReadString(int length, ResultCode stringType)
        {
            string returnString = "";
            if (stringType == ResultCode.Ascii)
            {
                byte[] holdBytes = this.ReadBytes(length);

                ASCIIEncoding ae = new ASCIIEncoding();
                returnString = ae.GetString(holdBytes);



            }
            else if (stringType == ResultCode.Unicode)
            {
                byte[] holdBytes = this.ReadBytes(length);

                UnicodeEncoding ae = new UnicodeEncoding();
                returnString = ae.GetString(holdBytes);

            }
            return returnString;
        }
        /// <summary>
        /// Decodes a 40-bit packed timestamp from five bytes, most significant bits first: 14 bits
        /// of year, 4 of month, 5 of day, 5 of hour, 6 of minute and 6 of second.
        /// </summary>
        public DateTime ReadDateTime()
        {
            byte firstByte = this.ReadByte();
            byte secondByte = this.ReadByte();
            byte thirdByte = this.ReadByte();
            byte fourthByte = this.ReadByte();
            byte fifthByte = this.ReadByte();
            // Five zero bytes mean no timestamp and give default(DateTime). Any other out-of-range
            // field, such as a zero month, makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            if (firstByte == 0 && secondByte == 0)
            {
                if (thirdByte == 0 && fourthByte == 0 && fifthByte == 0)
                {
                    return new DateTime();
                }
            }
            int years = (firstByte << 6) + (secondByte >> 2);
            int months = ((secondByte & 3) << 2) + (thirdByte >> 6);
            // Mask 62 keeps bits 5 to 1 of the third byte, and its bit 0 becomes the top bit of
            // the hour.
            int days = (thirdByte & 62) >> 1;
            int hours = ((thirdByte & 1) << 4) + (fourthByte >> 4);
            // For example, with the third byte's low bit 0, a fourth byte of 0xD7 and a fifth byte
            // of 0xAD give hours 13, minutes (7 << 2) + 2 = 30 and seconds 0xAD & 63 = 45.
            int minutes = ((fourthByte & 15) << 2) + (fifthByte >> 6);
            int seconds = (fifthByte & 63);


            return new DateTime(years, months, days, hours, minutes, seconds);
        }

        /// <summary>
        /// When the object is collected without having been closed, the finalizer closes the reader
        /// and its file stream.
        /// </summary>
        ~TapeReader()
        {
            this.Close();
        }

    }









}
