namespace App
{
    internal class ValueRecord : RecordHeader
    {
        public ulong Value;

        public ValueRecord(TapeReader reader, bool recurse, bool verify, string path)
        {
            base.ReadHeader(reader);
            this.Value = reader.ReadUInt64();
            base.ReadEntries(reader, recurse, verify, path);
        }
    }
}
