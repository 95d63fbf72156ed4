/*
 * Checks the Framework pieces without a form: the per-language resource tables, PageBuilder's page
 * and language lists, culture switching, and ImageHelper's loading and resizing.
 * My.Application.CurrentCulture is shared static state, so each test that reads strings first sets
 * the culture it needs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Valritia.WindowsMobile.Framework;
using ValriTia.WindowsMobile.Framework;
using Xunit;

namespace ValriTia.WindowsMobile.UI.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void EveryPageHasItsLabelInEachLanguagesOwnTable()
        {
            var tables = new System.Resources.ResourceManager("ValriTia.WindowsMobile.UI.Resources.Resources", typeof(PageBuilder).Assembly);
            foreach (var name in new[] { "nl-NL", "de-DE", "sv-SE", "nb-NO", "fi-FI" })
            {
                My.Application.CurrentCulture = new CultureInfo(name);
                // tryParents is false, so a label found only by falling back to another table
                // fails the test. nl-NL is checked in the invariant table, which holds Dutch, and
                // de-DE in the de table.
                var table = tables.GetResourceSet(name == "nl-NL" ? CultureInfo.InvariantCulture : new CultureInfo(name).Parent, true, false);
                foreach (var page in new PageBuilder().GetPageImages())
                {
                    Assert.NotNull(table.GetString(page.ToString().ToLower() + "_label"));
                }
            }
        }

        [Fact]
        public void PageListEndsWithTheLanguageRowThatGetPageImagesLeavesOut()
        {
            My.Application.CurrentCulture = new CultureInfo("nl-NL");
            var builder = new PageBuilder();
            var pages = builder.GeneratePages();
            // The last row is the language row, tagged with a string, and every other row is
            // tagged with its page.
            Assert.Equal("language", pages.Last().Tag);
            Assert.Equal("Taal", pages.Last().Text);
            Assert.Equal(pages.Take(pages.Count - 1).Select(p => (ImageTypes)p.Tag), builder.GetPageImages());
            Assert.Equal(new[] { "nl-NL", "de-DE", "sv-SE", "nb-NO", "fi-FI" }, builder.GenerateLanguagesPage().Select(p => ((CultureInfo)p.Tag).Name));
        }

        [Fact]
        public async Task SettingTheCultureChangesWhatIsReadOnEveryThreadAndRaisesCultureChangedOnce()
        {
            var raised = 0;
            EventHandler handler = (sender, e) => raised++;
            // Dutch is set before subscribing, so only the Finnish set is counted.
            My.Application.CurrentCulture = new CultureInfo("nl-NL");
            Assert.Equal(ImageTypes.ValritiaNationaalNL, new PageBuilder().GetInitialImageType());
            ResourceManager.Instance.CultureChanged += handler;
            My.Application.CurrentCulture = new CultureInfo("fi-FI");
            ResourceManager.Instance.CultureChanged -= handler;
            Assert.Equal(1, raised);
            Assert.Equal(ImageTypes.ValritiaScandinavie, new PageBuilder().GetInitialImageType());
            // A pool thread reads Finnish too, because GetString passes
            // My.Application.CurrentCulture instead of relying on the thread's culture.
            Assert.Equal("Ei yhteyttä", await Task.Run(() => My.Application.GetResourceString("networkfailure")));
        }

        [Fact]
        public void LoadImageGetsAFrameFromTheServerAndNullOnAnErrorOrWhenNothingListens()
        {
            var helper = new ImageHelper(-6, ImageTypes.SatellietEuropa);
            using (new ImageServerProcess())
            {
                Assert.NotNull(helper.LoadImage());
                // Index 7 matches the server's path pattern but lies outside -6 to 6, so the
                // server answers 404, and the exception WebClient throws becomes null.
                Assert.Null(new ImageHelper(7, ImageTypes.SatellietEuropa).LoadImage());
            }
            // Once the server block has closed, nothing listens, and the same helper returns null.
            Assert.Null(helper.LoadImage());
        }

        [Fact]
        public void ResizeScalesTheFileInPlaceKeepingItsFormat()
        {
            var file = Path.GetTempFileName();
            using (var bitmap = new Bitmap(100, 60))
            {
                bitmap.Save(file, ImageFormat.Png);
            }
            // Scaling 100 by 60 by 0.5 gives 50 by 30. Resize disposes the source before saving
            // because Image.FromFile keeps the file locked.
            ImageHelper.Resize(file, 0.5f);
            using (var image = Image.FromFile(file))
            {
                Assert.Equal(new Size(50, 30), image.Size);
                Assert.Equal(ImageFormat.Png, image.RawFormat);
            }
            File.Delete(file);
        }
    }
}
