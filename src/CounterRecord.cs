namespace App
{
    class CounterRecord : RecordBase
    {
        ulong counter;
        public CounterRecord(TapeReader reader)
        {
            counter = reader.ReadUInt64();
        }
    }
}
