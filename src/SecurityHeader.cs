namespace App
{
    class SecurityHeader : RecordBase
    {
        byte[] firstId;
        byte[] secondId;
        uint length;
        ushort type;
        byte flag;
        byte reserved;
        /// <summary>
        /// Reads 40 bytes in a fixed order: 16 + 16 + 4 + 2 + 1 + 1.
        /// </summary>
        public SecurityHeader(TapeReader reader)
        {
            firstId = reader.ReadBytes(16);
            secondId = reader.ReadBytes(16);
            length = reader.ReadUInt32();
            type = reader.ReadUInt16();
            flag = reader.ReadByte();
            reserved = reader.ReadByte();
        }
    }
}
