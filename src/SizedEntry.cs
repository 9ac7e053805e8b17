/*
 * Reads the shared header, then flags, two 64-bit values and a 16-bit count, before the base class
 * reads the entries. A failed read always throws to the caller.
 */
namespace App
{
    internal class SizedEntry : RecordHeader
    {
        public ExtraFlags Flags;
        public ulong Offset3;
        public ulong Size;
        public ushort Count;

        public SizedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            this.Flags = (ExtraFlags) reader.ReadUInt32();
            this.Offset3 = reader.ReadUInt64();
            this.Size = reader.ReadUInt64();
            this.Count = reader.ReadUInt16();
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
