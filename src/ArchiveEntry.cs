using System;
using System.Linq;
using System.Text;
using System.IO;

namespace App
{
    class ArchiveEntry
    {
        public class EntryInfo
        {
            public string Name;
            public FeatureFlags Format;
            public OptionBits Flags;
            public ulong Size;
            public ushort Date;
            public ushort Time;
            public ushort Attributes;
            public EntryInfo(TapeReader reader)
            {
                // With 22 bytes or fewer left, this is treated as end of data: Name is empty and
                // the other fields keep their defaults.
                if ((reader.BaseStream.Position + 22) < reader.BaseStream.Length)
                {
                    Name = reader.ReadString(4, ResultCode.Ascii);
                    Format = (FeatureFlags)reader.ReadUInt16();
                    Flags = (OptionBits)reader.ReadUInt16();
                    Size = reader.ReadUInt64();
                    Date = reader.ReadUInt16();
                    Time = reader.ReadUInt16();
                    Attributes = reader.ReadUInt16();
                }
                else
                {
                    Name = "";
                    return;
                }
            }
        }
        public EntryInfo Info;
        public byte[] Data;
        /// <summary>
        /// Reads the info block, then skips, extracts or loads the data, then moves past alignment
        /// padding. Exceptions are swallowed, so a damaged entry can leave Data null.
        /// </summary>
        public ArchiveEntry(TapeReader reader, bool checkNextTag, bool extractFiles, bool skipData, string outputPath)
        {
            Info = new EntryInfo(reader);
            try
            {
                if (skipData)
                {
                    if (extractFiles)
                    {
                        if (Info.Name == StringPool.ReadString(72))
                        {
                            ExtractData(reader, outputPath, reader.BaseStream.Position, reader.BaseStream.Position + (long)Info.Size);
                        }
                        else
                        {
                            reader.BaseStream.Position += (long)Info.Size;
                        }
                    }
                    else
                    {
                        reader.BaseStream.Position += (long)Info.Size;
                    }
                }
                else
                {
                    // Data is capped at both the bytes left and int.MaxValue, because ReadBytes
                    // takes an int. A truncated archive gives an array shorter than Info.Size.
                    long remaining = Math.Max(0L, reader.BaseStream.Length - reader.BaseStream.Position);
                    ulong available = Math.Min((ulong)remaining, (ulong)int.MaxValue);
                    Data = reader.ReadBytes((int)Math.Min(Info.Size, available));
                }
                long padding = 0;
                if (checkNextTag)
                {
                    // Bytes needed to reach the next 4-byte boundary. Position 10 gives (4 - 2) %
                    // 4 = 2, and position 12 gives 0.
                    padding = (4 - (reader.BaseStream.Position % 4)) % 4;
                    reader.BaseStream.Seek(padding, SeekOrigin.Current);
                    // Peeks at the word after the padding to see whether a known tag or all zeros
                    // starts there.
                    byte[] tagBytes = reader.ReadBytes(4);
                    string tag = Encoding.ASCII.GetString(tagBytes);
                    if (
                        (tag.Contains(StringPool.ReadString(81)))
                        || (tag.Contains(StringPool.ReadString(90)))
                        || (tag.Contains(StringPool.ReadString(99)))
                        || (tag.Contains(StringPool.ReadString(72)))
                        || (tag.Contains(StringPool.ReadString(108)))
                        || (tag.Contains(StringPool.ReadString(117)))
                        || (tag.Contains(StringPool.ReadString(126)))
                        || (tag.Contains(StringPool.ReadString(135)))
                        || (tag.Contains(StringPool.ReadString(144))) ||
                            tag.Contains(StringPool.ReadString(153))
                        || (tag.Contains(StringPool.ReadString(162)))
                        || (tagBytes[0] == 0 && tagBytes[1] == 0 && tagBytes[2] == 0 && tagBytes[3] == 0)
                        )
                    {
                        // A tag was found, so step back so the next read starts on it.
                        reader.BaseStream.Position -= 4;
                    }
                    else
                    {
                        // No tag: step back and advance by the padding once more.
                        reader.BaseStream.Position -= 4;
                        reader.BaseStream.Seek(padding, SeekOrigin.Current);
                    }
                }
                else
                {
                    padding = (4 - (reader.BaseStream.Position % 4)) % 4;
                    reader.BaseStream.Seek(padding, SeekOrigin.Current);
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes Size bytes from the reader's current position to outputPath in chunks of up to 1
        /// MiB. position only counts bytes and is never used to seek. An empty read stops the copy.
        /// </summary>
        public void ExtractData(TapeReader reader, string outputPath, long position, long endPosition)
        {
            try
            {
                using (FileStream rf = new FileStream(outputPath, FileMode.Create))
                {
                    int size = 1 * 1024 * 1024;
                    int length = 0;
                    do
                    {
                        if (position + size < endPosition)
                        {
                            length = size;
                        }
                        else
                        {
                            // The last chunk is smaller than size, so the cast to int holds.
                            length = (int)(endPosition - position);
                        }
                        byte[] readdata = reader.ReadBytes(length);
                        if (readdata.Length == 0)
                        {
                            break;
                        }
                        rf.Write(readdata, 0,
                            readdata.Length); position += length;
                    } while (position < endPosition);
                }
            }
            catch { }
        }
    }
}
