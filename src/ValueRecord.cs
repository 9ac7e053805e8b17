/*
 * Reads the shared header and a single 64-bit value, then lets the base class read the entries.
 */
namespace App
{
    internal class ValueRecord : RecordHeader
    {
        public ulong Value;

        public ValueRecord(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            this.Value = reader.ReadUInt64();
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
