/*
 * Reads the shared header, then flags, a 32-bit value, two 64-bit values, two 16-bit version parts
 * and a timestamp, in that fixed order, before the base class reads the entries.
 */
namespace App
{
    using System;

    internal class TimedEntry : RecordHeader
    {
        public PermissionFlags Flags;
        public uint Checksum2;
        public ulong Length;
        public ulong Capacity;
        public ushort Major;
        public ushort Minor;
        public DateTime ModifiedAt;

        public TimedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            // There is no catch here, so a read failure throws whatever isBlockMode is.
            this.Flags = (PermissionFlags) reader.ReadUInt32();
            this.Checksum2 = reader.ReadUInt32();
            this.Length = reader.ReadUInt64();
            this.Capacity = reader.ReadUInt64();
            this.Major = reader.ReadUInt16();
            this.Minor = reader.ReadUInt16();
            this.ModifiedAt = reader.ReadDateTime();
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
