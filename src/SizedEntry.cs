namespace App
{
    internal class SizedEntry : RecordHeader
    {
        public ExtraFlags Kind3;
        public ulong Offset3;
        public ulong Size;
        public ushort Count;

        public SizedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            this.Kind3 = (ExtraFlags) reader.ReadUInt32();
            this.Offset3 = reader.ReadUInt64();
            this.Size = reader.ReadUInt64();
            this.Count = reader.ReadUInt16();
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
