using System.IO;
using LogicNP.EZNamespaceExtensions;
using was.windowsservicebramerexhelper;
using Xunit;

namespace BrameRex.Tests
{
    public class FolderJobTests : DeviceTest
    {
        [Fact]
        public void RenamesAFileAndAFolderInsideAnother()
        {
            MakeDevice("Books/Book/a.txt", "Books/old.txt");
            NSEFolder books = (NSEFolder)Child(Root, "Books");
            NSEItem book = Child(books, "Book");

            // The file is renamed first, then its sibling folder, so both kinds of item are
            // covered.
            Assert.True(Child(books, "old.txt").OnChangeName(new ChangeNameEventArgs("new.txt")));
            Assert.True(book.OnChangeName(new ChangeNameEventArgs("Novel")));
            // The item's own path follows its new name.
            Assert.Equal("/Books/Novel", book.GetInfoTip());
            // Folders sort ahead of files.
            Assert.Equal(new[] { "Novel", "new.txt" }, Names(books));
            Assert.True(File.Exists(OnDevice("Books/Novel/a.txt")));
            // The root cannot be renamed.
            Assert.False(Root.OnChangeName(new ChangeNameEventArgs("Other")));
        }

        [Fact]
        public void DeletesFilesAndFolderTreesAndStopsAtTheFirstFailure()
        {
            MakeDevice("a.txt", "Tree/Sub/c.txt", "Tree/d.txt", "keep.txt");
            NSEItem[] items = { Child(Root, "a.txt"), Child(Root, "Tree") };
            NSEItem keep = Child(Root, "keep.txt");

            Assert.True(Root.OnDelete(new ExecuteMenuitemsEventArgs(null, items)));
            Assert.Equal(new[] { "keep.txt" }, Names(Root));

            // items[0] is already gone, so the delete fails on it first and keep.txt must survive.
            Assert.False(Root.OnDelete(new ExecuteMenuitemsEventArgs(null, new[] { items[0], keep })));
            Assert.True(File.Exists(OnDevice("keep.txt")));
        }

        [Fact]
        public void TheBackgroundMenuMakesANewFolder()
        {
            ShellMenu menu = new ShellMenu();
            Root.GetMenuItems(new GetMenuitemsEventArgs(menu, new NSEItem[0]));
            bool refreshed = false;
            Root.ViewRefreshed += delegate { refreshed = true; };

            // The background menu is built with no selected items, and Items[0] is the new-folder
            // verb.
            Root.OnExecuteMenuItem(new ExecuteMenuitemsEventArgs(menu.Items[0], new NSEItem[0]));
            Assert.Equal("addfolder", menu.Items[0].Verb);
            Assert.True(Directory.Exists(OnDevice("New Folder")));
            Assert.True(refreshed);
        }

        [Fact]
        public void OpeningAFileCopiesItReadOnlyIntoTheWorkingFolder()
        {
            MakeDevice("Docs/letter.txt");
            string copy = Path.Combine(BrameRexDeviceObject.GetTemporaryWorkingPath, "letter.txt");
            NSEFolder docs = (NSEFolder)Child(Root, "Docs");
            NSEItem[] letter = { Child(docs, "letter.txt") };
            ShellMenu menu = new ShellMenu();
            docs.GetMenuItemsDefault(new GetMenuitemsEventArgs(menu, letter));

            Assert.True(menu.Items[0].DefaultItem);
            docs.OnExecuteMenuItem(new ExecuteMenuitemsEventArgs(menu.Items[0], letter));
            // MakeDevice writes each file's device path as its content.
            Assert.Equal("Docs/letter.txt", File.ReadAllText(copy));
            // Only the ReadOnly bit is masked out, since other attributes may also be set.
            Assert.NotEqual((FileAttributes)0, File.GetAttributes(copy) & FileAttributes.ReadOnly);
        }
    }
}
