namespace App
{
    class ExtendedVersionRecord : RecordBase
    {
        ushort major;
        ushort minor;
        ushort build;
        ushort revision;
        public ExtendedVersionRecord(TapeReader reader)
        {
            major = reader.ReadUInt16();
            minor = reader.ReadUInt16();
            build = reader.ReadUInt16();
            revision = reader.ReadUInt16();
        }
    }
}
