using System;
namespace App
{
    /// <summary>
    /// Fixed-layout archive header. Fields are read in their on-disk order, so reordering any read
    /// shifts every field after it.
    /// </summary>
    class ArchiveHeader : RecordBase
    {
        uint magic;
        ushort majorVersion;
        ushort minorVersion;
        ushort headerFlags;
        ushort reserved1;
        ushort reserved2;
        DateTime creationTime;
        DateTime modificationTime;
        byte[] reservedBytes;
        public ArchiveHeader(TapeReader reader)
        {
            magic = reader.ReadUInt32();
            majorVersion = reader.ReadUInt16();
            minorVersion = reader.ReadUInt16();
            headerFlags = reader.ReadUInt16();
            reserved1 = reader.ReadUInt16();
            reserved2 = reader.ReadUInt16();
            creationTime = reader.ReadDateTime();
            modificationTime = reader.ReadDateTime();
            // The header ends with 32 reserved bytes.
            reservedBytes = reader.ReadBytes(32);
        }
    }
}
