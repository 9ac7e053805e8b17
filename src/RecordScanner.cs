/*
 * Builds a tree of sessions, roots, folders and files from a TapeReader by reading its records in
 * order and placing each record's name under the node most recently opened at the level above.
 * Open creates the reader and sets up progress state, Parse walks the records and returns the
 * tree, and Close releases the reader. Cancel sets a flag that Parse checks before each record.
 * Parse either follows records one after another while the next marker allows, or, in block mode,
 * steps through the stream in fixed 1024-byte slots, and it reports progress differently in each.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace App
{
    class RecordScanner
    {
        /// <summary>
        /// Receives either a percentage with an empty text, or zero with a text of bytes read over
        /// the file size.
        /// </summary>
        public delegate void ProgressHandler(Int32 Progress, String strAdvance);

        public event ProgressHandler ProgressChanged;
        public TapeReader Reader
        {
            get { return reader; }
        }
        public bool IsBlockMode
        {
            get { return isBlockMode; }
        }

        /// <summary>
        /// Stream position at the last percentage report; only the non-block path of Parse uses it.
        /// </summary>
        private Int64 lastReported;
        /// <summary>
        /// One percent of the stream length, set by Open; for a file under 100 bytes it is zero, so
        /// any forward move past lastReported triggers a report.
        /// </summary>
        private Int64 reportStep;
        private bool cancelled;
        private TapeReader reader;

        /// <summary>
        /// Parse leaves this set to the mode it ended in, so IsBlockMode tells how the last parse
        /// read the file.
        /// </summary>
        private bool isBlockMode;

        public RecordScanner() { }

        public RecordScanner(String fileName)
        {
            this.Open(fileName);
        }

        /// <summary>
        /// The finalizer closes the reader, so a scanner that is never closed still releases it
        /// when it is collected.
        /// </summary>
        ~RecordScanner()
        {
            Close();
        }


        /// <summary>
        /// Scales by powers of 1024 and appends a unit letter, e.g. 1536 gives 1.50K in a culture
        /// with two decimals and a point; sizes under 1024 print whole with B, and zero or a
        /// negative size gives the empty string.
        /// </summary>
        private string FormatSize(double size)
        {
            string result = "";
            if (size >= 1073741824)
                result = string.Format("{0:F}", (size / 1073741824)) + "G";
            else if (size >= 1048576)
                result = string.Format("{0:F}", (size / 1048576)) + "M";
            else if (size >= 1024)
                result = string.Format("{0:F}", (size / 1024)) + "K";
            else if (size > 0 && size < 1024)
                result = size.ToString() + "B";

            return result;
        }

        /// <summary>
        /// Mode 1 forces the block scan from offset 0 even when the header records read; any other
        /// value lets the file decide. An exception in the loop ends the scan, and the tree built
        /// so far is returned.
        /// </summary>
        public ArchiveNode Parse(Int32 mode)
        {
            this.isBlockMode = false;
            this.cancelled = false;

            // A null result means the file does not start with a file header, and the next read
            // switches to block mode.
            FileEntry fileEntry = (FileEntry)this.reader.ReadRecord(
                this.isBlockMode, false, "");
            if (fileEntry == null) this.isBlockMode = true;
            IndexTable indexTable = null;
            // A failed or mismatched index table read is swallowed and leaves indexTable null,
            // which sends the scan into block mode from offset 0.
            try
            {
                indexTable = (IndexTable)this.reader.ReadRecord(
                    this.isBlockMode, false, "");
            }
            catch { }

            ArchiveNode root;
            if (fileEntry != null)
                root = new ArchiveNode(fileEntry.Path, StepState.None, 0L);
            else
                root = new ArchiveNode();

            ArchiveNode sessionNode = null,
                        rootNode = null,
                        folderNode = null;

            // Empty placeholder nodes stand in for session, root and folder, so records met before
            // their parents still have a node to attach to.
            if (this.isBlockMode)
            {
                rootNode = new ArchiveNode();
                folderNode = new ArchiveNode();
                sessionNode = new ArchiveNode();
            }

            // With the header records present, the block scan starts one slot in, at 1024.
            Int64 blockPosition = 1024;

            if (indexTable == null ||
                mode == 1)
            {
                blockPosition = 0;
                this.isBlockMode = true;
                this.reader.BaseStream.Position = blockPosition;

                rootNode = new ArchiveNode();
                folderNode = new ArchiveNode();
                sessionNode = new ArchiveNode();
            }

            double nextReportPosition = 0;

            string strFileLength = this.FormatSize(this.reader.BaseStream.Length);
            // The marker is peeked, not consumed, so the loop can stop before reading a record.
            MarkerKind kind = this.reader.PeekBlockKind();

            while (true)
            {
                // The && binds before ||, so MarkerNinth and 0 stop only the sequential walk;
                // block mode ends when its slot starts beyond the stream end, on an exception, or
                // on Cancel.
                if (!this.isBlockMode && (
                    kind == MarkerKind.MarkerNinth ||
                    kind == 0) ||
                    this.cancelled)
                    break;

                try
                {
                    if (this.isBlockMode)
                    {
                        if ((blockPosition) > this.reader.BaseStream.Length) break;
                        this.reader.BaseStream.Position = blockPosition;
                    }

                    RecordHeader record = this.reader.ReadRecord(
                        this.isBlockMode, false, "");

                    // In block mode the kind comes from the record just read, and a slot that
                    // yields null gets kind 0, which matches no branch, so the scan moves to the
                    // next slot.
                    if (this.isBlockMode)
                    {
                        if (record == null)
                            kind = 0;
                        else
                            kind = record.Kind;
                    }

                    if (kind == MarkerKind.MarkerSecond)
                    {
                        // A failed cast here is swallowed, so a bad session record skips only that
                        // session instead of ending the scan.
                        try
                        {
                            ExtendedEntry extendedEntry = (ExtendedEntry)record;

                            if (extendedEntry.Title != "")
                            {
                                sessionNode = root.AddSession(
                                    "Start Date=" +
                                        extendedEntry.Height +
                                        " Start Time=" +
                                        extendedEntry.Title, record.Offset);
                            }
                        }
                        catch { }
                    }
                    else if (kind == MarkerKind.MarkerThird)
                    {
                        NamedEntry namedEntry = (NamedEntry)record;

                        if (namedEntry.Name != "")
                        {
                            // Each named root becomes the parent of the folders that follow until
                            // the next root.
                            rootNode = sessionNode.AddRoot(
                                namedEntry.Name, record.Offset);
                        }
                    }
                    else if (kind == MarkerKind.MarkerFourth)
                    {
                        if (this.isBlockMode)
                        {
                            // A root with an empty name is still a placeholder, so a folder with
                            // no named root before it gets a fixed root label at offset 3072 (1024
                            // * 3).
                            if (rootNode.Name == "")
                            {
                                rootNode = sessionNode.AddRoot(
                                    "补充1KB Dat初始化数据", 1024 * 3);
                            }
                        }

                        TimestampedEntry timestampedEntry = (TimestampedEntry)record;

                        ArchiveNode addedFolder = null;
                        // With ExtendedSix set, the folder name comes from the "TextFile" child.
                        // Ascii data is read as ASCII and Unicode data as UTF-16
                        // little-endian. Any other encoding adds no folder.
                        if ((timestampedEntry.Flags & ExtendedFlags.ExtendedSix) == ExtendedFlags.ExtendedSix)
                        {
                            foreach (ArchiveEntry entry in timestampedEntry.Children)
                            {
                                if (entry.Info.Name == "TextFile")
                                {
                                    if (timestampedEntry.Encoding == ResultCode.Ascii)
                                    {
                                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                                        string asciiText = asciiEncoding.GetString(entry.Data);
                                        // The final decoded character is dropped; with empty data
                                        // the length passed is -1, Substring throws, and the scan
                                        // ends.
                                        asciiText = asciiText.Substring(0, asciiText.Length - 1);
                                        addedFolder = rootNode.AddFolder(asciiText, record.Offset);
                                    }
                                    else if (timestampedEntry.Encoding == ResultCode.Unicode)
                                    {
                                        UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
                                        string unicodeText = unicodeEncoding.GetString(entry.Data);
                                        unicodeText = unicodeText.Substring(0, unicodeText.Length - 1);
                                        addedFolder = rootNode.AddFolder(unicodeText, record.Offset);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (timestampedEntry.Path != null)
                            {
                                // The path also loses its last character, e.g. a path of length 5
                                // keeps its first 4.
                                addedFolder = rootNode.AddFolder(
                                    timestampedEntry.Path.Substring(0,
                                        timestampedEntry.Path.Length - 1), record.Offset);
                            }
                        }

                        // A record that yields no folder leaves folderNode on the previous folder,
                        // so the files that follow attach there.
                        if (addedFolder != null)
                            folderNode = addedFolder;
                    }
                    else if (kind == MarkerKind.MarkerFifth)
                    {
                        VersionedEntry versionedEntry = (VersionedEntry)record;

                        // File names are read like folder names, but the decoded text is used in
                        // full with no character trimmed.
                        if ((versionedEntry.Flags & OptionFlags.FlagSix) != 0)
                        {
                            foreach (ArchiveEntry entry in versionedEntry.Children)
                            {
                                if (entry.Info.Name == "EquipmentLabel")
                                {
                                    if (versionedEntry.Encoding == ResultCode.Ascii)
                                    {
                                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                                        string asciiText = asciiEncoding.GetString(entry.Data);
                                        folderNode.AddFile(asciiText, record.Offset);
                                    }
                                    else if (versionedEntry.Encoding == ResultCode.Unicode)
                                    {
                                        UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
                                        string unicodeText = unicodeEncoding.GetString(entry.Data);
                                        folderNode.AddFile(unicodeText, record.Offset);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (versionedEntry.Path != null)
                            {
                                if (versionedEntry.Path != "")
                                    folderNode.AddFile(
                                        versionedEntry.Path, record.Offset);
                            }
                        }
                    }


                    // Block mode always moves exactly one 1024-byte slot, whatever size the record
                    // had.
                    if (this.isBlockMode)
                    {
                        blockPosition += 1024;
                        this.reader.BaseStream.Position = blockPosition;
                    }

                    kind = this.reader.PeekBlockKind();

                    if (this.isBlockMode)
                    {
                        // Text reports come once per MiB: nextReportPosition starts at 0, so the
                        // first report follows the first slot and the next comes once the position
                        // passes 1048576.
                        if (this.reader.BaseStream.Position > nextReportPosition)
                        {
                            nextReportPosition += 1024 * 1024;
                            string strPosition = this.FormatSize(this.reader.BaseStream.Position);
                            this.ProgressChanged(0, "读取: " + strPosition + "/" + strFileLength);
                        }
                    }
                    else
                    {
                        // For a 200,000,000-byte file reportStep is 2,000,000; a position of
                        // 2,000,001 reports 1 percent, and the next report needs a position beyond
                        // 4,000,001.
                        if (this.reader.BaseStream.Position >
                        this.lastReported + this.reportStep)
                        {
                            this.lastReported = this.reader.BaseStream.Position;
                            this.ProgressChanged((Int32)((float)this.lastReported / this.reader.BaseStream.Length * 100), "");
                        }
                    }
                }
                catch { break; }
            }

            return root;
        }

        /// <summary>
        /// Parse sees the flag at the top of its next iteration, after the record in hand is
        /// finished, and returns the partial tree.
        /// </summary>
        public void Cancel()
        {
            this.cancelled = true;
        }

        /// <summary>
        /// Derives the one-percent step from the new file's length and clears progress and
        /// cancellation, so the scanner is ready for Parse.
        /// </summary>
        public void Open(String fileName)
        {
            this.reader = new TapeReader(fileName);
            this.reportStep = this.reader.BaseStream.Length / 100;
            this.lastReported = 0;
            this.cancelled = false;
        }

        /// <summary>
        /// A scanner built without a file name has no reader, so there is nothing to close.
        /// </summary>
        public void Close()
        {
            if (this.reader != null)
                this.reader.Close();
        }
    }

}
