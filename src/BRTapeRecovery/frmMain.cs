using System;
using System.ComponentModel;
using System.Windows.Forms;
using App;

namespace BRTapeRecovery
{
    /// <summary>
    /// The main window: scans a backup file into a tree of sessions, volumes, folders and files,
    /// extracts the checked entries, and saves or opens the tree as an index file.
    /// </summary>
    public partial class frmMain : Form
    {
        private RecordScanner scanner;
        private ArchiveNode rootNode;

        public frmMain()
        {
            InitializeComponent();
        }

        private void openBackupMenuItem_Click(object sender, EventArgs e)
        {
            ScanFromDialog(0);
        }

        private void scanBlocksMenuItem_Click(object sender, EventArgs e)
        {
            ScanFromDialog(1);
        }

        private void ScanFromDialog(int mode)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Scan(dialog.FileName, mode);
            }
        }

        private void cancelScanMenuItem_Click(object sender, EventArgs e)
        {
            if (scanner != null)
                scanner.Cancel();
        }

        /// <summary>
        /// Opens the file and scans it off the UI thread: mode 0 record by record, mode 1 block by
        /// block. The tree shows the result when the scan ends.
        /// </summary>
        public void Scan(string fileName, int mode)
        {
            if (scanWorker.IsBusy)
                return;
            if (scanner != null)
                scanner.Close();
            scanner = new RecordScanner(fileName);
            scanner.ProgressChanged += delegate (int progress, string text)
            {
                scanWorker.ReportProgress(progress, text);
            };
            progressBar.Value = 0;
            statusLabel.Text = "Scanning " + fileName;
            scanWorker.RunWorkerAsync(mode);
        }

        private void scanWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = scanner.Parse((int)e.Argument);
        }

        // Record mode reports a percentage with no text, block mode text with a percentage of 0.
        private void scanWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string text = (string)e.UserState;
            if (text == "")
                progressBar.Value = e.ProgressPercentage;
            else
                statusLabel.Text = text;
        }

        private void scanWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                statusLabel.Text = e.Error.Message;
                return;
            }
            ShowTree((ArchiveNode)e.Result);
            statusLabel.Text = "Scan finished";
        }

        private void ShowTree(ArchiveNode root)
        {
            rootNode = root;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            treeView.Nodes.Add(CreateTreeNode(root));
            treeView.EndUpdate();
            HideRefusedCheckBoxes(treeView.Nodes);
        }

        private static TreeNode CreateTreeNode(ArchiveNode node)
        {
            TreeNode treeNode = new TreeNode(node.Name);
            treeNode.Tag = node;
            foreach (ArchiveNode child in node.Children)
                treeNode.Nodes.Add(CreateTreeNode(child));
            return treeNode;
        }

        // ArchiveNode.Extract refuses these kinds, so their nodes get no checkbox.
        private static void HideRefusedCheckBoxes(TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                StepState kind = ((ArchiveNode)treeNode.Tag).Kind;
                if (kind == StepState.None || kind == StepState.Session)
                    treeNode.HideCheckBox();
                HideRefusedCheckBoxes(treeNode.Nodes);
            }
        }

        // A checked folder or volume takes the nodes under it along.
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
                child.Checked = e.Node.Checked;
        }

        private void extractMenuItem_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    ExtractChecked(dialog.SelectedPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Extracts every checked node into the folder, parents before children. An exception
        /// ends the extraction and goes to the caller.
        /// </summary>
        public void ExtractChecked(string folder)
        {
            string extractedName = "";
            ExtractChecked(treeView.Nodes, folder, ref extractedName);
        }

        private void ExtractChecked(TreeNodeCollection nodes, string folder, ref string extractedName)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.Checked)
                {
                    ((ArchiveNode)treeNode.Tag).Extract(scanner, folder, ref extractedName);
                    statusLabel.Text = extractedName;
                }
                ExtractChecked(treeNode.Nodes, folder, ref extractedName);
            }
        }

        private void saveIndexMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveIndex(dialog.FileName);
            }
        }

        public void SaveIndex(string indexFile)
        {
            ArchiveNode.SaveToFile(indexFile, rootNode, Application.ProductVersion);
        }

        private void openIndexMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog indexDialog = new OpenFileDialog())
            using (OpenFileDialog backupDialog = new OpenFileDialog())
            {
                indexDialog.Title = "Open index";
                backupDialog.Title = "Open the backup file of this index";
                if (indexDialog.ShowDialog(this) != DialogResult.OK || backupDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (!OpenIndex(indexDialog.FileName, backupDialog.FileName))
                    MessageBox.Show(this, "This index was saved by another version of the program.", Text);
            }
        }

        /// <summary>
        /// Loads an index saved by this version and opens its backup file without scanning it.
        /// An index of another version loads nothing and gives false.
        /// </summary>
        public bool OpenIndex(string indexFile, string backupFile)
        {
            if (ArchiveNode.ReadStringFromFile(indexFile) != Application.ProductVersion)
                return false;
            if (scanner != null)
                scanner.Close();
            scanner = new RecordScanner(backupFile);
            ShowTree(ArchiveNode.LoadFromFile(indexFile));
            statusLabel.Text = "Index opened";
            return true;
        }
    }
}
