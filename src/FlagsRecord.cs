namespace App
{
    class FlagsRecord : RecordBase
    {
        uint flags;
        public FlagsRecord(TapeReader reader)
        {
            flags = reader.ReadUInt32();
        }
    }
}
