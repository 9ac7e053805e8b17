namespace App
{
    class IdRecord : RecordBase
    {
        uint id;
        public IdRecord(TapeReader reader)
        {
            id = reader.ReadUInt32();
        }
    }
}
