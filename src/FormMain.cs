/*
 * Shows a looping sequence of downloaded images for one selected page type, with a status line
 * under the image and a touch list for choosing the page type or the language. FormMain_Load sets
 * up the controls and calls InitImage. InitImage clears the frame caches and asks SetImage for
 * frame 0. SetImage starts the BackgroundWorker, whose DoWork loads one frame and, on the UI
 * thread, shows it, caches it and advances m_indexLoop. A one-second timer then shows cached
 * frames or asks for the missing one. Swipes, arrow keys and list taps change m_selectedImage and
 * restart this cycle through InitImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

using ValriTia.WindowsMobile.Framework;
using Valritia.WindowsMobile.Framework;
using mirabyte.Mobile.TouchControls;
using OpenNETCF.ComponentModel;
using System.Linq;

namespace ValriTia.WindowsMobile.UI
{
    public class FormMain : Form
    {
        public string[] Args { get; set; }

        /// <summary>
        /// Which rows the touch list currently holds; touchListBoxPages_ItemClick uses it to decide
        /// whether a tap opens the language list, picks an image type or picks a culture.
        /// </summary>
        private enum TouchPages
        {
            Images=0,
            Language=1,
        }
        /// <summary>
        /// InitImage sets m_networkError to this value. The completion handler shows the page label
        /// only below it, and DoWork shows the failure text only above it.
        /// </summary>
        private const int MAX_NETWORK_ERROR = 3;
        /// <summary>
        /// InitLoop starts the loop timer only while this is true.
        /// </summary>
        private bool m_animated = true;
        private Animation m_animation;
        private readonly Timer m_loopTimer = new Timer();
        /// <summary>
        /// True while DoWork runs; SetImage refuses new requests while it is set.
        /// </summary>
        private bool m_loading = false;
        /// <summary>
        /// Frame index the loop shows or loads next. It starts at 0 after InitImage, and
        /// m_loopTimer_Tick wraps it back to -6.
        /// </summary>
        private int m_indexLoop = 0;
        /// <summary>
        /// Compared with m_mouseUpY on mouse up to tell the drag direction.
        /// </summary>
        private int m_mouseDownY;
        private int m_mouseUpY;
        /// <summary>
        /// Switches to Language when the list's language row is tapped, and back to Images once a
        /// culture is picked.
        /// </summary>
        private TouchPages m_touchPage = TouchPages.Images; // default touch page is radar pages

        /// <summary>
        /// Filled together with m_imageLoopList in DoWork and cleared together with it in
        /// InitImage.
        /// </summary>
        private List<ImageCache> m_imageCacheList = new List<ImageCache>(); //memory cache
        /// <summary>
        /// Frames keyed by Index and ImageType. The timer finds frames here by index, ShowImage
        /// keeps any image listed here alive, and InitImage disposes the entries.
        /// </summary>
        private List<ImageCache> m_imageLoopList = new List<ImageCache>(); //memory image cache for player

        /// <summary>
        /// Folder of the running assembly; every image file is read from its images subfolder.
        /// </summary>
        private readonly string m_appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Kept so the bottom box's Paint handler can redraw the status text each time the box
        /// repaints.
        /// </summary>
        private string m_statusLabel;
        private Font m_statusLabelFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        /// <summary>
        /// Page type now on screen; DoWork drops any frame whose type no longer matches it.
        /// </summary>
        private ImageTypes m_selectedImage;
        /// <summary>
        /// Failed loads since the last success; a successful load resets it to 0.
        /// </summary>
        private int m_networkError = 0;
        /// <summary>
        /// Position in m_pageImages; swipes and arrow keys wrap it at both ends.
        /// </summary>
        private int m_pageIndex= 0;
        /// <summary>
        /// Order in which swipes and arrow keys cycle through page types, taken from
        /// PageBuilder.GetPageImages.
        /// </summary>
        private List<ImageTypes> m_pageImages=new List<ImageTypes>();
        private BackgroundWorker m_worker;

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private PictureBox pictureBoxBottom;
        private PictureBox pictureBoxBackground;
        private TouchListBox touchListBoxPages;
        private PictureBox pictureBoxImage;
        private TitleBar titleBarTouchList;
        private TextBox textBoxDisclaimer;

        /// <summary>
        /// Scales the PNG files in the images folder before anything in the form loads them. Then
        /// wires the keys, the culture and the worker.
        /// </summary>
        public FormMain()
        {
            //Resize all resources according to the actual Screen dpi
            ResizeResources();

            InitializeComponent();

            KeyDown += FormMain_KeyDown;
            // The disclaimer box gets its own handler so Enter can close it while it has focus.
            textBoxDisclaimer.KeyDown+=textBoxDisclaimer_KeyDown;

            // Gives the shared ResourceManager the assembly that called this constructor.
            ResourceManager.Instance.CallingAssembly = Assembly.GetCallingAssembly();

            //default Culture
            My.Application.CurrentCulture = My.Application.DefaultCulture;
            // de-DE replaces the default assigned on the line before and stays the culture in
            // effect for the lines below.
            My.Application.CurrentCulture = new CultureInfo("de-DE");
            // A later culture change rebuilds the menu and reloads the image; see
            // Instance_CultureChanged.
            ResourceManager.Instance.CultureChanged += Instance_CultureChanged;
            m_selectedImage = GetDefaultImage(My.Application.CurrentCulture);
           
            //FormMain
            Text = ResourceManager.Instance.GetString("app_title");
            titleBarTouchList.TitleText = ResourceManager.Instance.GetString("page_select_text");

            //Looping Timer
            m_loopTimer.Tick += m_loopTimer_Tick;
            // The worker is created last; until then SetImage returns early because m_worker is
            // null.
            m_worker = new BackgroundWorker(this);
            m_worker.DoWork += worker_DoWork;
            m_worker.RunWorkerCompleted += worker_RunWorkerCompleted;

        }

       
        /// <summary>
        /// Enter closes the disclaimer when the key reaches the text box itself.
        /// </summary>
        void textBoxDisclaimer_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Enter handled keeps the key from also acting on the form.
            if (e.KeyCode==Keys.Enter)
            {
                textBoxDisclaimer.Hide();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs before the focused control sees the key because KeyPreview is set. Keys are handled
        /// in priority order: an open disclaimer swallows every key and closes on Enter, an open
        /// page list takes navigation keys, and otherwise Down, Up and Enter change the page or
        /// open the list.
        /// </summary>
        void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            //special key intercept
            if (textBoxDisclaimer.Visible)
            {
                if (e.KeyCode==Keys.Enter)
                {
                    textBoxDisclaimer.Hide();
                }
                return;
            }


            if (touchListBoxPages.Visible)
            {
                // With the list open, the arrow keys move the selection or pick or close the list
                // instead of changing the image.
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        touchListBoxPages.SelectedIndex += 1;
                        break;
                    case Keys.Up:
                        touchListBoxPages.SelectedIndex -= 1;
                        break;
                    case Keys.Enter:
                    case Keys.Right:
                        // Uses the list's current selection; touchListBoxPages_ItemClick returns
                        // at once when that is -1.
                        touchListBoxPages_ItemClick(sender, touchListBoxPages.SelectedIndex);
                        break;
                    case Keys.Left:
                        // Closes the list the same way as the title bar's exit button; the null
                        // argument is never read there.
                        titleBarTouchList_RButtonMouseDown(null);
                        break;
                }
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Down calls DisplayNextImage, which steps m_pageIndex backwards, while Up
                    // steps it forwards.
                    DisplayNextImage();
                    break;
                case Keys.Up:
                    DisplayPreviousImage();
                    break;
                case Keys.Enter:
                    // Opens the page list through the same handler as a tap on the status bar.
                    pictureBoxBottom_Click(sender, e);
                    break;

            }

        }

        /// <summary>
        /// Reads the radar_local_type resource string and parses it case-insensitively into
        /// ImageTypes. Enum.Parse throws ArgumentException if the text matches no member.
        /// </summary>
        private ImageTypes GetDefaultImage(CultureInfo cultureInfo)
        {
            var defaultImage = My.Application.GetResourceString("radar_local_type");
            return (ImageTypes)Enum.Parse(typeof(ImageTypes), defaultImage, true);

        }
        
        /// <summary>
        /// Scales every PNG in the images folder by 1 divided by HeightScaleFactor, so a factor of
        /// 2 gives 0.5. The folder is created if missing. resized.txt records the screen height the
        /// files were scaled for. If it reads 320 and the height is still 320, nothing is redone;
        /// any other height scales the files again.
        /// </summary>
        public void ResizeResources()
        {
            //Check if we have already resized for this screen size
            var path = m_appPath + @"/images/resized.txt";
            if (!Directory.Exists(m_appPath + @"/images"))
            {
                Directory.CreateDirectory(m_appPath + @"/images");
            }
            if (File.Exists(path))
            {
                var f = File.OpenText(path);
                var content = f.ReadToEnd();
                f.Close();
                // The marker is compared as exact text with the current height.
                if (content == My.Screen.Height.ToString())
                {
                    return;
                }
            }

            //resize all bitmap resources
            var scale = 1f / My.Screen.HeightScaleFactor;
            var files = Directory.GetFiles(m_appPath + @"/images/", "*.png");
            foreach (var file in files)
            {
                ImageHelper.Resize(file, scale);
            }
            // The marker is written only after every file has been scaled, so a resize that throws
            // leaves the marker as it was.
            var fw = File.CreateText(m_appPath + @"/images/resized.txt");
            fw.Write(My.Screen.Height.ToString());
            fw.Close();
        }

        /// <summary>
        /// Rebuilds the menu so its texts come from the new culture, then restarts loading for the
        /// current page type.
        /// </summary>
        void Instance_CultureChanged(object sender, EventArgs e)
        {
            //just reinit menu only
            InitMenu();

            //reload image
            InitImage();
        }

        /// <summary>
        /// Order matters: InitWait must create m_animation before DisplayWait starts it.
        /// InitPictureBox must size the bottom box before InitImage draws the status text on it.
        /// The timer starts only after the first frame has been requested.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            //set background
            InitBackground();

            //animation
            InitWait();
            DisplayWait();

            InitMenu();

            //This intializes the picture images size and drawing events
            InitPictureBox();

            //This intializes and sets the initial image
            InitImage();

            //Add all pages to list
            InitPages();

            //start Looping
            InitLoop();

            //title bar
            InitTitleBar();
        }

        /// <summary>
        /// The title bar stays hidden until the page list opens; its right button uses the exit
        /// images from the images folder.
        /// </summary>
        private void InitTitleBar()
        {
            titleBarTouchList.Hide();
            
            titleBarTouchList.BackColor = Color.FromArgb(2, 67, 138);

            titleBarTouchList.RightButtonImage = m_appPath + @"/images/button_exit.png";
            titleBarTouchList.RightButtonImageDown = m_appPath + @"/images/button_exit_down.png";
        }

        /// <summary>
        /// Places the loader 35 px left of the screen's centre and a quarter of the way down; a
        /// 240x320 screen gives (85, 80).
        /// </summary>
        private void InitWait()
        {
            m_animation = new Animation();
            m_animation.Image = new Bitmap(m_appPath + @"/images/loader.gif");
            m_animation.Location = new Point(My.Screen.Width / 2 - 35, My.Screen.Height / 4);
            Controls.Add(m_animation);
        }

        /// <summary>
        /// Invoke runs the start on the UI thread, whichever thread calls.
        /// </summary>
        private void DisplayWait()
        {
            Invoke(new System.Action(() =>
            {
                m_animation.StartAnimation(70,200);
            }));
        }

        /// <summary>
        /// Called from the worker's DoWork and again from the completion handler. The Visible check
        /// makes the second call do nothing.
        /// </summary>
        private void HideWait()
        {
            Invoke(new System.Action(() =>
            {
                if (m_animation.Visible)
                {
                    m_animation.StopAnimation();
                    m_animation.Hide();
                    m_animation.Visible = false;
                }
            }));

        }
        
        /// <summary>
        /// Each one-second tick either shows the next cached frame or asks for it to be loaded.
        /// </summary>
        private void InitLoop()
        {
            if (m_animated)
            {
                m_loopTimer.Interval = 1000;   //this is max speed
                m_loopTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Hides the list, hooks its taps and loads the page type order used for swiping.
        /// </summary>
        private void InitPages()
        {
            touchListBoxPages.LicenseKey = "TOUCHCONTROLS-LICENSE-KEY";
            touchListBoxPages.Hide();
            touchListBoxPages.Height = My.Screen.Height - titleBarTouchList.Height;
            touchListBoxPages.ItemClick += touchListBoxPages_ItemClick;

            var builder = new PageBuilder();
            m_pageImages = builder.GetPageImages();
            
        }

        /// <summary>
        /// Only 190 (or 65, or 8) is divided by HeightScaleFactor, not the whole expression. With
        /// height 320 and factor 1, the image is 130 high at top 6, and the status box is 65 high
        /// at top 6+130+8 = 144.
        /// </summary>
        private void InitPictureBox()
        {
            //Image view
            pictureBoxImage.Height = ExtensionHelper.ToInt(My.Screen.Height - 190f / My.Screen.HeightScaleFactor);
            pictureBoxImage.Left = 6;
            pictureBoxImage.Width = My.Screen.Width - 12;
            pictureBoxImage.Top = 6;

            //label view
            pictureBoxBottom.Height = ExtensionHelper.ToInt(65f / My.Screen.HeightScaleFactor);
            pictureBoxBottom.Width = My.Screen.Width;
            pictureBoxBottom.Top = ExtensionHelper.ToInt(pictureBoxImage.Top + pictureBoxImage.Height + 8f / My.Screen.HeightScaleFactor);
            pictureBoxBottom.Left = 0;
            
            // The status text is redrawn from m_statusLabel whenever the box repaints.
            pictureBoxBottom.Paint += pictureBoxBottom_Paint;
            touchListBoxPages.Height = My.Screen.Height - pictureBoxBottom.Top;
            
        }

        /// <summary>
        /// Resets everything for a new page type. The error counter is set to MAX, so no label
        /// replaces "please wait" until a frame loads. If the worker is still busy, the SetImage
        /// call does nothing; the next timer tick then finds no cached frame 0 and asks again.
        /// </summary>
        private void InitImage()
        {
            m_networkError = MAX_NETWORK_ERROR;
            m_indexLoop = 0;
            m_loading = false;
            // The dropped frames are released, except the one still shown until the new page's
            // first frame replaces it.
            foreach (var cache in m_imageLoopList.Where(i => i.CachedImage != pictureBoxImage.Image))
            {
                // Frames are disposed before the lists are cleared, while their references are
                // still reachable.
                cache.CachedImage.Dispose();
            }
            m_imageCacheList.Clear();
            m_imageLoopList.Clear();
            SetImage(m_indexLoop, m_selectedImage);

            SetStatus(My.Application.GetResourceString("please_wait"));
            DisplayWait();
            
        }

        /// <summary>
        /// Allows at most one load at a time. A request made while the worker is missing, loading
        /// or busy is dropped, not queued; the timer asks again on its next tick.
        /// </summary>
        private void SetImage(int indexLoop, ImageTypes imageType)
        {
            if (m_worker == null)
            {
                return;
            }
            if (m_loading)
            {
                return;
            }
            if (m_worker.IsBusy)
            {
                return;
            }
            var helper = new ImageHelper(indexLoop, imageType);
            m_worker.RunWorkerAsync(helper);
             
        }

        //called when loopimage is ready at all
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The label appears only after a load has succeeded since the last InitImage. The key
            // is the lowercased type name plus _label, so RADAR_NL gives radar_nl_label.
            if (m_networkError < MAX_NETWORK_ERROR)
            {
                SetStatus(My.Application.GetResourceString(m_selectedImage.ToString().ToLower() + "_label"));
                HideWait();
                
            }
        }

       
        /// <summary>
        /// Runs on the worker thread. A null image from LoadImage counts as a failure. A non-null
        /// image resets the counter and is handed to the UI thread. m_loading stays true until that
        /// handoff is finished.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_loading = true;
            var helper = e.Argument as ImageHelper;
            if (helper != null)
            {
                var image = helper.LoadImage();
                if (image == null)
                {
                    m_networkError++;
                }

               //virtual=memory images
                if (image != null)
                {
                    m_networkError = 0;
                    // Invoke blocks the worker until the UI thread has shown and cached the frame,
                    // so m_loading covers that step too.
                    Invoke(new System.Action(() =>
                    {
                        // Ignores a frame that arrives after the user switched to another page
                        // type. The lists and the index are only touched here, on the UI thread.
                        if (helper.ImageType == m_selectedImage)
                        {
                            ShowImage(image);
                            // Matching on both index and type keeps a frame that was requested
                            // twice from being cached twice.
                            var first = m_imageLoopList.FirstOrDefault(i => i.Index == helper.Index && i.ImageType== helper.ImageType);
                            if (first == null)
                            {
                                m_imageCacheList.Add(new ImageCache(image,helper.ImageType));
                            
                                m_imageLoopList.Add(new ImageCache(
                                    image,
                                    helper.ImageType,
                                    helper.Index));
                            }

                            // A frame requested before InitImage reset the loop does not advance it.
                            if (helper.Index == m_indexLoop)
                            {
                                // After InitImage the index is 0, so frame 0 arriving moves it to
                                // 1 and the next tick looks for frame 1.
                                m_indexLoop++;
                            }
                        }
                        else
                        {
                            // A dropped frame was neither shown nor cached, so nothing else holds
                            // it.
                            image.Dispose();
                        }
                    }));
                   
                }
            }

            m_loading = false;
            HideWait();
            // After InitImage the counter is 3, so a single failure makes it 4 and shows the
            // failure text. After a success it is 0, so four failures in a row are needed.
            if (m_networkError > MAX_NETWORK_ERROR)
            {
                SetStatus(My.Application.GetResourceString("networkfailure"));
                
            }
        }

        /// <summary>
        /// Draws at (6, 6) in white, the same spot SetStatus uses for top-left text.
        /// </summary>
        private void pictureBoxBottom_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(m_statusLabel, m_statusLabelFont, Brushes.White, 6, 6);
        }

        /// <summary>
        /// Hides the cursor and stretches the background across the form behind every other
        /// control.
        /// </summary>
        private void InitBackground()
        {
            Cursor.Hide();
            pictureBoxBackground.Dock = DockStyle.Fill;
            pictureBoxBackground.SendToBack();//set it to the back in case anything got hidden
        }


        /// <summary>
        /// Clears and rebuilds the menu so a culture change can refresh its texts. The second
        /// top-level item holds the exit, disclaimer and pages entries. Its caption Menu is a fixed
        /// string, not a resource.
        /// </summary>
        private void InitMenu()
        {
            mainMenu.MenuItems.Clear(); // start new
            mainMenu.MenuItems.Add(new MenuItem { Text = "" });
            mainMenu.MenuItems.Add(new MenuItem { Text = "Menu" });
            MenuItem menuItem = new MenuItem { Text = My.Application.GetResourceString("exit_menu_text") };
            menuItem.Click += new EventHandler(menuExit_Click);
            // Index 1 is the Menu item added just above.
            mainMenu.MenuItems[1].MenuItems.Add(menuItem);

            //disclimer function
            MenuItem menuDisclaimerItem = new MenuItem { Text = My.Application.GetResourceString("disclaimer_menu_text") };
            menuDisclaimerItem.Click += new EventHandler(menuDisclaimer_Click);
            mainMenu.MenuItems[1].MenuItems.Add(menuDisclaimerItem);

            //radar pages
            MenuItem menuPagesItem = new MenuItem { Text = My.Application.GetResourceString("pages_menu_text") };
            menuPagesItem.Click += new EventHandler(menuPages_Click);
            mainMenu.MenuItems[1].MenuItems.Add(menuPagesItem);

            Menu = mainMenu;

        }
        
        /// <summary>
        /// Lays the read-only text over the image area and focuses it so Enter reaches its own
        /// KeyDown handler.
        /// </summary>
        private void menuDisclaimer_Click(object sender, EventArgs e)
        {
            //show the text box
            textBoxDisclaimer.Bounds = pictureBoxImage.Bounds;
            textBoxDisclaimer.Show();
            textBoxDisclaimer.Focus();
        }

        /// <summary>
        /// Goes through the status bar's click handler, so an open disclaimer is only closed and
        /// the list is not opened.
        /// </summary>
        private void menuPages_Click(object sender, EventArgs e)
        {
            pictureBoxBottom_Click(sender, e);
        }
        private void SetStatus(string text)
        {
            m_statusLabel = text;
            var gr = pictureBoxBottom.CreateGraphics(); //Is not accessible from Picturebox's paint event since the image will be refreshed.
            DrawLabel(text, m_statusLabelFont, ContentAlignment.TopLeft, 6, 6, gr);
            gr.Dispose();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. TopCenter centres on the form width: width 240 and
        /// text width 100 give x 70. TopRight aligns to the right edge of the clip bounds. Any
        /// other alignment only refreshes the box.
        /// </summary>
        private void DrawLabel(string text, Font font, ContentAlignment alignment, int marginLeft, int marginTop,Graphics grx )
        {
            Invoke(new System.Action(() =>
            {
                // Refresh repaints the box first, so the text drawn next lands on top of the fresh
                // paint instead of being wiped by it.
                pictureBoxBottom.Refresh();
                if (alignment==ContentAlignment.TopLeft)
                {
                    grx.DrawString(text, font, Brushes.White, marginLeft, marginTop);
                    return;
                }
                if (alignment == ContentAlignment.TopCenter)
                {
                    SizeF strSize= grx.MeasureString(text,font);  
                    var x= Width/2 - (int)strSize.Width/2 ;       
                    var rectSize = new Rectangle(x, 0, (int)strSize.Width, (int)strSize.Height);
                    grx.DrawString(text, font, Brushes.White, rectSize);
                    return;
                }
                if (alignment == ContentAlignment.TopRight)
                {
                    SizeF strSize= grx.MeasureString(text,font);  
                    var width=(int)grx.ClipBounds.Width-(int)strSize.Width;
                    var rectSize = new Rectangle(width, 0, (int)strSize.Width, (int)strSize.Height);
                    grx.DrawString(text, font, Brushes.White, rectSize);
                    return;
                }

            }));
            
        }


        private void menuExit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            m_mouseDownY = e.Y;
        }

        /// <summary>
        /// Dragging down (up Y greater than down Y) calls DisplayNextImage, and dragging up calls
        /// DisplayPreviousImage. A tap with equal Y changes nothing. The timer is off during the
        /// change.
        /// </summary>
        private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            m_loopTimer.Enabled = false;
            m_mouseUpY = e.Y;
            
            if (m_mouseUpY > m_mouseDownY)
            {
                DisplayNextImage();
                
            }
            if(m_mouseUpY < m_mouseDownY)
            {
                DisplayPreviousImage();
            }
            m_loopTimer.Enabled = true;
        }

        /// <summary>
        /// Steps m_pageIndex forward and wraps past the end: with 5 types, index 4 becomes 0. The
        /// wait image is shown, loading restarts, and the new page slides in from below.
        /// </summary>
        private void DisplayPreviousImage()
        {
            m_pageIndex++;
            if (m_pageIndex >= m_pageImages.Count)
            {
                m_pageIndex= 0;
            }
            m_selectedImage = m_pageImages[m_pageIndex];
            Invoke(new System.Action(() =>
            {
                // The wait image is shown before InitImage, so the old loop frame is no longer the
                // displayed image. InitImage therefore disposes every old frame, and ShowImage
                // disposes none of them.
                ShowImage(GetWaitImage(m_selectedImage));
            }));
            InitImage();
            ShiftImage(pictureBoxImage,"up");
        }

       
        /// <summary>
        /// Steps m_pageIndex backwards and wraps below zero: index 0 becomes Count-1. The wait
        /// image is shown, loading restarts, and the new page slides in from above.
        /// </summary>
        private void DisplayNextImage()
        {
            m_pageIndex--;
            if (m_pageIndex < 0)
            {
                m_pageIndex = m_pageImages.Count - 1;
            }
            m_selectedImage = m_pageImages[m_pageIndex];
            Invoke(new System.Action(() =>
            {
                ShowImage(GetWaitImage(m_selectedImage));
            }));
            InitImage();
            ShiftImage(pictureBoxImage,"down");
        }

        /// <summary>
        /// Shows the image and releases the one it replaces, unless the loop cache still holds it.
        /// </summary>
        private void ShowImage(Image image)
        {
            // A replaced image that the loop list still holds stays alive, since the timer may
            // show it again and InitImage disposes loop frames itself.
            var shown = pictureBoxImage.Image;
            pictureBoxImage.Image = image;
            if (shown != null && m_imageLoopList.All(i => i.CachedImage != shown))
            {
                shown.Dispose();
            }
        }

        /// <summary>
        /// Returns a new Bitmap on each call. ShowImage disposes it when replaced, because it never
        /// enters the loop list. LOCAL_AREA types and any other type use the nl wait image.
        /// </summary>
        private Image GetWaitImage(ImageTypes selectedImage)
        {
            switch (selectedImage)
            {
                case ImageTypes.RADAR_NL: return new Bitmap(m_appPath + @"/images/valritia_nl_wait.png");
                case ImageTypes.RADAR_EU: return new Bitmap(m_appPath + @"/images/valritia_eu_wait.png");
                case ImageTypes.RADAR_DE: return new Bitmap(m_appPath + @"/images/valritia_de_wait.png");
                case ImageTypes.RADAR_SCAN: return new Bitmap(m_appPath + @"/images/valritia_scan_wait.png");
                case ImageTypes.SATELLIET_NL: return new Bitmap(m_appPath + @"/images/satelliet_nl_wait.png");
                case ImageTypes.SATELLIET_EU: return new Bitmap(m_appPath + @"/images/satelliet_eu_wait.png");
                case ImageTypes.SATELLIET_DE: return new Bitmap(m_appPath + @"/images/satelliet_de_wait.png");
                case ImageTypes.LOCAL_AREA_1: return new Bitmap(m_appPath + @"/images/valritia_nl_wait.png");
                case ImageTypes.LOCAL_AREA_2: return new Bitmap(m_appPath + @"/images/valritia_nl_wait.png");
                default: return new Bitmap(m_appPath + @"/images/valritia_nl_wait.png");
            }

        }

        /// <summary>
        /// Slides the box in over five steps of a fifth of its height. With height 130 and up, Top
        /// runs 130, 104, 78, 52, 26, 0. Each Refresh paints at once, and the status box is kept in
        /// front.
        /// </summary>
        private void ShiftImage(PictureBox pictureBoxImage,string direction)
        {
            if (direction == "up")
            {
                pictureBoxImage.Top = pictureBoxImage.Height;
                for (int y = pictureBoxImage.Height; y > -1; y -= pictureBoxImage.Height / 5)
                {
                    pictureBoxImage.Top = y;
                    pictureBoxImage.Refresh();
                    pictureBoxBottom.BringToFront();
                }
            }
            if (direction == "down")
            {
                pictureBoxImage.Top = -pictureBoxImage.Height;
                for (int y = -pictureBoxImage.Height; y < 1; y += pictureBoxImage.Height / 5)
                {
                    pictureBoxImage.Top = y;
                    pictureBoxImage.Refresh();
                    pictureBoxBottom.BringToFront();
                }
            }
            // Every slide ends with the box at Top 8.
            pictureBoxImage.Top = 8;
        }


        /// <summary>
        /// Wraps the index before the lookup, then shows the cached frame and advances, or asks for
        /// a load. Radar types run 0 to 6 on the first pass, then -6 to 6 each cycle. Satellite
        /// types run 0, then -6 to 0. The frame is assigned directly, not through ShowImage, so the
        /// replaced frame stays in the cache.
        /// </summary>
        private void m_loopTimer_Tick(object sender, EventArgs e)
        {
            // Matches any type whose lowercased name contains satelliet, such as SATELLIET_NL.
            if (m_selectedImage.ToString().ToLower().Contains("satelliet"))
            {
                if (m_indexLoop == 1)
                {
                    m_indexLoop = -6; // 1=0, 0=-1, -1=-2, -2=-3, -3=-4,
                }
            }
            else
            {
                if (m_indexLoop == 7)
                {
                    m_indexLoop = -6;// 1=0, 0=-1, -1=-2, -2=-3, -3=-4, -4=-5, -5=-6,
                }
            }
            
            //sequential requests that are cached, we don't do multi threaded looping
            var first = m_imageLoopList.FirstOrDefault(i => i.Index == m_indexLoop);
            if (first != null && first.CachedImage != null && first.ImageType == m_selectedImage)
            {
                pictureBoxImage.Image = first.CachedImage;
                m_indexLoop++;
            }
            else
            {
                // When the worker is busy this request is dropped and the next tick asks again.
                SetImage(m_indexLoop, m_selectedImage);  //if it is not in cache, we load it again
            }
            
        }

        /// <summary>
        /// Rebuilds the page rows on every open. The list ends up with the background's bounds,
        /// moved down below the title bar and shortened to the form height minus it.
        /// </summary>
        private void pictureBoxBottom_Click(object sender, EventArgs e)
        {
            //if disclaimer shown, click will hide it.
            if (textBoxDisclaimer.Visible)
            {
                textBoxDisclaimer.Hide();
                return;
            }

            //radar page selection menu
            touchListBoxPages.ItemHeight = ExtensionHelper.ToInt(90f / My.Screen.HeightScaleFactor);
            var builder = new PageBuilder();
            touchListBoxPages.Items.Clear();
            touchListBoxPages.Items.AddRange(builder.GeneratePages().ToArray());
            touchListBoxPages.UpdateList();
            touchListBoxPages.Top = pictureBoxImage.Top;
            touchListBoxPages.Left = pictureBoxImage.Left;
            touchListBoxPages.Bounds = pictureBoxBackground.Bounds;
            touchListBoxPages.Top = titleBarTouchList.Height;
            touchListBoxPages.Height = Height - titleBarTouchList.Height;

            touchListBoxPages.Update();
            titleBarTouchList.Update();
            titleBarTouchList.BringToFront();
            touchListBoxPages.BringToFront();
            touchListBoxPages.Show();
            titleBarTouchList.Show();

        }

        /// <summary>
        /// Handles three cases. The language row swaps in the language rows and leaves the list
        /// open. An image row picks its type. A row in the language page sets the culture and
        /// restarts with that language's initial type and page order.
        /// </summary>
        private void touchListBoxPages_ItemClick(object sender, int selectedIndex)
        {
            // With no row selected there is nothing to pick.
            if (selectedIndex < 0)
            {
                // SelectedIndex is -1 when no row is selected, which happens with Enter or Right
                // from the keyboard.
                return;
            }
            var item = touchListBoxPages.Items[selectedIndex];
            if (m_touchPage == TouchPages.Images && item.Tag as string == "language")
            {
                m_touchPage = TouchPages.Language;
                var builder = new PageBuilder();
                touchListBoxPages.Items.Clear();
                touchListBoxPages.Items.AddRange(builder.GenerateLanguagesPage().ToArray());
                touchListBoxPages.UpdateList(default(SlideAnimator.SlideDirection));
                return;
            }

            // A row whose Tag is not a string gives null here, which is not "language", so its Tag
            // is unboxed as ImageTypes.
            if (m_touchPage == TouchPages.Images
                && item.Tag as string != "language")  // we are in image page
            {
                    m_selectedImage = (ImageTypes)item.Tag;
                    // Later swipes continue from this row's position in m_pageImages.
                    m_pageIndex = selectedIndex;
                    InitImage(); // load new image 
            }
            if (m_touchPage == TouchPages.Language)
            {
                var builder = new PageBuilder();
                // The chosen culture becomes both the current and the default culture.
                My.Application.CurrentCulture = item.Tag as CultureInfo;
                My.Application.DefaultCulture = My.Application.CurrentCulture;
                m_touchPage = TouchPages.Images;// change back to image page
                m_selectedImage = builder.GetInitialImageType();
                m_pageImages = builder.GetPageImages();
                m_pageIndex = 0;
                InitImage();
            }
            touchListBoxPages.Hide();
            titleBarTouchList.Hide();


        }

        /// <summary>
        /// FormMain_KeyDown also calls this, with null, for the Left key.
        /// </summary>
        private void titleBarTouchList_RButtonMouseDown(MouseEventArgs e)
        {
            //hide title bar
            touchListBoxPages.Hide();
            titleBarTouchList.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added first sit in front, so the disclaimer is topmost and the background is at
        /// the back. KeyPreview sends keys to FormMain_KeyDown before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu = new MainMenu();
            this.pictureBoxBottom = new PictureBox();
            this.pictureBoxBackground = new PictureBox();
            this.touchListBoxPages = new TouchListBox();
            this.pictureBoxImage = new PictureBox();
            this.titleBarTouchList = new TitleBar();
            this.textBoxDisclaimer = new TextBox();
            this.SuspendLayout();
            // 
            // pictureBoxBottom
            // 
            this.pictureBoxBottom.BackColor = Color.Transparent;
            resources.ApplyResources(this.pictureBoxBottom, "pictureBoxBottom");
            this.pictureBoxBottom.Name = "pictureBoxBottom";
            this.pictureBoxBottom.Click += new EventHandler(this.pictureBoxBottom_Click);
            // 
            // pictureBoxBackground
            // 
            resources.ApplyResources(this.pictureBoxBackground, "pictureBoxBackground");
            this.pictureBoxBackground.Name = "pictureBoxBackground";
            // 
            // touchListBoxPages
            // 
            resources.ApplyResources(this.touchListBoxPages, "touchListBoxPages");
            this.touchListBoxPages.Name = "touchListBoxPages";
            this.touchListBoxPages.ShowCategoryIcons = true;
            this.touchListBoxPages.ShowIcons = true;
            this.touchListBoxPages.ShowSubText = true;
            this.touchListBoxPages.SubTextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            this.touchListBoxPages.VerticalAlignment = StringAlignment.Center;
            // 
            // pictureBoxImage
            // 
            resources.ApplyResources(this.pictureBoxImage, "pictureBoxImage");
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.MouseDown += new MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseUp += new MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // titleBarTouchList
            // 
            this.titleBarTouchList.BackColor = Color.RoyalBlue;
            this.titleBarTouchList.BackgroundImage = null;
            resources.ApplyResources(this.titleBarTouchList, "titleBarTouchList");
            this.titleBarTouchList.ForeColor = Color.White;
            this.titleBarTouchList.HorizontalAlignment = StringAlignment.Near;
            this.titleBarTouchList.LeftButtonShow = false;
            this.titleBarTouchList.Name = "titleBarTouchList";
            this.titleBarTouchList.RightButtonShow = true;
            this.titleBarTouchList.SpaceLeft = 10;
            this.titleBarTouchList.TitleText = "";
            this.titleBarTouchList.VerticalAlignment = StringAlignment.Center;
            this.titleBarTouchList.RButtonMouseDown += new TitleBar.OnRButtonMouseDown(this.titleBarTouchList_RButtonMouseDown);
            // 
            // textBoxDisclaimer
            // 
            resources.ApplyResources(this.textBoxDisclaimer, "textBoxDisclaimer");
            this.textBoxDisclaimer.Name = "textBoxDisclaimer";
            this.textBoxDisclaimer.ReadOnly = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBoxDisclaimer);
            this.Controls.Add(this.titleBarTouchList);
            this.Controls.Add(this.pictureBoxImage);
            this.Controls.Add(this.touchListBoxPages);
            this.Controls.Add(this.pictureBoxBottom);
            this.Controls.Add(this.pictureBoxBackground);
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "FormMain";
            this.Load += new EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
        }
    }
}
