using System;
namespace App
{
    class LongBlobRecord : RecordBase
    {
        uint length;
        byte[] data;
        public LongBlobRecord(TapeReader reader)
        {
            length = reader.ReadUInt32();
            // Capped at the bytes left, as ArchiveEntry caps its data.
            data = reader.ReadBytes((int)Math.Min(length, reader.BaseStream.Length - reader.BaseStream.Position));
        }
    }
}
