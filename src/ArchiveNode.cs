/*
 * Holds a tree of archive entries (volumes, sessions, folders and files), each with a name, a kind
 * and a byte offset, and writes that tree out to disk. Nodes are built top-down with the Add
 * methods, which link each child to its parent. Extract then walks a node's subtree and creates
 * directories. For file nodes it seeks a RecordScanner's reader to the stored offset and passes it
 * a destination path. SaveToFile and LoadFromFile store the same tree as a version string followed
 * by one record per node in pre-order. Every output path goes through PathInsideFolder before it
 * is used.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace App
{
	class ArchiveNode
	{
		private string sName;
		private StepState eFileType;
		/// <summary>
		/// Byte position of this entry's record in the archive stream; Extract seeks the scanner's
		/// reader here before reading.
		/// </summary>
		private Int64 iAddress;
        private ArchiveNode ParentDirectory;
        /// <summary>
        /// Children in insertion order; WriteToDataStream writes them in this order and
        /// ReadFromDataStream reads them back in the same order.
        /// </summary>
        private List<ArchiveNode> SubdirFiles;

		/// <summary>
		/// The default kind None is refused by Extract.
		/// </summary>
		public ArchiveNode()
		{
			sName = "";
            eFileType = StepState.None;
			iAddress = 0;
            ParentDirectory = null;
            SubdirFiles = new List<ArchiveNode>();
		}

        public ArchiveNode(string sName, StepState eFileType, Int64 iAddress)
        {
            this.sName = sName;
            this.eFileType = eFileType;
            this.iAddress = iAddress;
            ParentDirectory = null;
            SubdirFiles = new List<ArchiveNode>();
        }

        public string Name
        {
            get
            {
                return sName;
            }
        }

        public StepState Kind
        {
            get
            {
                return eFileType;
            }
        }
        public Int64 Offset
        {
            get
            {
                return iAddress;
            }
        }

        protected ArchiveNode Parent
        {
            get
            {
                return ParentDirectory;
            }
        }

        public List<ArchiveNode> Children
        {
            get
            {
                return SubdirFiles;
            }
        }

        /// <summary>
        /// Each Add method sets the parent link and appends without checking names, so duplicates
        /// are kept. A root is a volume.
        /// </summary>
        public ArchiveNode AddFolder(string sName, Int64 iAddress)
        {
            ArchiveNode fileNew = new ArchiveNode(sName, StepState.Folder, iAddress);
            fileNew.ParentDirectory = this;
            SubdirFiles.Add(fileNew);

            return fileNew;
        }

        public ArchiveNode AddRoot(string sName, Int64 iAddress)
        {
            ArchiveNode fileNew = new ArchiveNode(sName, StepState.Volume, iAddress);
            fileNew.ParentDirectory = this;
            SubdirFiles.Add(fileNew);

            return fileNew;
        }

        public ArchiveNode AddSession(string sName, Int64 iAddress)
        {
            ArchiveNode fileNew = new ArchiveNode(sName, StepState.Session, iAddress);
            fileNew.ParentDirectory = this;
            SubdirFiles.Add(fileNew);

            return fileNew;
        }

        public ArchiveNode AddFile(string sName, Int64 iAddress)
        {
            ArchiveNode fileNew = new ArchiveNode(sName, StepState.File, iAddress);
            fileNew.ParentDirectory = this;
            SubdirFiles.Add(fileNew);

            return fileNew;
        }

        /// <summary>
        /// Dispatches on the node kind. sOutputFolder must be non-empty, because its last character
        /// is read before anything else; a missing trailing backslash is added. sNewDirectory is
        /// passed down through the recursion, so it ends up holding the relative name of the last
        /// file extracted. Returns true whenever no exception is thrown.
        /// </summary>
        public bool Extract(RecordScanner Parent, string sOutputFolder, ref string sNewDirectory)
        {
            if (sOutputFolder[sOutputFolder.Length - 1] != '\\')
                sOutputFolder += '\\';

            // If we aren't a file or directory, we can't extract
            if (eFileType == StepState.None || eFileType == StepState.Session)
                throw new Exception(StringPool.ReadString(1092));
            else if (eFileType == StepState.Volume)
            {
                // Build a new directory name for this directory
                DirectoryInfo NewDirectory = Directory.CreateDirectory(PathInsideFolder(sOutputFolder, sName));

                // Children of a volume receive the same output folder this node received, not the
                // directory just created.
                foreach (ArchiveNode fileSub in SubdirFiles)
                    fileSub.Extract(Parent, sOutputFolder, ref sNewDirectory);
            }
            else if (eFileType == StepState.Folder)
            {
                // Build a new directory name for this directory
                DirectoryInfo NewDirectory = Directory.CreateDirectory(PathInsideFolder(sOutputFolder, sName));

                foreach (ArchiveNode fileSub in SubdirFiles)
                {
                    // From a folder, only children whose kind is not File are extracted, into the
                    // folder's full path.
                    if (fileSub.eFileType != StepState.File)
                        fileSub.Extract(Parent, NewDirectory.FullName, ref sNewDirectory);
                }
            }
            else if (eFileType == StepState.File)
            {
                // Create directory for backup
                Directory.CreateDirectory(sOutputFolder);

                // Determine file name to write to
                string sBackupFileName = string.Empty;
                string sRelativePath = string.Empty;

                // Only the immediate parent's name is used, so a file goes at most one level below
                // the output folder; with a null parent the plain name is used.
                ArchiveNode fileParent = ParentDirectory;
                if (fileParent != null)
                {
                    sRelativePath = fileParent.sName;

                    // Checked to stay inside the output folder before the directory is created.
                    string sRelativeFolder = PathInsideFolder(sOutputFolder, StringPool.ReadString(1278) + sRelativePath);

                    if (!Directory.Exists(sRelativeFolder))
                        Directory.CreateDirectory(sRelativeFolder);
                }

                if (sRelativePath.Length > 0)
                    sBackupFileName = sRelativePath + StringPool.ReadString(1278) + sName;
                else
                    sBackupFileName = sName;

                // Reported back to the caller through the ref parameter.
                sNewDirectory = sBackupFileName;

                // Read the file out of the backup file
                Parent.Reader.BaseStream.Seek(iAddress, SeekOrigin.Begin);

                // The reader must already be positioned at iAddress; the destination path is
                // checked the same way.
                Parent.Reader.ReadRecord(Parent.IsBlockMode, true, PathInsideFolder(sOutputFolder, sBackupFileName));
            }

            return true;
        }

        /// <summary>
        /// Joins sFolder and sRelative by plain concatenation, so sFolder should end in a
        /// backslash. Throws IOException if the full path falls outside sFolder. The trailing
        /// backslash on both sides makes the prefix match stop at a path component: with folder
        /// C:\out\, entry a gives C:\out\a\ and passes, while ..\outer gives C:\outer\ and fails.
        /// Case is ignored, and the joined path is returned unnormalized.
        /// </summary>
        private static string PathInsideFolder(string sFolder, string sRelative)
        {
            string sPath = sFolder + sRelative;
            string sFolderFull = Path.GetFullPath(sFolder).TrimEnd('\\') + '\\';
            string sPathFull = Path.GetFullPath(sPath);

            if (!(sPathFull + '\\').StartsWith(sFolderFull, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entry name resolves outside the output folder: " + sRelative);

            return sPath;
        }

        public static void SaveToFile(string sFileName, ArchiveNode bfileFirst, string sVersion)
        {
            // The version string comes first, length-prefixed by BinaryWriter, followed by the
            // node tree.
            BinaryWriter bw = new BinaryWriter(new FileStream(sFileName, FileMode.Create, FileAccess.Write));
            bw.Write(sVersion);

            bfileFirst.WriteToDataStream(bw);

            bw.Close();
        }

        /// <summary>
        /// Reads only the leading version string written by SaveToFile, without loading the tree.
        /// </summary>
        public static string ReadStringFromFile(string sFileName)
        {
            using (BinaryReader br = new BinaryReader(new FileStream(sFileName, FileMode.Open, FileAccess.Read)))
            {
                return br.ReadString();
            }
        }

        public static ArchiveNode LoadFromFile(string sFileName)
        {
            // ReadFromDataStream overwrites this root's fields, so its default kind None does not
            // remain.
            ArchiveNode bfileFirst = new ArchiveNode();

            using (BinaryReader br = new BinaryReader(new FileStream(sFileName, FileMode.Open, FileAccess.Read)))
            {
                // We don't really store anything in this structure, but we need to skip it because 
                //  the ReadFromDataStream function doesn't skip it.
                string sVersion = br.ReadString();

                bfileFirst.ReadFromDataStream(br);
            }

            return bfileFirst;
        }

        /// <summary>
        /// Writes one record per node in pre-order: kind as Int32, name, offset as Int64, child
        /// count as Int32, then each child's record. ReadFromDataStream reads the fields in exactly
        /// this order, so the two must change together.
        /// </summary>
        private void WriteToDataStream(BinaryWriter bw)
        {
            // Write some data to the stream so we can figure out if we're reading
            // from the right spot
            bw.Write((int)eFileType);
            bw.Write(sName);
            bw.Write(iAddress);
            bw.Write(Children.Count);

            foreach (ArchiveNode bfile in Children)
            {
                bfile.WriteToDataStream(bw);
            }
        }

        private void ReadFromDataStream(BinaryReader br)
        {
            eFileType = (StepState)br.ReadInt32();
            sName = br.ReadString();
            iAddress = br.ReadInt64();

            // A count of zero ends the recursion for this node.
            int iSubCount = br.ReadInt32();

            for (int i = 0; i < iSubCount; i++)
            {
                // Nodes read here get no parent link, because ParentDirectory is set only by the
                // Add methods.
                ArchiveNode bfile = new ArchiveNode();
                SubdirFiles.Add(bfile);

                bfile.ReadFromDataStream(br);
            }
        }
	}
}
