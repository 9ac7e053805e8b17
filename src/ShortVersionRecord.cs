namespace App
{
    class ShortVersionRecord : RecordBase
    {
        byte major;
        byte minor;
        public ShortVersionRecord(TapeReader reader)
        {
            major = reader.ReadByte();
            minor = reader.ReadByte();
        }
    }
}
