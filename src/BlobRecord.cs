namespace App
{
    class BlobRecord : RecordBase
    {
        ushort length;
        byte[] data;
        public BlobRecord(TapeReader reader)
        {
            length = reader.ReadUInt16();
            data = reader.ReadBytes(length);
        }
    }
}
