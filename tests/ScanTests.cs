using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    public class ScanTests
    {
        static ArchiveNode Parse(string path, int mode, List<int> percentages, List<string> texts)
        {
            RecordScanner scanner = new RecordScanner(path);
            scanner.ProgressChanged += (progress, text) => { percentages.Add(progress); texts.Add(text); };
            try
            {
                return scanner.Parse(mode);
            }
            finally
            {
                scanner.Close();
            }
        }

        [Fact]
        public void RecordScanListsTheTreeAndReachesOneHundred()
        {
            List<int> percentages = new List<int>();
            ArchiveNode root = Parse(TapeFile.Sample(), 0, percentages, new List<string>());

            Assert.Equal("Backup", root.Name);
            Assert.Equal(StepState.None, root.Kind);
            ArchiveNode session = Assert.Single(root.Children);
            Assert.Equal("Start Date=7 Start Time=10:30", session.Name);
            Assert.Equal(StepState.Session, session.Kind);
            ArchiveNode volume = Assert.Single(session.Children);
            Assert.Equal("C:", volume.Name);
            Assert.Equal(StepState.Volume, volume.Kind);
            ArchiveNode folder = Assert.Single(volume.Children);
            Assert.Equal("Data\\Sub", folder.Name);
            Assert.Equal(StepState.Folder, folder.Kind);
            Assert.Equal(new[] { "a.txt", "b.txt" }, folder.Children.ConvertAll(file => file.Name));
            Assert.All(folder.Children, file => Assert.Equal(StepState.File, file.Kind));
            Assert.Equal(100, percentages[percentages.Count - 1]);
        }

        [Fact]
        public async Task PayloadsOnFolderAndFileRecordsGiveTheSameTree()
        {
            ArchiveNode plain = Parse(TapeFile.Sample(), 0, new List<int>(), new List<string>());
            // A reader left at the payload makes this scan run on without end.
            Task<ArchiveNode> withPayloads = Task.Run(() => Parse(TapeFile.Sample(payloads: true), 0, new List<int>(), new List<string>()));

            Assert.Same(withPayloads, await Task.WhenAny(withPayloads, Task.Delay(TimeSpan.FromSeconds(30))));
            Assert.Equal(TapeFile.Describe(plain), TapeFile.Describe(await withPayloads));
        }

        // The first date of the record is damaged along with the four bytes after it, which the
        // scan would otherwise take for the next record. The tree keeps what came before it.
        [Theory]
        [InlineData((uint)MarkerKind.MarkerSecond, 88, 1)]
        [InlineData((uint)MarkerKind.MarkerThird, 68, 2)]
        [InlineData((uint)MarkerKind.MarkerFourth, 56, 3)]
        [InlineData((uint)MarkerKind.MarkerFifth, 56, 4)]
        public async Task RecordScanEndsAtADamagedRecord(uint kind, int dateAt, int nodesBefore)
        {
            byte[] bytes = File.ReadAllBytes(TapeFile.Sample());
            int record = 0;
            while (BitConverter.ToUInt32(bytes, record) != kind)
                record += 4;
            for (int i = 0; i < 9; i++)
                bytes[record + dateAt + i] = 0xFF;
            string path = TapeFile.Save(bytes);

            Task<ArchiveNode> scan = Task.Run(() => Parse(path, 0, new List<int>(), new List<string>()));

            Assert.Same(scan, await Task.WhenAny(scan, Task.Delay(TimeSpan.FromSeconds(30))));
            Assert.Equal(nodesBefore, TapeFile.Describe(await scan).Split('\n').Length - 1);
        }

        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 1)]
        public void BlockScanReportsItsPositionOverTheFileSize(bool unreadableFirstRecord, int mode)
        {
            byte[] bytes = File.ReadAllBytes(TapeFile.Sample());
            if (unreadableFirstRecord)
                Array.Clear(bytes, 0, 4);
            List<string> texts = new List<string>();

            Parse(TapeFile.Save(bytes), mode, new List<int>(), texts);

            Assert.NotEmpty(texts);
            Assert.All(texts, text => Assert.EndsWith("/" + bytes.Length + "B", text));
        }

        [Fact]
        public void CancelStopsTheScanEarly()
        {
            RecordScanner scanner = new RecordScanner(TapeFile.Sample());
            scanner.ProgressChanged += (progress, text) => scanner.Cancel();

            ArchiveNode root = scanner.Parse(0);
            scanner.Close();

            ArchiveNode session = Assert.Single(root.Children);
            Assert.Empty(session.Children);
        }
    }
}
