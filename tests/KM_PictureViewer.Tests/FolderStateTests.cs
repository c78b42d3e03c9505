/*
 * Tests the two initializers that keep folder-tree state in the settings file:
 * CheckBoxInitializerBase for tri-state checks and ExpandedFolderInitializer for expanded paths.
 * Each test changes state in memory, saves, changes memory again and reads back, so only what
 * reached the file survives.
 */
using System.Linq;
using KM_Factory.Xml;
using KM_PictureViewer.Common;
using KM_PictureViewer.Common.Model;
using KM_PictureViewer.PictureExplorer.Model;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class FolderStateTests
    {
        [Fact]
        public void CheckedFoldersAreSavedAndReadBackWithTheirStates()
        {
            using (new TestSettings())
            {
                CheckBoxInitializerBase initializer = new CheckBoxInitializerBase();
                initializer.GetFolders();
                initializer.AddFolder(@"C:\a", true);
                initializer.AddFolder(@"C:\b", null);
                initializer.AddFolder(@"C:\c", false);
                // Adding C:\a again replaces its state. The asserts expect one entry for it, still
                // first, now false.
                initializer.AddFolder(@"C:\a", false);
                initializer.SaveFolders();

                initializer.Clear();
                // A second instance does the reading, yet the asserts look at the cleared first
                // one, so the test expects the folder list to be shared between instances.
                new CheckBoxInitializerBase().GetFolders();

                Assert.Equal(new[] { @"C:\a", @"C:\b", @"C:\c" }, initializer.CheckedFolders.Select(f => f.FullPath));
                Assert.Equal(new bool?[] { false, null, false }, initializer.CheckedFolders.Select(f => f.State));
                // Compare gives the saved state: null for a mixed folder, and false for a path
                // never recorded.
                Assert.Null(initializer.Compare(@"C:\b"));
                Assert.False(initializer.Compare(@"C:\unknown"));
            }
        }

        [Fact]
        public void CheckedFoldersAreNeitherSavedNorReadWhenUseIsNotTrue()
        {
            using (new TestSettings())
            {
                CheckBoxInitializerBase initializer = new CheckBoxInitializerBase();
                initializer.GetFolders();
                initializer.AddFolder(@"C:\a", true);
                initializer.SaveFolders();
                using (SeekableXmlParser parser = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
                {
                    // Turns the use attribute off directly in the file, after the first save wrote
                    // one folder.
                    parser.SetNodeAttributeString("option/folder-tree/is-checked-folder", "use", "false");
                    parser.Save();
                }

                initializer.GetFolders();
                Assert.Empty(initializer.CheckedFolders);

                initializer.AddFolder(@"C:\b", true);
                initializer.AddFolder(@"C:\c", true);
                initializer.SaveFolders();
                using (SeekableXmlParser parser = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
                {
                    int count;
                    Assert.True(parser.GetNodeAttributeInt("option/folder-tree/is-checked-folder", "count", out count));
                    // The count is still 1 from the first save, so with use off SaveFolders did
                    // not write the two new folders.
                    Assert.Equal(1, count);
                }
            }
        }

        [Fact]
        public void ExpandedFoldersAreSavedAndReadBack()
        {
            using (new TestSettings())
            {
                ExpandedFolderInitializer initializer = new ExpandedFolderInitializer();
                initializer.GetFolders();
                initializer.AddFolder(@"C:\a");
                initializer.AddFolder(@"C:\b");
                initializer.AddFolder(@"C:\c");
                Assert.True(initializer.RemoveFolder(@"C:\b"));
                initializer.SaveFolders();

                initializer.RemoveFolder(@"C:\a");
                // Reading replaces the in-memory set with the file's. The removed C:\a returns,
                // and C:\b, removed before saving, stays gone.
                initializer.GetFolders();

                Assert.True(initializer.Compare(@"C:\a"));
                Assert.False(initializer.Compare(@"C:\b"));
                Assert.True(initializer.Compare(@"C:\c"));
            }
        }
    }
}
