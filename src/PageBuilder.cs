/*
 * Builds the TouchListItem lists a touch list box shows: a page list whose items carry an
 * ImageTypes tag, plus a final "language" entry, and a separate list of five language choices
 * tagged with CultureInfo objects. Page captions are read from the framework ResourceManager
 * singleton, and each caption is split at its first space into Text and SubText. Icon paths are
 * all rooted at the directory of the executing assembly, captured once in the constructor.
 * GetInitialImageType and GetPageImages do not cache anything; each call rebuilds the page list
 * and reads the tags from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using mirabyte.Mobile.TouchControls;
using System.Reflection;
using ValriTia.WindowsMobile.Framework;
using Valritia.WindowsMobile.Framework;
using ValriTia.WindowsMobile.UI.Resources;
using System.Globalization;

namespace ValriTia.WindowsMobile.UI
{
    public class PageBuilder
    {
        #region fields
        private string m_appPath;
        #endregion
        #region constructors
        public PageBuilder()
        {
            // Location is the full path of the assembly file; GetDirectoryName strips the file
            // name so only the folder remains.
            m_appPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        #endregion
        #region methods

        /// <summary>
        /// Generates the pages for the TouchListBox
        /// </summary>
        /// <returns></returns>
        public List<TouchListItem> GeneratePages()
        {
            return GenerateValritiaPages(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns the type of the first image for display
        /// </summary>
        /// <returns></returns>
        public Valritia.WindowsMobile.Framework.ImageTypes GetInitialImageType()
        {
            // Rebuilds the full page list just to read the first entry. The list always holds at
            // least four items, so index 0 exists. Its Tag comes from Enum.Parse, so the result
            // depends on the "radar_local_type" resource string.
            List<TouchListItem> pages =  GenerateValritiaPages(CultureInfo.CurrentCulture);
            return (Valritia.WindowsMobile.Framework.ImageTypes)pages[0].Tag;
        }

        /// <summary>
        /// Generates the pages for the TouchListBox
        /// </summary>
        /// <returns></returns>
        public List<TouchListItem> GenerateLanguagesPage()
        {
            // Five fixed entries in the order nl-NL, de-DE, sv-SE, nb-NO, fi-FI. Each Text is
            // hardcoded in its own language rather than read from resources. The Tag holds the
            // matching CultureInfo.
            List<TouchListItem> items = new List<TouchListItem>();
            
            TouchListItem touchListItem = null;

            // nl-NL
            touchListItem = new TouchListItem();
            touchListItem.Text = "Nederlands";
            touchListItem.Tag = CultureInfo.GetCultureInfo("nl-NL");
            touchListItem.ItemIcon = m_appPath + "/images/netherlands.png";
            touchListItem.ShowItemIcon = true;
            items.Add(touchListItem);

            // de-DE
            touchListItem = new TouchListItem();
            touchListItem.Text = "Deutsch";
            touchListItem.Tag = CultureInfo.GetCultureInfo("de-DE");
            touchListItem.ItemIcon = m_appPath + "/images/germany.png";
            touchListItem.ShowItemIcon = true;
            items.Add(touchListItem);

            // sv-SE
            touchListItem = new TouchListItem();
            touchListItem.Text = "Svenska";
            touchListItem.Tag = CultureInfo.GetCultureInfo("sv-SE");
            touchListItem.ItemIcon = m_appPath + "/images/sweden.png";
            touchListItem.ShowItemIcon = true;
            items.Add(touchListItem);

            // nb-NO
            touchListItem = new TouchListItem();
            touchListItem.Text = "Norsk";
            touchListItem.Tag = CultureInfo.GetCultureInfo("nb-NO");
            touchListItem.ItemIcon = m_appPath + "/images/norway.png";
            touchListItem.ShowItemIcon = true;
            items.Add(touchListItem);

            // fi-FI
            touchListItem = new TouchListItem();
            touchListItem.Text = "Suomen";
            touchListItem.Tag = CultureInfo.GetCultureInfo("fi-FI");
            touchListItem.ItemIcon = m_appPath + "/images/finland.png";
            touchListItem.ShowItemIcon = true;
            items.Add(touchListItem);

            return items;
        }

        /// <summary>
        /// Generates the pages for the TouchListBox
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        private List<TouchListItem> GenerateValritiaPages(CultureInfo culture)
        {
            // Stores the calling assembly on the shared framework ResourceManager before any
            // GetString call below. Because this method is private, that caller is code inside
            // PageBuilder.
            ValriTia.WindowsMobile.Framework.ResourceManager.Instance.CallingAssembly = Assembly.GetCallingAssembly();

            List<TouchListItem> items = new List<TouchListItem>();
            
            TouchListItem touchListItem = null;

            touchListItem = new TouchListItem();
            touchListItem.Text = GetText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("radar_local_text"));
            touchListItem.SubText = GetSubText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("radar_local_text"));
            touchListItem.ItemIcon = m_appPath + "/images/valritia.png";
            touchListItem.ShowItemIcon = true;
            // The local radar type is not fixed; it is parsed case-insensitively from a resource
            // string. Enum.Parse throws if that string is null or names no ImageTypes member, and
            // the exception escapes to every caller.
            touchListItem.Tag = Enum.Parse(typeof(Valritia.WindowsMobile.Framework.ImageTypes), ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("radar_local_type"), true);
            items.Add(touchListItem);

            touchListItem = new TouchListItem();
            touchListItem.Text = GetText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("radar_europe_text"));
            touchListItem.SubText = GetSubText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("radar_europe_text"));
            touchListItem.ItemIcon = m_appPath + "/images/valritia.png";
            touchListItem.ShowItemIcon = true;
            // Europe radar always gets the fixed ValritiaEuropa tag, whatever the culture.
            touchListItem.Tag = Valritia.WindowsMobile.Framework.ImageTypes.ValritiaEuropa;
            items.Add(touchListItem);

            // NL
            if (CultureInfo.CurrentCulture.Name == "nl-NL")
            {
                // Only when CultureInfo.CurrentCulture.Name is exactly "nl-NL" is a local
                // satellite page inserted as the third item. The comparison is an ordinal string
                // match, so "nl-BE" does not qualify.
                touchListItem = new TouchListItem();
                touchListItem.Text = GetText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_local_text"));
                touchListItem.SubText = GetSubText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_local_text"));
                touchListItem.ItemIcon = m_appPath + "/images/satelliet.png";
                touchListItem.ShowItemIcon = true;
                touchListItem.Tag = Valritia.WindowsMobile.Framework.ImageTypes.SatellietNederland;
                items.Add(touchListItem);
            }

            // DE
            if (CultureInfo.CurrentCulture.Name == "de-DE")
            {
                // Same rule for "de-DE" with the SatellietDuitsland tag. At most one of these two
                // branches can run, so the list has four items, or five for nl-NL or de-DE.
                touchListItem = new TouchListItem();
                touchListItem.Text = GetText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_local_text"));
                touchListItem.SubText = GetSubText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_local_text"));
                touchListItem.ItemIcon = m_appPath + "/images/satelliet.png";
                touchListItem.ShowItemIcon = true;
                touchListItem.Tag = Valritia.WindowsMobile.Framework.ImageTypes.SatellietDuitsland;
                items.Add(touchListItem);
            }

            touchListItem = new TouchListItem();
            touchListItem.Text = GetText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_europe_text"));
            touchListItem.SubText = GetSubText(ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("satellite_europe_text"));
            touchListItem.ItemIcon = m_appPath + "/images/satelliet.png";
            touchListItem.ShowItemIcon = true;
            // Europe satellite always follows any local satellite page, keeping the two satellite
            // entries adjacent.
            touchListItem.Tag = Valritia.WindowsMobile.Framework.ImageTypes.SatellietEuropa;
            items.Add(touchListItem);

            touchListItem = new TouchListItem();
            // The language entry keeps its full text unsplit and has no icon.
            touchListItem.Text = ValriTia.WindowsMobile.Framework.ResourceManager.Instance.GetString("language_text");
            // A string Tag rather than an ImageTypes value marks this entry as not being an image
            // page. GetPageImages filters on exactly that type test.
            touchListItem.Tag = "language";
            items.Add(touchListItem);

            return items;
        }

        /// <summary>
        /// extracts first part of string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string GetText(string text)
        {
            // Without a space the whole text is the title. For example, "Europa regen radar"
            // yields "Europa". A null text throws on Contains.
            if (!text.Contains(" "))
            {
                return text;
            }
            else
            {
                return text.Split(" ".ToCharArray()).FirstOrDefault();
            }
        }

        /// <summary>
        /// extracts last part of string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string GetSubText(string text)
        {
            if (!text.Contains(" "))
            {
                // With no space there is no subtitle, so an empty string is returned rather than
                // null.
                return "";
            }
            else
            {
                // Drops the first token and rejoins the rest with single spaces, so "Europa regen
                // radar" gives "regen radar". Consecutive spaces produce empty tokens, which
                // survive the join; for example, "a  b" gives " b".
                return string.Join(" ", text.Split(" ".ToCharArray()).Skip(1).ToArray());
            }
        }

        /// <summary>
        /// Returns the image types of the pages in list order, excluding the string-tagged language
        /// entry.
        /// </summary>
        internal List<Valritia.WindowsMobile.Framework.ImageTypes> GetPageImages()
        {
            List<TouchListItem> pages = this.GeneratePages();            

            List<Valritia.WindowsMobile.Framework.ImageTypes> result = new List<Valritia.WindowsMobile.Framework.ImageTypes>();
            // Every non-string Tag in the page list is an ImageTypes value, so the cast cannot
            // fail. Under de-DE this yields four types: the parsed local radar type,
            // ValritiaEuropa, SatellietDuitsland and SatellietEuropa.
            result.AddRange(pages.Where(t => !(t.Tag is string)).Select(p => (Valritia.WindowsMobile.Framework.ImageTypes)p.Tag));
            return result;
        }

        #endregion
    }
}
