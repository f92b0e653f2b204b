using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LogicNP.EZNamespaceExtensions;
using was.bramerex;
using Xunit;

namespace BrameRex.Tests
{
    public class TransferTests : DeviceTest
    {
        private readonly string local = Shell.NewTempFolder();

        /// <summary>
        /// The device side is cleaned up first, then the local folder.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(local, true);
        }

        private string MakeLocal(string path, int size = 10)
        {
            string file = Path.Combine(local, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Writes size zero bytes, 10 by default.
            File.WriteAllBytes(file, new byte[size]);
            return file;
        }

        private static NSEDragEventArgs Drop(NSEDataObject data, DragDropEffects effect)
        {
            // Key state 0 means no keys held during the drop.
            return new NSEDragEventArgs(data, 0, effect);
        }

        private NSEDataObject DragOut(NSEFolder folder, params string[] names)
        {
            NSEDataObject data = new NSEDataObject();
            folder.GetDataObject(new GetDataObjectEventArgs(data, Array.ConvertAll(names, name => Child(folder, name))));
            return data;
        }

        [Fact]
        public void DroppingLocalFilesAndFoldersUploadsThemWithTheProgressWindow()
        {
            MakeDevice("Target/");
            MakeLocal("Trip/Trip/Day1/a");
            MakeLocal("Trip/Trip/b.txt");
            NSEDataObject data = new NSEDataObject();
            // The dropped folder is the inner Trip, so Target/Trip must hold Day1 and b.txt, not
            // another Trip.
            data.SetData(DataFormats.FileDrop, new[] { Path.Combine(local, "Trip", "Trip"), MakeLocal("single.txt") });

            ((NSEFolder)Child(Root, "Target")).DragDrop(Drop(data, DragDropEffects.Copy));
            // Visible right after DragDrop returns, so the upload runs in the background until the
            // window hides.
            Assert.True(ProgressProxy._progress.Visible);
            Shell.WaitUntil(() => !ProgressProxy._progress.Visible);
            Assert.True(File.Exists(OnDevice("Target/Trip/Day1/a")));
            Assert.True(File.Exists(OnDevice("Target/Trip/b.txt")));
            Assert.True(File.Exists(OnDevice("Target/single.txt")));
        }

        [Fact]
        public void CancelStopsAnUploadAfterTheCurrentFile()
        {
            List<string> files = new List<string>();
            for (int i = 0; i < 200; i++)
                files.Add(MakeLocal("many/f" + i, 200000));
            NSEDataObject data = new NSEDataObject();
            data.SetData(DataFormats.FileDrop, files.ToArray());

            Root.DragDrop(Drop(data, DragDropEffects.Copy));
            foreach (Control control in ProgressProxy._progress.Controls)
            {
                if (control.Text == "Cancel")
                    ((Button)control).PerformClick();
            }
            Shell.WaitUntil(() => !ProgressProxy._progress.Visible);
            // The file in progress finishes, so at least 1 of the 200 lands and at most 199.
            Assert.InRange(Directory.GetFiles(DeviceRoot).Length, 1, 199);
        }

        [Fact]
        public void CopiesAndMovesWithinTheDevice()
        {
            MakeDevice("Top/Sub/c.txt", "Books/a.txt", "Books/Book/Deeper/b.txt", "Target/");
            NSEFolder books = (NSEFolder)Child(Root, "Books");
            NSEFolder target = (NSEFolder)Child(Root, "Target");

            target.DragDrop(Drop(DragOut(Root, "Top"), DragDropEffects.Copy));
            target.DragDrop(Drop(DragOut(books, "a.txt", "Book"), DragDropEffects.Move));
            Assert.Equal("Top/Sub/c.txt", File.ReadAllText(OnDevice("Target/Top/Sub/c.txt")));
            // A copy keeps its source.
            Assert.True(File.Exists(OnDevice("Top/Sub/c.txt")));
            Assert.Equal("Books/a.txt", File.ReadAllText(OnDevice("Target/a.txt")));
            Assert.Equal("Books/Book/Deeper/b.txt", File.ReadAllText(OnDevice("Target/Book/Deeper/b.txt")));
            // A move removes its sources, folder trees included.
            Assert.Empty(Children(books));
        }

        [Fact]
        public void DraggingOutGivesThePathsDescriptorsAndContentsAndAMoveDeletesTheSources()
        {
            MakeDevice("Docs/Old/x.txt", "Docs/letter.txt", "Docs/keep.txt");
            NSEFolder docs = (NSEFolder)Child(Root, "Docs");
            NSEItem letter = Child(docs, "letter.txt");

            NSEDataObject data = DragOut(docs, "Old", "letter.txt");
            Assert.True(data.HasFileData);
            // The custom format lists device paths with a leading slash.
            Assert.Equal(new List<string> { "/Docs/Old", "/Docs/letter.txt" }, data.GetData("OSX_DEVICE_FILE_SYSTEM"));
            FileDescriptor descriptor = letter.GetFileDescriptor();
            Assert.Equal("letter.txt", descriptor.FileName);
            // 15 is the length of the content "Docs/letter.txt".
            Assert.Equal(15, descriptor.FileSize);
            using (StreamReader reader = new StreamReader(letter.GetStream()))
                Assert.Equal("Docs/letter.txt", reader.ReadToEnd());

            // A copy drop leaves the sources in place.
            docs.OnExternalDrop(Drop(data, DragDropEffects.Copy));
            Assert.True(File.Exists(OnDevice("Docs/letter.txt")));
            // The sources are deleted only once the performed effect is Move.
            data.PerformedDropEffect = DragDropEffects.Move;
            docs.OnExternalDrop(Drop(data, DragDropEffects.Move));
            Assert.Equal(new[] { "keep.txt" }, Names(docs));
        }
    }
}
