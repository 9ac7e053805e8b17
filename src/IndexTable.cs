/*
 * Reads a header and then a table of 32-bit offsets.
 */
namespace App
{
    internal class IndexTable : RecordHeader
    {
        public uint Count;
        public uint Length;
        public uint[] Offsets;

        public IndexTable(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            this.Count = reader.ReadUInt32();
            this.Length = reader.ReadUInt32();
            this.Offsets = new uint[this.Length];
            // All Count values are read, but only the first Length are stored: Count 5 with Length
            // 3 drops two, and Count 2 with Length 4 leaves slots 2 and 3 zero.
            for (uint i = 0; i < this.Count; i++)
            {
                uint value = reader.ReadUInt32();
                if (i < this.Length)
                {
                    this.Offsets[i] = value;
                }
            }
        }
    }
}
