/*
 * Tests that drive the texture editing dialog through LaunchTextureEdit.LaunchTool on a small
 * generated image, then check the file it saves. LaunchTool blocks while the dialog is open, so
 * Launch queues the test's clicks on a WinForms timer that fires inside that wait. The private
 * controls and handlers of Form1 are reached by reflection. Each test gets its own temporary
 * folder, which Dispose deletes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TextureEdit;
using Xunit;

namespace Program.Tests.TextureEditing
{
    public class TextureEditTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test writes into its own fresh
        /// folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "texedit-" + Guid.NewGuid().ToString("N"));
        readonly string original;

        public TextureEditTests()
        {
            Directory.CreateDirectory(folder);
            // The default input is a 40 by 20 ARGB PNG. Tests that need another format call
            // Original again.
            original = Original(PixelFormat.Format32bppArgb, ImageFormat.Png);
        }

        // The test image in a pixel and file format (a JPEG written by Mono carries no resolution).
        string Original(PixelFormat format, ImageFormat type)
        {
            // The file name is built from both format names, so variants made by one test don't
            // overwrite each other in the folder.
            string path = Path.Combine(folder, format + "." + type);
            using (var bitmap = new Bitmap(40, 20, format))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    // The image is a grey (100,100,100) field with a red 5 by 5 block at the
                    // top-left corner. The tests find that block after a transform to prove the
                    // direction of the turn or mirror.
                    g.Clear(Color.FromArgb(100, 100, 100));
                    using (var red = new SolidBrush(Color.FromArgb(250, 0, 0)))
                        g.FillRectangle(red, 0, 0, 5, 5);
                }
                bitmap.Save(path, type);
            }
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        static T Field<T>(Form form, string name)
        {
            // Reads a private instance field of Form1. A wrong name makes GetField return null,
            // and the test then fails with an exception.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Handler(Form form, string name)
        {
            // Setting TrackBar.Value in code does not raise Scroll, so the handler is invoked
            // directly, with the form as sender.
            typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        // Opens the dialog through LaunchTool and plays the user's part once the preview is drawn; closes message boxes.
        bool Launch(string saveAs, Action<Form> user, string image = null)
        {
            var timer = new Timer { Interval = 100 };
            // The tick runs inside the modal loop of LaunchTool and waits until a visible Form1
            // exists.
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Stopping first makes the user's actions run only once, even if they take longer
                // than a tick.
                timer.Stop();
                // Refresh paints the form at once, so the preview is drawn before any button is
                // pressed.
                form.Refresh();
                user(form);
            };
            var boxes = new Timer { Interval = 100, Enabled = true };
            // Every 100 ms this closes any open message box, found by its type name, so an error
            // box can't block LaunchTool from returning.
            boxes.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")?.Close();
            timer.Start();
            try
            {
                // The result is whatever LaunchTool returns. A null image means the default PNG.
                return new LaunchTextureEdit(image ?? original, saveAs, "").LaunchTool();
            }
            finally
            {
                // Both timers are disposed so they can't fire during a later test.
                timer.Dispose();
                boxes.Dispose();
            }
        }

        [Theory]
        [InlineData(PixelFormat.Format32bppArgb)]
        [InlineData(PixelFormat.Format24bppRgb)]
        public void RotateThenOkSavesTheImageTurned(PixelFormat format)
        {
            // The "out" subfolder is never created here, so the assertions pass only if the save
            // creates it.
            string saveAs = Path.Combine(folder, "out", "rotated.png");
            Assert.True(Launch(saveAs, form =>
            {
                Field<Button>(form, "Rotate90Button").PerformClick();
                Field<Button>(form, "button1").PerformClick();
            }, Original(format, ImageFormat.Png)));
            using (var saved = Image.FromFile(saveAs))
            {
                // A 90-degree turn swaps the sides: 40 by 20 becomes 20 by 40.
                Assert.Equal(new Size(20, 40), saved.Size);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, saved.RawFormat);
                // Turned clockwise, a pixel (x, y) moves to (19 - y, x). The block at x 0..4, y
                // 0..4 therefore lands at x 15..19, y 0..4, which contains (17, 2).
                Assert.Equal(250, ((Bitmap)saved).GetPixel(17, 2).R);
            }
        }

        [Fact]
        public void FlipsThenOkSaveTheImageMirrored()
        {
            string saveAs = Path.Combine(folder, "flipped.png");
            Assert.True(Launch(saveAs, form =>
            {
                Field<Button>(form, "XFlipButton").PerformClick();
                Field<Button>(form, "YFlipButton").PerformClick();
                Field<Button>(form, "button1").PerformClick();
            }));
            using (var saved = new Bitmap(saveAs))
                Assert.Equal(250, saved.GetPixel(37, 17).R);
        }

        [Fact]
        public void AJpegWithoutResolutionIsSaved()
        {
            // The input is a 24-bit JPEG. The comment on Original says a JPEG written by Mono
            // carries no resolution, so only the existence of the output is checked.
            string saveAs = Path.Combine(folder, "edited.jpg");
            Assert.True(Launch(saveAs, form =>
            {
                Field<Button>(form, "XFlipButton").PerformClick();
                Field<Button>(form, "button1").PerformClick();
            }, Original(PixelFormat.Format24bppRgb, ImageFormat.Jpeg)));
            Assert.True(File.Exists(saveAs));
        }

        [Fact]
        public void BrightnessSliderBrightensTheSavedJpeg()
        {
            string saveAs = Path.Combine(folder, "bright.jpg");
            Assert.True(Launch(saveAs, form =>
            {
                Field<TrackBar>(form, "BrightnessSlide").Value = 10;
                Handler(form, "BrightnessSlide_Scroll");
                Field<Button>(form, "button1").PerformClick();
            }));
            using (var saved = new Bitmap(saveAs))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, saved.RawFormat);
                // The sampled pixel is grey at 100 before editing. After the brightness change its
                // red channel must exceed 180.
                Assert.True(saved.GetPixel(20, 10).R > 180);
            }
        }

        [Fact]
        public void AnUnreadableTextureClosesTheDialog()
        {
            string broken = Path.Combine(folder, "broken.png");
            File.WriteAllText(broken, "not an image");
            // Text in a .png file can't be decoded, so LaunchTool returns false. Any message box
            // is closed by the box timer.
            Assert.False(Launch(Path.Combine(folder, "unread.png"), form => { }, broken));
        }

        [Fact]
        public void RevertAndCancelSaveNothing()
        {
            string reverted = Path.Combine(folder, "reverted.png");
            Assert.False(Launch(reverted, form =>
            {
                Field<TrackBar>(form, "GammaSlide").Value = 40;
                Handler(form, "GammaSlide_Scroll");
                Field<Button>(form, "RevertButton").PerformClick();
                // Revert must put the gamma slider back to 20. OK after a revert then saves
                // nothing and returns false.
                Assert.Equal(20, Field<TrackBar>(form, "GammaSlide").Value);
                Field<Button>(form, "button1").PerformClick();
            }));
            Assert.False(File.Exists(reverted));

            string cancelled = Path.Combine(folder, "cancelled.png");
            Assert.False(Launch(cancelled, form =>
            {
                Field<Button>(form, "Rotate90Button").PerformClick();
                // button2 is pressed after a rotation, and no file may appear.
                Field<Button>(form, "button2").PerformClick();
            }));
            Assert.False(File.Exists(cancelled));
        }
    }
}
