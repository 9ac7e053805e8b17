using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace App
{
    class RecordHeader
    {
        public long Offset;
        public MarkerKind Kind;
        public AccessFlags Attributes;
        public ushort DataOffset;
        public StatusCode TypeCode;
        public byte Width;
        public ulong MinValue;
        public ulong MaxValue;
        public ushort Rows;
        public ushort Columns;
        public ushort Left;
        public ushort Top;
        public uint Timestamp;
        public uint Checksum;
        public RecordBase Payload;
        public ResultCode Encoding;
        public byte Category;
        public ushort Extra;
        public List<ArchiveEntry> Children;

        public RecordHeader() { }

        public RecordHeader(TapeReader reader) { this.ReadHeader(reader); }

        /// <summary>
        /// The field order is the on-disk layout: 44 bytes of fixed fields, a four-byte descriptor
        /// of the payload, which lies elsewhere in the record and whose class depends on TypeCode
        /// and Width, then 4 more bytes.
        /// </summary>
        protected void ReadHeader(TapeReader reader)
        {
            // Captured before any read, so it holds the record start that DataOffset is relative
            // to.
            this.Offset = reader.BaseStream.Position;
            // Every record read here gets a non-null Children list, even if ReadEntries is never
            // called.
            this.Children = new List<ArchiveEntry>();
            this.Kind = (MarkerKind)reader.ReadUInt32();
            this.Attributes = (AccessFlags)reader.ReadUInt32();
            this.DataOffset = reader.ReadUInt16();
            this.TypeCode = (StatusCode)reader.ReadByte();
            this.Width = reader.ReadByte();
            this.MinValue = reader.ReadUInt64();
            this.MaxValue = reader.ReadUInt64();
            this.Rows = reader.ReadUInt16();
            this.Columns = reader.ReadUInt16();
            this.Left = reader.ReadUInt16();
            this.Top = reader.ReadUInt16();
            this.Timestamp = reader.ReadUInt32();
            this.Checksum = reader.ReadUInt32();
            this.Payload = reader.ReadBlock(this.Offset,
                this.TypeCode, this.Width, this.Kind);
            // Reading goes on just past the descriptor, wherever the payload left the reader.
            reader.BaseStream.Position = this.Offset + 48;
            this.Encoding = (ResultCode)reader.ReadByte();
            this.Category = reader.ReadByte();
            this.Extra = reader.ReadUInt16();
        }

        protected void ReadEntries(TapeReader reader, bool isBlockMode,
    bool extractFiles, string outputPath)
        {
            bool isVersioned = false;
            if (this.Kind == MarkerKind.MarkerFifth)
            {
                isVersioned = true;
            }

            long dataStart = this.DataOffset + this.Offset;
            long padding = 0;
            // Record mode aligns to 4 bytes, so dataStart 1030 gives padding 2 and a seek to 1032.
            // Block mode seeks to dataStart unchanged.
            if (!isBlockMode)
                padding = (4 - dataStart % 4) % 4;

            reader.BaseStream.Seek(dataStart + padding, SeekOrigin.Begin);


            string entryName = "";
            bool bContinue;
            do
            {
                ArchiveEntry entry = new  ArchiveEntry(reader, isBlockMode,
                                                           extractFiles, isVersioned, outputPath);
                // An entry whose Format value is not in this set stops reading without being
                // added.
                if (entry.Info.Format != FeatureFlags.FeatureTwo &&
                    entry.Info.Format != FeatureFlags.FeatureFour &&
                    entry.Info.Format != FeatureFlags.FeatureEight &&
                    entry.Info.Format != FeatureFlags.FeatureOne &&
                    entry.Info.Format != 0)
                {
                    return;
                }

                entryName = entry.Info.Name;
                this.Children.Add(entry);
                // "EOR" and a NUL, or an empty name, ends the list. That entry is still kept as
                // the last child.
                bContinue = entryName != "EOR\0" && entryName != "";
            }
            while (bContinue);
        }
    }
}
