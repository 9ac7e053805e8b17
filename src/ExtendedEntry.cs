/*
 * Parses one record by reading the shared header, then a fixed run of flags, four 16-bit numbers,
 * four strings, a size, a timestamp and five one-byte values. It then hands the reader to the base
 * class for the entries that follow. The reads must stay in this order, since the fields are
 * pulled one after another from the same reader.
 */
namespace App
{
    using System;

    internal class ExtendedEntry : RecordHeader
    {
        public PermissionFlags Flags;
        public ushort Major;
        public ushort Minor;
        public ushort Width2;
        public ushort Height;
        public string Title;
        public string Author;
        public string Description;
        public string License;
        public ulong Size;
        public DateTime ModifiedAt;
        public byte Level;
        public byte Quality;
        public sbyte Offset2;
        public byte Channel;
        public byte Priority;

        /// <summary>
        /// In block mode, a failure partway through still builds the object, and every field after
        /// the failing read keeps its default: null for strings, zero for numbers.
        /// </summary>
        public ExtendedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            try
            {
                base.ReadHeader(reader);
                // The raw 32-bit value is cast straight to PermissionFlags, so bits with no named
                // member are kept as they are.
                this.Flags = (PermissionFlags) reader.ReadUInt32();
                this.Major = reader.ReadUInt16();
                this.Minor = reader.ReadUInt16();
                this.Width2 = reader.ReadUInt16();
                this.Height = reader.ReadUInt16();
                // All four strings are fetched with the same Offset and Encoding values.
                this.Title = reader.ReadStringAt(Offset, Encoding);
                this.Author = reader.ReadStringAt(Offset, Encoding);
                this.Description = reader.ReadStringAt(Offset, Encoding);
                this.License = reader.ReadStringAt(Offset, Encoding);
                this.Size = reader.ReadUInt64();
                this.ModifiedAt = reader.ReadDateTime();
                this.Level = reader.ReadByte();
                this.Quality = reader.ReadByte();
                // Offset2 is the only signed byte of the five, so it ranges from -128 to 127.
                this.Offset2 = reader.ReadSByte();
                this.Channel = reader.ReadByte();
                this.Priority = reader.ReadByte();
                // It sits inside the try, so a failure while reading entries follows the same
                // block-mode rule as the fields.
                base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
            }
            catch
            {
                // A block scan keeps what was read and goes on at the next block. A record scan
                // would go on from inside this record, so the error goes to the caller.
                if (!isBlockMode)
                    throw;
            }
        }
    }
}
