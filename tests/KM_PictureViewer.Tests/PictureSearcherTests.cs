/*
 * Checks that PictureSearcher matches the given extensions regardless of case, enters subfolders
 * only while SearchSubFolder is set, and does not add a picture twice when the same folder is
 * searched again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using KM_PictureViewer.Common.Model;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class PictureSearcherTests
    {
        static readonly string[] Extensions = { ".jpg", ".png" };

        [Fact]
        public void SearchFindsTheListedExtensionsInAnyCaseAndEntersSubfoldersOnlyWhenAsked()
        {
            using (TestSettings settings = new TestSettings())
            {
                string folder = settings.MakeFolder("pictures", "a.JPG", "b.png", "c.gif", "d.txt");
                settings.MakeFolder(Path.Combine("pictures", "sub"), "e.jpg");

                PictureSearcher searcher = new PictureSearcher(Extensions, false);
                searcher.ClearPictures();
                searcher.Search(folder);
                Assert.Equal(new[] { "a.JPG", "b.png" }, searcher.Pictures.Values.Select(p => p.FileName));

                searcher.SearchSubFolder = true;
                searcher.Search(folder);
                // A second search of the same folder must still leave exactly three entries.
                searcher.Search(folder);
                Assert.Equal(new[] { "a.JPG", "b.png", "e.jpg" }, searcher.Pictures.Values.Select(p => p.FileName).OrderBy(n => n));

                SortedList<object, Picture> selected;
                searcher.Search(folder, Extensions, out selected);
                // SearchSubFolder is still true, yet this overload is expected to return only the
                // two top-level pictures, not sub/e.jpg.
                Assert.Equal(new[] { "a.JPG", "b.png" }, selected.Values.Select(p => p.FileName));
            }
        }
    }
}
