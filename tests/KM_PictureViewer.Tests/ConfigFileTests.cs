/*
 * Inside a TestSettings scope, checks what OptionViewModel reads from the default settings:
 * SubFolder "true", six extensions, display kinds 1 to 4, indexes 3 and 6, and angle 1.
 */
using KM_PictureViewer.Option;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class ConfigFileTests
    {
        [Fact]
        public void DefaultSettingsFileIsWhatTheReadersExpect()
        {
            using (new TestSettings())
            {
                OptionViewModel option = new OptionViewModel();
                Assert.Equal("true", option.SubFolder);
                Assert.Equal(new[] { ".jpg", ".jpeg", ".bmp", ".png", ".tiff", ".gif" }, option.Extensions);
                Assert.Equal(new[] { "1", "2", "3", "4" }, option.HowDisplay);
                Assert.Equal(3, option.MaxCountIndex);
                Assert.Equal(6, option.TimeIndex);
                Assert.Equal(1, option.Angle);
            }
        }
    }
}
