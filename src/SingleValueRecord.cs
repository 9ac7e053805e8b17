namespace App
{
    class SingleValueRecord : RecordBase
    {
        uint value;
        public SingleValueRecord(TapeReader reader)
        {
            value = reader.ReadUInt32();
        }
    }
}
