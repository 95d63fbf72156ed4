/*
 * Drives the whole program through its form: each test opens a RunningProgram, presses keys,
 * raises mouse events or clicks menu items by their text, and asserts on form members read by
 * name. Tests that need frames keep an ImageServerProcess open for their whole body, while the
 * offline test starts without one and opens it later. Results that arrive asynchronously, such as
 * the status text or a new frame, are awaited with RunningProgram.WaitUntil rather than asserted
 * at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using mirabyte.Mobile.TouchControls;
using Valritia.WindowsMobile.Framework;
using ValriTia.WindowsMobile.Framework;
using Xunit;

namespace ValriTia.WindowsMobile.UI.Tests
{
    public class FormMainTests
    {
        [Fact]
        public void StartShowsTheGermanLocalRadarAndLoopsItsFrames()
        {
            using (new ImageServerProcess())
            using (var program = new RunningProgram())
            {
                Assert.Equal("ValriTia", program.Form.Text);
                // The starting page is the German Valritia page, and its label reaches the status
                // only once a frame has loaded.
                Assert.Equal(ImageTypes.ValritiaDuitsland, program.Get<ImageTypes>("m_selectedImage"));
                RunningProgram.WaitUntil(() => program.Get<string>("m_statusLabel") == "Deutschland valritia");
                var picture = program.Get<PictureBox>("pictureBoxImage");
                // Keeps the frame shown now, so the wait below passes only once the picture box
                // shows another one, which shows that the frames loop.
                var frame = picture.Image;
                RunningProgram.WaitUntil(() => picture.Image != frame);
                // The file under images must hold, as text, the screen height that My.Screen
                // reports.
                Assert.Equal(My.Screen.Height.ToString(), File.ReadAllText("images/resized.txt"));
            }
        }

        [Fact]
        public void KeysAndVerticalDragsMoveThroughThePagesAndWrap()
        {
            using (new ImageServerProcess())
            using (var program = new RunningProgram())
            {
                RunningProgram.WaitUntil(() => program.Get<string>("m_statusLabel") == "Deutschland valritia");
                var picture = program.Get<PictureBox>("pictureBoxImage");
                var frame = picture.Image;
                // Down steps back through the page order and wraps from the first page to the last
                // one, SatellietEuropa.
                program.Key(Keys.Down);
                Assert.Equal(ImageTypes.SatellietEuropa, program.Get<ImageTypes>("m_selectedImage"));
                // The page that was left releases its frames.
                Assert.Throws<ArgumentException>(() => frame.Width);
                // Up steps forward, so it undoes the wrap.
                program.Key(Keys.Up);
                Assert.Equal(ImageTypes.ValritiaDuitsland, program.Get<ImageTypes>("m_selectedImage"));
                // A drag of 200 pixels upward, from y 300 to y 100, moves forward like Up does:
                // from ValritiaDuitsland to ValritiaEuropa.
                program.Raise(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 300, 0));
                program.Raise(picture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                Assert.Equal(ImageTypes.ValritiaEuropa, program.Get<ImageTypes>("m_selectedImage"));

                // A second switch while the first one's frame waits for the UI thread: that frame
                // is not cached for the new page, whose loop starts at its own frame 0.
                var worker = program.Get<OpenNETCF.ComponentModel.BackgroundWorker>("m_worker");
                var switched = false;
                // Retries until the worker is idle, so that the first Down starts a fresh load.
                // The check and both key presses share one Run call, so the completion the worker
                // posts with BeginInvoke cannot run between them.
                RunningProgram.WaitUntil(() =>
                {
                    program.Run(() =>
                    {
                        if (!worker.IsBusy)
                        {
                            program.Key(Keys.Down);
                            RunningProgram.WaitUntil(() => program.Get<int>("m_networkError") == 0);
                            program.Key(Keys.Down);
                            switched = true;
                        }
                    });
                    return switched;
                });
                var loop = program.Get<List<ImageCache>>("m_imageLoopList");
                RunningProgram.WaitUntil(() => loop.Count > 0);
                // The first cached frame must belong to the page switched to last and be its frame
                // 0, not the frame left over from the page that was switched away from.
                Assert.Equal(program.Get<ImageTypes>("m_selectedImage"), loop[0].ImageType);
                Assert.Equal(0, loop[0].Index);
            }
        }

        [Fact]
        public void PageListOpensWithEnterPicksWithKeysAndClosesWithLeft()
        {
            using (var program = new RunningProgram())
            {
                var list = program.Get<TouchListBox>("touchListBoxPages");
                // Enter opens the page list together with its title bar.
                program.Key(Keys.Enter);
                Assert.True(list.Visible && program.Get<TitleBar>("titleBarTouchList").Visible);
                // Down selects the next row, ValritiaEuropa, and Right picks it and closes the
                // list.
                program.Key(Keys.Down);
                program.Key(Keys.Right);
                Assert.False(list.Visible);
                Assert.Equal(ImageTypes.ValritiaEuropa, program.Get<ImageTypes>("m_selectedImage"));
                program.Key(Keys.Enter);
                // Left closes a list that was opened again; only the hiding is checked.
                program.Key(Keys.Left);
                Assert.False(list.Visible);
            }
        }

        [Fact]
        public void LanguageRowSwitchesMenuPagesAndFirstPageToTheChosenLanguage()
        {
            using (var program = new RunningProgram())
            {
                var list = program.Get<TouchListBox>("touchListBoxPages");
                program.Key(Keys.Enter);
                // Pressing Down once per item reaches the last row, the language row, whatever the
                // list's length, because SelectedIndex clamps to the items.
                for (var i = 0; i < list.Items.Count; i++)
                {
                    program.Key(Keys.Down);
                }
                // Enter on the language row fills the list with the languages, and the selected
                // row reads Suomen.
                program.Key(Keys.Enter);
                Assert.Equal("Suomen", list.Items[list.SelectedIndex].Text);
                // Suomen is fifth in GenerateLanguagesPage's order, so two Ups reach the third
                // language, sv-SE, which Enter applies.
                program.Key(Keys.Up);
                program.Key(Keys.Up);
                program.Key(Keys.Enter);
                // The chosen language sets the first page, the menu texts and the page list.
                Assert.Equal(ImageTypes.ValritiaScandinavie, program.Get<ImageTypes>("m_selectedImage"));
                Assert.NotNull(program.MenuItem("Avsluta"));
                Assert.Equal(new[] { ImageTypes.ValritiaScandinavie, ImageTypes.ValritiaEuropa, ImageTypes.SatellietEuropa }, program.Get<List<ImageTypes>>("m_pageImages").ToArray());
            }
        }

        [Fact]
        public void DisclaimerShowsFromTheMenuAndEnterHidesIt()
        {
            using (var program = new RunningProgram())
            {
                var disclaimer = program.Get<TextBox>("textBoxDisclaimer");
                // Menu items are found by their current text, so the German wording is needed
                // here.
                program.Run(() => program.MenuItem("Haftungsausschluss").PerformClick());
                Assert.True(disclaimer.Visible);
                // Enter hides the disclaimer again.
                program.Key(Keys.Enter);
                Assert.False(disclaimer.Visible);
            }
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            using (var program = new RunningProgram())
            {
                // Clicking the exit item must end the program, which Ended reports.
                program.Run(() => program.MenuItem("Beenden").PerformClick());
                Assert.True(program.Ended());
            }
        }

        [Fact]
        public void StatusReadsNetworkFailureWhileTheServerIsDownAndFramesLoadOnceItIsBack()
        {
            using (var program = new RunningProgram())
            {
                // With nothing listening, every load fails and the status shows the German
                // network-failure text.
                RunningProgram.WaitUntil(() => program.Get<string>("m_statusLabel") == "Keine Verbindung");
                using (new ImageServerProcess())
                {
                    // The same program, with no restart, loads frames once the server runs and
                    // shows the page label.
                    RunningProgram.WaitUntil(() => program.Get<string>("m_statusLabel") == "Deutschland valritia");
                }
            }
        }

        [Fact]
        public void ControlExtensionsInvokeRunsOnTheControlsThreadAndSwallowsExceptions()
        {
            using (var program = new RunningProgram())
            {
                var thread = 0;
                // Called from the test thread, Invoke must run the action on the form's thread.
                ControlExtensions.Invoke(program.Form, () => thread = System.Threading.Thread.CurrentThread.ManagedThreadId);
                Assert.Equal(program.ThreadId, thread);
                // An exception in the action must not reach the caller, and a control that was
                // never shown must not throw either.
                ControlExtensions.Invoke(program.Form, () => { throw new InvalidOperationException(); });
                ControlExtensions.Invoke(new Control(), () => { });
            }
        }
    }
}
