namespace App
{
    using System;

    internal class TimestampedEntry : RecordHeader
    {
        public ExtendedFlags Kind4;
        public DateTime CreatedAt;
        public DateTime AccessedAt;
        public DateTime WrittenAt;
        public DateTime ArchivedAt;
        public uint Id;
        public string Path;

        public TimestampedEntry(TapeReader reader, bool recurse, bool verify, string path)
        {
            try
            {
                base.ReadHeader(reader);
                this.Kind4 = (ExtendedFlags) reader.ReadUInt32();
                this.CreatedAt = reader.ReadDateTime();
                this.AccessedAt = reader.ReadDateTime();
                this.WrittenAt = reader.ReadDateTime();
                this.ArchivedAt = reader.ReadDateTime();
                this.Id = reader.ReadUInt32();
                this.Path = reader.ReadStringAt(Offset, Encoding).Replace('\0', '\\');
                base.ReadEntries(reader, recurse, verify, path);
            }
            catch
            {
            }
        }
    }
}
