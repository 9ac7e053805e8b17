namespace App
{
    using System;

    internal class NamedEntry : RecordHeader
    {
        public MaskBits Flags;
        public string Name;
        public string Owner;
        public string Location;
        public DateTime ModifiedAt;

        /// <summary>
        /// If a read fails in block mode, the fields not yet read keep their defaults: null strings
        /// and DateTime.MinValue.
        /// </summary>
        public NamedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            try
            {
                // This must run first because the string reads use its Offset and Encoding.
                base.ReadHeader(reader);
                this.Flags = (MaskBits) reader.ReadUInt32();
                this.Name = reader.ReadStringAt(Offset, Encoding);
                this.Owner = reader.ReadStringAt(Offset, Encoding);
                this.Location = reader.ReadStringAt(Offset, Encoding);
                this.ModifiedAt = reader.ReadDateTime();
                base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
            }
            catch
            {
                // A block scan keeps what was read and goes on at the next block. A record scan
                // would go on from inside this record, so the error goes to the caller.
                if (!isBlockMode)
                    throw;
            }
        }
    }
}
