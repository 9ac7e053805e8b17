namespace App
{
    internal class MarkerRecord : RecordHeader
    {
        public MarkerRecord(TapeReader reader, bool recurse, bool verify, string path)
        {
            base.ReadHeader(reader);
            base.ReadEntries(reader, recurse, verify, path);
        }
    }
}
