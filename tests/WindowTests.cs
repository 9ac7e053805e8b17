using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRTapeRecovery;
using Xunit;

namespace App.Tests
{
    public class WindowTests
    {
        static frmMain OpenWindow()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            frmMain window = new frmMain();
            window.Show();
            return window;
        }

        static TreeView TreeOf(frmMain window)
        {
            return window.Controls.OfType<TreeView>().Single();
        }

        static string StatusOf(frmMain window)
        {
            return window.Controls.OfType<StatusStrip>().Single().Items[0].Text;
        }

        static frmMain ScanInWindow(string path, frmMain window = null)
        {
            window = window ?? OpenWindow();
            window.Scan(path, 0);
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (StatusOf(window).StartsWith("Scanning ") && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return window;
        }

        // One line a node, in pre-order: depth, name, kind and offset of the node in its Tag.
        static string Describe(TreeNodeCollection nodes, int depth = 0)
        {
            StringBuilder text = new StringBuilder();
            foreach (TreeNode node in nodes)
            {
                ArchiveNode tag = (ArchiveNode)node.Tag;
                text.AppendLine(depth + " " + node.Text + " " + tag.Kind + " " + tag.Offset);
                text.Append(Describe(node.Nodes, depth + 1));
            }
            return text.ToString();
        }

        static string Fresh()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void ScanShowsTheTree()
        {
            string path = TapeFile.Sample();
            RecordScanner scanner = new RecordScanner(path);
            scanner.ProgressChanged += (progress, text) => { };
            string expected = TapeFile.Describe(scanner.Parse(0));
            scanner.Close();

            using (frmMain window = ScanInWindow(path))
            {
                Assert.Equal(expected, Describe(TreeOf(window).Nodes));
            }
        }

        [Fact]
        public void ScanErrorShowsItsMessageAndTheWindowScansAgain()
        {
            // A first record of another kind than MarkerFirst makes Parse throw.
            byte[] volumeFirst = new TapeFile().Record(MarkerKind.MarkerThird, new object[] { 0u, "C:", "", "", TapeFile.NoDate }).Bytes();
            using (frmMain window = ScanInWindow(TapeFile.Save(volumeFirst)))
            {
                Assert.Empty(TreeOf(window).Nodes);
                Assert.False(StatusOf(window).StartsWith("Scan"), StatusOf(window));

                ScanInWindow(TapeFile.Sample(), window);
                Assert.Equal("Backup", TreeOf(window).Nodes[0].Text);
            }
        }

        [Fact]
        public void ExtractCheckedMakesTheCheckedFolder()
        {
            string output = Fresh();
            using (frmMain window = ScanInWindow(TapeFile.Sample()))
            {
                TreeNode session = TreeOf(window).Nodes[0].Nodes[0];
                TreeNode folder = session.Nodes[0].Nodes[0];
                folder.Checked = true;
                Assert.All(folder.Nodes.Cast<TreeNode>(), file => Assert.True(file.Checked));

                window.ExtractChecked(output);

                Assert.True(Directory.Exists(output + "\\Data\\Sub"));
                string name = "";
                Assert.ThrowsAny<Exception>(() => ((ArchiveNode)session.Tag).Extract(null, output, ref name));
            }
        }

        [Fact]
        public void ExtractDataCopiesTheByteRange()
        {
            string source = TapeFile.Save(Encoding.ASCII.GetBytes("0123456789"));
            string target = Path.Combine(Fresh(), "part");
            using (TapeReader reader = new TapeReader(source))
            {
                ArchiveEntry entry = new ArchiveEntry(reader, false, false, true, "");
                reader.BaseStream.Position = 2;
                entry.ExtractData(reader, target, 2, 7);
            }
            Assert.Equal("23456", File.ReadAllText(target));
        }

        [Fact]
        public void SavedIndexReopensTheSameTreeAndAnotherVersionLoadsNothing()
        {
            string backup = TapeFile.Sample();
            string index = Path.Combine(Fresh(), "index");
            string other = Path.Combine(Fresh(), "other");
            string scanned;
            using (frmMain window = ScanInWindow(backup))
            {
                scanned = Describe(TreeOf(window).Nodes);
                window.SaveIndex(index);
                ArchiveNode.SaveToFile(other, (ArchiveNode)TreeOf(window).Nodes[0].Tag, "0.0-other");
            }

            using (frmMain window = OpenWindow())
            {
                Assert.True(window.OpenIndex(index, backup));
                Assert.Equal(scanned, Describe(TreeOf(window).Nodes));

                Assert.False(window.OpenIndex(other, backup));
                Assert.Equal(scanned, Describe(TreeOf(window).Nodes));
            }
        }
    }
}
