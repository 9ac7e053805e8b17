using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Tests
{
    /// <summary>
    /// Writes test backup files as ../shared/FORMAT.md describes: each record is its header, the
    /// fields of its class, its payload and strings, then a stream list that ends with an EOR
    /// stream; the next record follows it.
    /// </summary>
    class TapeFile
    {
        public static readonly byte[] NoDate = new byte[5];

        readonly MemoryStream file = new MemoryStream();

        /// <summary>
        /// Fields are uint, ushort, ulong or raw bytes; a string becomes a descriptor of ASCII
        /// text placed after the fields.
        /// </summary>
        public TapeFile Record(MarkerKind kind, object[] fields, byte typeCode = 0, byte width = 0, byte[] payload = null, bool streams = true)
        {
            MemoryStream record = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(record);
            writer.Write((uint)kind);
            writer.Write(new byte[40]);
            writer.Write(new byte[4]);
            writer.Write((byte)ResultCode.Ascii);
            writer.Write(new byte[3]);
            record.Position = 10;
            writer.Write(typeCode);
            writer.Write(width);
            record.Position = 52;

            List<KeyValuePair<long, string>> strings = new List<KeyValuePair<long, string>>();
            foreach (object field in fields)
            {
                if (field is string)
                {
                    strings.Add(new KeyValuePair<long, string>(record.Position, (string)field));
                    writer.Write(0u);
                }
                else if (field is uint) writer.Write((uint)field);
                else if (field is ushort) writer.Write((ushort)field);
                else if (field is ulong) writer.Write((ulong)field);
                else writer.Write((byte[])field);
            }
            if (payload != null)
            {
                Patch(writer, 44, payload.Length, record.Position);
                writer.Write(payload);
            }
            foreach (KeyValuePair<long, string> text in strings)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text.Value);
                Patch(writer, text.Key, bytes.Length, record.Position);
                writer.Write(bytes);
            }
            if (streams)
            {
                writer.Write(new byte[(4 - record.Position % 4) % 4]);
                long dataOffset = record.Position;
                writer.Write(Encoding.ASCII.GetBytes("EOR\0"));
                writer.Write(new byte[20]);
                record.Position = 8;
                writer.Write((ushort)dataOffset);
            }
            record.WriteTo(file);
            return this;
        }

        // Writes a descriptor (UInt16 size, UInt16 offset) at 'at' and comes back to the end.
        static void Patch(BinaryWriter writer, long at, int size, long offset)
        {
            writer.BaseStream.Position = at;
            writer.Write((ushort)size);
            writer.Write((ushort)offset);
            writer.BaseStream.Position = writer.BaseStream.Length;
        }

        public byte[] Bytes()
        {
            return file.ToArray();
        }

        public static string Save(byte[] bytes)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// A first record, an index record, a session, a volume, a folder with a two-part path and
        /// two files. The folder and files carry a payload that TypeCode 14 and Width 1 select a class
        /// for; without them it is left unread, and the offsets are the same either way.
        /// </summary>
        public static string Sample(bool payloads = false)
        {
            byte typeCode = payloads ? (byte)14 : (byte)0;
            byte width = payloads ? (byte)1 : (byte)0;
            TapeFile tape = new TapeFile()
                .Record(MarkerKind.MarkerFirst, new object[] { 0u, 1u, (ushort)1, (ushort)0, (ushort)0, (ushort)0, "Backup", "", "", "", (ushort)0, (ushort)0, NoDate, new byte[1] })
                .Record(MarkerKind.MarkerTenth, new object[] { 1u, 1u, 0u }, streams: false)
                .Record(MarkerKind.MarkerSecond, new object[] { 0u, (ushort)0, (ushort)0, (ushort)0, (ushort)7, "10:30", "", "", "", 0UL, NoDate, new byte[5] })
                .Record(MarkerKind.MarkerThird, new object[] { 0u, "C:", "", "", NoDate })
                .Record(MarkerKind.MarkerFourth, new object[] { 0u, NoDate, NoDate, NoDate, NoDate, 0u, "Data\0Sub\0" }, typeCode, width, new byte[] { 1, 0, 2, 0 });
            foreach (string name in new[] { "a.txt", "b.txt" })
                tape.Record(MarkerKind.MarkerFifth, new object[] { 0u, NoDate, NoDate, NoDate, NoDate, 0u, 0u, name }, typeCode, width, new byte[] { 1, 0, 2, 0, 3, 0, 4, 0 });
            return Save(tape.Bytes());
        }

        /// <summary>
        /// One line a node, in pre-order: depth, name, kind and offset.
        /// </summary>
        public static string Describe(ArchiveNode node, int depth = 0)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(depth + " " + node.Name + " " + node.Kind + " " + node.Offset);
            foreach (ArchiveNode child in node.Children)
                text.Append(Describe(child, depth + 1));
            return text.ToString();
        }
    }
}
