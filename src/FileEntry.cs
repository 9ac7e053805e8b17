/*
 * Parses a file record: the shared header, then a 32-bit value, access flags, three version
 * numbers and a kind, four strings, column and row counts, a creation time and a status byte. The
 * base class then reads the entries that follow. There is no catch here, so a failed read throws
 * to the caller even in block mode.
 */
namespace App
{
    using System;

    internal class FileEntry : RecordHeader
    {
        public uint Offset4;
        public AccessMode Flags;
        public ushort Major;
        public ushort Minor;
        public ushort Revision;
        public LevelKind Kind6;
        public string Path;
        public string Title;
        public string Author;
        public string Comment;
        public ushort ColumnCount;
        public ushort RowCount;
        public DateTime CreatedAt;
        public byte Status;

        public FileEntry(TapeReader reader, bool isBlockMode, bool extractFiles, string outputPath)
        {
            base.ReadHeader(reader);
            this.Offset4 = reader.ReadUInt32();
            this.Flags = (AccessMode) reader.ReadUInt32();
            this.Major = reader.ReadUInt16();
            this.Minor = reader.ReadUInt16();
            this.Revision = reader.ReadUInt16();
            // Kind6 comes from a 16-bit read, not a 32-bit one like Flags.
            this.Kind6 = (LevelKind) reader.ReadUInt16();
            this.Path = reader.ReadStringAt(Offset, Encoding);
            this.Title = reader.ReadStringAt(Offset, Encoding);
            this.Author = reader.ReadStringAt(Offset, Encoding);
            this.Comment = reader.ReadStringAt(Offset, Encoding);
            this.ColumnCount = reader.ReadUInt16();
            this.RowCount = reader.ReadUInt16();
            this.CreatedAt = reader.ReadDateTime();
            this.Status = reader.ReadByte();
            base.ReadEntries(reader, isBlockMode, extractFiles, outputPath);
        }
    }
}
