/*
 * Tests that PictureGetter, after a recursive search for .jpg and .png files, hands out pictures
 * one at a time in the chosen order, starts again once the list is used up, and returns null when
 * nothing matched. Each test works in a TestSettings temp folder that is deleted on dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KM_PictureViewer.Common.Model;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class PictureGetterTests
    {
        /// <summary>
        /// Calls GetNext count times and collects the file names, so asking for more names than
        /// there are pictures shows the wrap-around.
        /// </summary>
        static List<string> Next(PictureGetter getter, int count)
        {
            List<string> names = new List<string>();
            for (int i = 0; i < count; i++)
            {
                names.Add(getter.GetNext().FileName);
            }
            return names;
        }

        /// <summary>
        /// Passing true makes the search enter subfolders, which the pictures/x case below relies
        /// on; ClearPictures runs before Search.
        /// </summary>
        static PictureGetter Found(string folder)
        {
            PictureGetter getter = new PictureGetter(new[] { ".jpg", ".png" }, true);
            getter.ClearPictures();
            getter.Search(folder);
            return getter;
        }

        [Fact]
        public void PicturesAreHandedOutInPathOrderAndWrapAround()
        {
            using (TestSettings settings = new TestSettings())
            {
                string folder = settings.MakeFolder("pictures", "b.png", "a.jpg", "c.JPG", "d.gif");

                PictureGetter getter = Found(folder);
                getter.CreatePictureList(PictureGetter.SEQUENCE_PATH, PictureGetter.ASCENDING);
                // d.gif is left out and c.JPG is kept, so extensions match regardless of case; the
                // fourth call gives a.jpg again.
                Assert.Equal(new[] { "a.jpg", "b.png", "c.JPG", "a.jpg" }, Next(getter, 4));

                getter = Found(folder);
                getter.CreatePictureList(PictureGetter.SEQUENCE_PATH, PictureGetter.DESCENDING);
                string[] order = { "a.jpg", "b.png", "c.JPG" };
                int[] indexes = Next(getter, 4).Select(n => Array.IndexOf(order, n)).ToArray();
                for (int i = 1; i < indexes.Length; i++)
                {
                    // (prev + 2) % 3 is one step back in a cycle of three, e.g. index 0 (a.jpg)
                    // must be followed by 2 (c.JPG); only the steps are checked, not which picture
                    // comes first.
                    Assert.Equal((indexes[i - 1] + 2) % 3, indexes[i]);
                }

                // By file name, pictures of the same name in two subfolders are both kept, also
                // when the list is made again.
                settings.MakeFolder(System.IO.Path.Combine("pictures", "x"), "a.jpg");
                getter = Found(folder);
                getter.CreatePictureList(PictureGetter.SEQUENCE_FILE, PictureGetter.ASCENDING);
                Assert.Equal(new[] { "a.jpg", "a.jpg", "b.png", "c.JPG" }, Next(getter, 4));
                getter.CreatePictureList(PictureGetter.SEQUENCE_FILE, PictureGetter.ASCENDING);
                Assert.Equal(new[] { "a.jpg", "a.jpg", "b.png", "c.JPG" }, Next(getter, 4));
            }
        }

        [Fact]
        public void NoPictureFoundGivesNull()
        {
            using (TestSettings settings = new TestSettings())
            {
                PictureGetter getter = Found(settings.MakeFolder("empty", "a.gif"));
                getter.CreatePictureList(PictureGetter.SEQUENCE_PATH, PictureGetter.RANDOM);
                // The folder holds only a.gif, which matches neither extension.
                Assert.Null(getter.GetNext());
            }
        }
    }
}
