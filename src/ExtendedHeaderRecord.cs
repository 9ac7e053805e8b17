namespace App
{
    class ExtendedHeaderRecord : RecordBase
    {
        uint signature;
        ushort version;
        uint extension;
        public ExtendedHeaderRecord(TapeReader reader)
        {
            signature = reader.ReadUInt32();
            version = reader.ReadUInt16();
            extension = reader.ReadUInt32();
        }
    }
}
