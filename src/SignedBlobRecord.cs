namespace App
{
    class SignedBlobRecord : RecordBase
    {
        ushort length;
        byte[] data;
        uint signature;
        public SignedBlobRecord(TapeReader reader)
        {
            length = reader.ReadUInt16();
            data = reader.ReadBytes(length);
            signature = reader.ReadUInt32();
        }
    }
}
