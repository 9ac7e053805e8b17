namespace App
{
    class HeaderRecord : RecordBase
    {
        uint signature;
        ushort version;
        public HeaderRecord(TapeReader reader)
        {
            signature = reader.ReadUInt32();
            version = reader.ReadUInt16();
        }
    }
}
