using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LogicNP.EZNamespaceExtensions;
using was.bramerex;
using was.windowsservicebramerexhelper;
using Xunit;

namespace BrameRex.Tests
{
    public class ViewTests : DeviceTest
    {
        private Size Thumbnail(string name, int width, int height)
        {
            using (Bitmap image = new Bitmap(width, height))
                image.Save(OnDevice(name), ImageFormat.Png);
            GetThumbnailEventArgs e = new GetThumbnailEventArgs();
            Child(Root, name).GetThumbnail(e);
            return e.Thumbnail.Size;
        }

        [Fact]
        public void ThumbnailsOfImagesKeepTheAspectWithinTheirBox()
        {
            MakeDevice("notes.txt");
            // 1024x512 scales to 128 wide, so 512*128/1024 = 64 high.
            Assert.Equal(new Size(128, 64), Thumbnail("wide.png", 1024, 512));
            // 300x900 scales to 128 high, and 300*128/900 = 42.67 is cut to 42; the upper-case
            // extension still counts as an image.
            Assert.Equal(new Size(42, 128), Thumbnail("tall.PNG", 300, 900));
            // An image inside the 128 box is not enlarged.
            Assert.Equal(new Size(20, 10), Thumbnail("small.png", 20, 10));

            GetThumbnailEventArgs e = new GetThumbnailEventArgs();
            Child(Root, "notes.txt").GetThumbnail(e);
            // A file that is not an image gives no thumbnail.
            Assert.Null(e.Thumbnail);
        }

        [Fact]
        public void ColumnsSortFoldersFirstAndShowTypesAndSizes()
        {
            MakeDevice("b.mp3", "A Folder/", "Z Folder/", "noextension", ".hidden");
            using (FileStream file = File.Create(OnDevice("big.mov")))
                file.SetLength(3L << 30);
            // 5 << 20 is 5,242,880 bytes, shown as "5 MB".
            File.WriteAllBytes(OnDevice("b.mp3"), new byte[5 << 20]);
            File.WriteAllBytes(OnDevice(".hidden"), new byte[0]);
            ShellColumn[] columns = Root.GetShellColumns();

            // Folders come first, then files in ordinal order, so ".hidden" sorts ahead of
            // "b.mp3".
            Assert.Equal(new[] { "A Folder", "Z Folder", ".hidden", "b.mp3", "big.mov", "noextension" }, Names(Root));
            Assert.Equal("MOV File", Child(Root, "big.mov").GetColumnValue(columns[1]));
            Assert.Null(Child(Root, "noextension").GetColumnValue(columns[1]));
            // A name without an extension, or one that starts with a dot, has no type.
            Assert.Null(Child(Root, ".hidden").GetColumnValue(columns[1]));
            Assert.Equal("3 GB", Child(Root, "big.mov").GetColumnValue(columns[2]));
            Assert.Equal("5 MB", Child(Root, "b.mp3").GetColumnValue(columns[2]));
            Assert.Equal("0 bytes", Child(Root, ".hidden").GetColumnValue(columns[2]));
            // A folder's size is an empty string, not null.
            Assert.Equal("", Child(Root, "A Folder").GetColumnValue(columns[2]));
        }

        [Fact]
        public void FolderAndFileItemsSerializeAndDeserialize()
        {
            MakeDevice("Music/song.mp3");
            NSEFolder music = (NSEFolder)Child(Root, "Music");
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            music.Serialize(writer);
            Child(music, "song.mp3").Serialize(writer);
            // A trailing byte of 2 is neither kind of item, so reading it gives null.
            writer.Write((byte)2);

            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);
            // Items are read back in the order written: the folder from the root, the file from
            // the folder.
            Assert.Equal("/Music", Root.DeserializeChild(reader).GetInfoTip());
            Assert.Equal("/Music/song.mp3", music.DeserializeChild(reader).GetInfoTip());
            Assert.Null(music.DeserializeChild(reader));
        }

        [Fact]
        public void TheFrameMenuOffersActivationWhileTheLicenceIsRefusedAndChecksForUpdates()
        {
            MakeDevice("notes.txt");
            ProtectCheck.IsTrialRunning = false;
            ShellMenu menu = new ShellMenu();
            Root.OnMergeFrameMenu(new MergeFrameMenuEventArgs(menu));
            ShellMenu items = menu.Items[0].SubMenu;
            Assert.Equal(new[] { "about", "help", "update", "register" }, items.Items.ConvertAll(item => item.Verb));

            // Items[3] is register; -1 marks no toolbar button. Without a valid activation the
            // root stays empty.
            Root.OnExecuteFrameCommand(new ExecuteFrameCommandEventArgs(items.Items[3], -1));
            Assert.Empty(Children(Root));

            string latest = Path.Combine(DeviceRoot, "latest.txt");
            File.WriteAllText(latest, "9.9\n");
            // The update check reads a local file URI holding "9.9".
            Environment.SetEnvironmentVariable("BRAMEREX_UPDATE_URL", new Uri(latest).AbsoluteUri);
            Root.OnExecuteFrameCommand(new ExecuteFrameCommandEventArgs(items.Items[2], -1));
            UpdateCheckForm form = (UpdateCheckForm)Application.OpenForms["UpdateCheckForm"];
            // The check runs in the background, so the test waits for the text to show.
            Shell.WaitUntil(() => form.Controls[0].Text.Contains("9.9"));
            Assert.Equal("A newer version of BrameRex (9.9) is available.", form.Controls[0].Text);
            form.Close();
        }
    }
}
