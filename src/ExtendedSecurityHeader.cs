namespace App
{
    class ExtendedSecurityHeader : RecordBase
    {
        byte[] firstId;
        byte[] secondId;
        uint offset;
        uint length;
        uint count;
        ushort type;
        byte flag;
        byte reserved;
        /// <summary>
        /// Reads 48 bytes in a fixed order: 16 + 16 + 4 + 4 + 4 + 2 + 1 + 1.
        /// </summary>
        public ExtendedSecurityHeader(TapeReader reader)
        {
            firstId = reader.ReadBytes(16);
            secondId = reader.ReadBytes(16);
            offset = reader.ReadUInt32();
            length = reader.ReadUInt32();
            count = reader.ReadUInt32();
            type = reader.ReadUInt16();
            flag = reader.ReadByte();
            reserved = reader.ReadByte();
        }
    }
}
