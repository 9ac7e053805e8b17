namespace App
{
    class VersionRecord : RecordBase
    {
        ushort major;
        ushort minor;
        public VersionRecord(TapeReader reader)
        {
            major = reader.ReadUInt16();
            minor = reader.ReadUInt16();
        }
    }
}
