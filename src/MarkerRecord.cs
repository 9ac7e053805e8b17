/*
 * Has no fields of its own: it reads the shared header, then the base class reads the entries.
 */
namespace App
{
    internal class MarkerRecord : RecordHeader
    {
        public MarkerRecord(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
