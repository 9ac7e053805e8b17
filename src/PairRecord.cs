namespace App
{
    class PairRecord : RecordBase
    {
        uint first;
        uint second;
        public PairRecord(TapeReader reader)
        {
            first = reader.ReadUInt32();
            second = reader.ReadUInt32();
        }
    }
}
