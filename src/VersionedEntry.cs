namespace App
{
    using System;

    internal class VersionedEntry : RecordHeader
    {
        public OptionFlags Flags;
        public DateTime CreatedAt;
        public DateTime AccessedAt;
        public DateTime WrittenAt;
        public DateTime ArchivedAt;
        public uint Id;
        public uint Revision;
        public string Path;

        /// <summary>
        /// The layout matches TimestampedEntry except for the extra Revision. If a read fails in
        /// block mode, later fields keep their defaults.
        /// </summary>
        public VersionedEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            try
            {
                base.ReadHeader(reader);
                this.Flags = (OptionFlags) reader.ReadUInt32();
                this.CreatedAt = reader.ReadDateTime();
                this.AccessedAt = reader.ReadDateTime();
                this.WrittenAt = reader.ReadDateTime();
                this.ArchivedAt = reader.ReadDateTime();
                this.Id = reader.ReadUInt32();
                this.Revision = reader.ReadUInt32();
                // Unlike TimestampedEntry, the path is kept as read, and NUL characters are not
                // replaced.
                this.Path = reader.ReadStringAt(Offset, Encoding);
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
