/*
 * Tests OptionViewViewModel, the options dialog, against the settings file. It covers what Save
 * writes, what OptionViewModel and a new dialog read back, that Cancel writes nothing, and how the
 * All box follows the six extension boxes. Read opens the file afresh and fails the test when the
 * attribute is missing.
 */
using KM_Factory.Xml;
using KM_PictureViewer.Common;
using KM_PictureViewer.Option;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class OptionTests
    {
        static string Read(string path, string name)
        {
            using (SeekableXmlParser parser = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
            {
                string value;
                Assert.True(parser.GetNodeAttributeString(path, name, out value));
                return value;
            }
        }

        [Fact]
        public void SaveWritesWhatTheDialogSaysAndTheOptionsAreReadBack()
        {
            using (new TestSettings())
            {
                OptionViewViewModel dialog = new OptionViewViewModel();
                dialog.IsChecked_PictureALL = false;
                dialog.IsChecked_Jpeg = false;
                dialog.IsChecked_Bmp = false;
                dialog.IsChecked_Tiff = false;
                dialog.IsChecked_Gif = false;
                dialog.IsChecked_Pan = false;
                dialog.IsChecked_Slide = false;
                dialog.IsChecked_Random = true;
                dialog.IsCheckedSearch = false;
                dialog.IsCheckedNonSearch = true;
                dialog.MaxCountIndex = 5;
                dialog.TimeIndex = 2;
                dialog.Angle = 7;
                dialog.Save();

                // Only Jpg and Png were left checked. Each kept extension is followed by a
                // semicolon, the last one too.
                Assert.Equal(".jpg;.png;", Read("option/picure-list/search", "extensions"));
                Assert.Equal("false", Read("option/picure-list/search", "sub-folder"));
                // Against the default 1;2;3;4, unchecking Pan and Slide dropped 2 and 4, and
                // checking Random added 5.
                Assert.Equal("1;3;5;", Read("option/slide-show/picture-display", "how"));

                OptionViewModel option = new OptionViewModel();
                // The reader splits on semicolons and drops the empty piece after the last one.
                Assert.Equal(new[] { ".jpg", ".png" }, option.Extensions);
                Assert.Equal(new[] { "1", "3", "5" }, option.HowDisplay);
                Assert.Equal(5, option.MaxCountIndex);
                Assert.Equal(2, option.TimeIndex);
                Assert.Equal(7, option.Angle);

                dialog = new OptionViewViewModel();
                Assert.True(dialog.IsCheckedNonSearch);
                Assert.True(dialog.IsChecked_Png);
                Assert.False(dialog.IsChecked_Gif);
                Assert.True(dialog.IsChecked_Zoom);
                Assert.False(dialog.IsChecked_Slide);
                Assert.True(dialog.IsChecked_Random);
                Assert.Equal(7, dialog.Angle);

                dialog.Angle = 3;
                // Cancelling after changing Angle leaves the saved 7 in the file.
                dialog.ButtonCancelCommand.Execute(null);
                Assert.Equal("7", Read("option/slide-show/picture-display", "angle"));
            }
        }

        [Fact]
        public void AllFollowsTheSixExtensionCheckBoxes()
        {
            using (new TestSettings())
            {
                OptionViewViewModel dialog = new OptionViewViewModel();
                Assert.True(dialog.IsChecked_PictureALL);
                // While All is checked, the six boxes are checked and disabled.
                Assert.False(dialog.IsEnabled_Jpg);

                dialog.IsChecked_PictureALL = false;
                // Unchecking All keeps the six boxes checked and only enables them, so unchecking
                // Gif leaves a mix and All becomes null.
                Assert.True(dialog.IsEnabled_Gif);
                dialog.IsChecked_Gif = false;
                Assert.Null(dialog.IsChecked_PictureALL);

                dialog.IsChecked_Jpg = false;
                dialog.IsChecked_Jpeg = false;
                dialog.IsChecked_Bmp = false;
                dialog.IsChecked_Png = false;
                dialog.IsChecked_Tiff = false;
                // With all six unchecked, All follows as false. Checking All checks and disables
                // every box again.
                Assert.False(dialog.IsChecked_PictureALL);

                dialog.IsChecked_PictureALL = true;
                Assert.True(dialog.IsChecked_Tiff);
                Assert.False(dialog.IsEnabled_Tiff);
            }
        }
    }
}
