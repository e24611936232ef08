// The jobs of BrightErrosLed through its form and Controller, on the desktop that tests/run starts.
// No test opens a dialog or a message box: the form is given what its file dialogs would have given it.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Xunit;

namespace BrightErrorsLed.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test shows its own form. The static
    /// fields of BrightErrosLed that the tests assign directly (MyNewBitmap, MyOriginalBitmap,
    /// Diff, DiffAbs, LightnessIntensity) are not reset here.
    /// </summary>
    public class BrightErrosLedTests : IDisposable
    {
        /// <summary>
        /// All grid counts, image sizes and pixel positions below are derived from the primary
        /// screen's size.
        /// </summary>
        private readonly Rectangle screen = Screen.PrimaryScreen.Bounds;
        private readonly BrightErrosLed form;

        public BrightErrosLedTests()
        {
            // Continuations of the form's awaits are posted to this context, so they run on this
            // thread only when Pump calls Application.DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new BrightErrosLed();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void StartOpensTheMainWindow()
        {
            Assert.Equal("BrightErrosLed", form.Text);
            Assert.True(form.Visible);
        }

        [Fact]
        public void OpenedImageIsResizedToTheScreenEvenWithoutAResolution()
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.FromArgb(200, 100, 50));
                bitmap.Save(stream, ImageFormat.Bmp);
            }
            var bytes = stream.ToArray();
            // Bytes 38 to 45 are the two 4-byte resolution fields of the BMP info header, which
            // follow the 14-byte file header and its first 24 bytes.
            Array.Clear(bytes, 38, 8); // the BMP names no pixels per metre

            var image = new Image<Bgr, byte>(new Controller().Resize(new Bitmap(new MemoryStream(bytes)), screen.Width, screen.Height));

            Assert.Equal(screen.Size, image.Size);
            // The indexer takes the row first. A solid RGB(200, 100, 50) must come back as blue
            // 50, green 100 and red 200, because interpolation at the centre only sees that one
            // colour.
            var pixel = image[screen.Height / 2, screen.Width / 2];
            Assert.Equal(new[] { 50.0, 100.0, 200.0 }, new[] { pixel.Blue, pixel.Green, pixel.Red });
        }

        [Fact]
        public void OkTakesAClusterSizeThatDividesTheScreen()
        {
            // Show Lines stays disabled until OK has accepted a cluster size.
            Assert.False(Find<Button>("ShowLinesBtn").Enabled);
            SetClusters("64");
            Assert.True(Find<Button>("ShowLinesBtn").Enabled);
        }

        [Fact]
        public void ShowLinesFillsTheLineListsOnPaint()
        {
            Open(200);
            SetClusters("32"); // a finer grid first: none of its lines may stay in the lists
            Find<Button>("ShowLinesBtn").PerformClick();
            // There is one horizontal segment per cluster column on each inner row boundary. For a
            // 1024×768 screen with 32-pixel clusters, that is (24 - 1) × 32 = 736.
            Pump(() => Find<ComboBox>("HorizontalLinesBox").Items.Count == (screen.Height / 32 - 1) * (screen.Width / 32));

            ShowGrid();
            // The count must equal the 64-pixel figure exactly: for 1024×768, (12 - 1) × 16 = 176
            // horizontal and (16 - 1) × 12 = 180 vertical. Any 32-grid line left in the lists
            // would break the equality.
            Pump(() => Find<ComboBox>("HorizontalLinesBox").Items.Count == (screen.Height / 64 - 1) * (screen.Width / 64));
            Assert.Equal((screen.Width / 64 - 1) * (screen.Height / 64), Find<ComboBox>("VerticalLinesBox").Items.Count);
        }

        [Fact]
        public void GridColourButtonsSetThePen()
        {
            Find<Button>("GreenBtn").PerformClick();
            Assert.Equal(Color.Green, Field<Pen>(form, "MyPen").Color);
            Find<Button>("DefaultColorBtn").PerformClick();
            // The default pen colour is translucent, with alpha 90.
            Assert.Equal(Color.FromArgb(90, 20, 20, 10), Field<Pen>(form, "MyPen").Color);
        }

        [Fact]
        public void BrightnessBarChangesTheLightnessOfTheChosenSegmentOnly()
        {
            ShowGrid();
            Find<ComboBox>("HorizontalLinesBox").SelectedIndex = 4; // y = 63 and 64, x = 256 .. 319

            Scroll(-120);
            Assert.Equal("-120", Find<Label>("BrightnessValue").Text);
            // Grey 200 minus 120 gives 80 on both rows of the segment. Row 65, and x = 250 to the
            // left of x = 256, keep 200.
            Assert.Equal(80, Shown(290, 64));
            Assert.Equal(80, Shown(290, 63));
            Assert.Equal(200, Shown(290, 65));
            Assert.Equal(200, Shown(250, 64));

            Scroll(120);
            // The result is 255 rather than 80 + 120 = 200, which shows the new value is applied
            // to the original 200 and is not stacked on the previous change.
            Assert.Equal(255, Shown(290, 64)); // 200 + 120 saturates
        }

        [Fact]
        public void FullScreenShowsOnlyThePictureUntilADoubleClick()
        {
            form.Activate();
            // The loop is pumped until Windows reports the form as active, and only then is full
            // screen requested.
            Pump(() => Form.ActiveForm == form);

            Find<Button>("FullScreenBtn").PerformClick();
            Assert.Equal(DockStyle.Fill, Find<PictureBox>("MainScreen").Dock);
            Assert.False(Find<Button>("OpenBtn").Visible);

            // The double-click handler is private, so it is called by reflection with the form as
            // sender.
            Invoke(form, "MainScreen_DoubleClick", form, EventArgs.Empty);
            Assert.Equal(DockStyle.None, Find<PictureBox>("MainScreen").Dock);
            Assert.True(Find<Button>("OpenBtn").Visible);
        }

        [Fact]
        public void VideoGetsTheSavedChangesOnEveryFrame()
        {
            var points = SegmentPoints();
            BrightErrosLed.MyOriginalBitmap = Grey(60, screen.Width, screen.Height);
            // The working image is the grey-60 original plus the change that SetLineBrightness
            // returns for +100 on the segment.
            BrightErrosLed.MyNewBitmap = BrightErrosLed.MyOriginalBitmap + Wait(new Controller().SetLineBrightness(100, BrightErrosLed.MyOriginalBitmap.Bitmap, points));
            BrightErrosLed.LightnessIntensity = 100;
            var target = Path.Combine(Path.GetTempPath(), "BrightErrosLed-remastered.avi");
            var writer = new VideoWriter(target, VideoWriter.Fourcc('X', 'V', 'I', 'D'), 5, screen.Size, true);

            // RemakeVideo is private. It gets a 32×24 grey-60 clip, the writer, a Progress whose
            // reports go nowhere, and linear interpolation.
            Invoke(new Controller(), "RemakeVideo", new Capture(Video(60)), writer, new Progress<int>(), Inter.Linear);
            // The writer is disposed before reading, so the output file is complete.
            writer.Dispose();

            var output = new Capture(target);
            Assert.Equal(5, output.GetCaptureProperty(CapProp.Fps));
            int frames = 0;
            for (Mat frame; (frame = output.QueryFrame()) != null; frames++)
            {
                var image = frame.ToImage<Bgr, byte>();
                Assert.Equal(screen.Size, image.Size);
                // The segment should read about 160 (60 + 100), while row 80 stays near 60. The
                // ranges allow for lossy encoding.
                Assert.InRange(image[64, 290].Green, 140, 180); // 60 made 100 lighter
                Assert.InRange(image[80, 290].Green, 50, 70);
            }
            // Frames are counted so that an empty output file fails the test.
            Assert.True(frames > 0);
        }

        [Fact]
        public void PlayedFramesCarryTheLineCorrection()
        {
            var points = SegmentPoints();
            // DiffAbs is set to a black image of screen size.
            BrightErrosLed.DiffAbs = new Image<Bgr, byte>(screen.Width, screen.Height);
            var video = new Capture(Video(200));

            BrightErrosLed.LightnessIntensity = 120;
            // Diff is the +120 change computed on grey 128, and it is applied to the next frame of
            // the grey-200 clip.
            BrightErrosLed.Diff = Wait(new Controller().SetLineBrightness(120, Grey(128, screen.Width, screen.Height).Bitmap, points));
            var frame = Wait((Task<Bitmap>)Invoke(form, "GetNextRemasteredFrameAsync", video));
            Assert.Equal(255, frame.GetPixel(290, 64).G); // 200 + 120 saturates
            Assert.InRange(frame.GetPixel(290, 80).G, 190, 210);

            BrightErrosLed.LightnessIntensity = -255;
            // The second frame comes from the same capture, with Diff recomputed for -255 on
            // white.
            BrightErrosLed.Diff = Wait(new Controller().SetLineBrightness(-255, Grey(255, screen.Width, screen.Height).Bitmap, points));
            frame = Wait((Task<Bitmap>)Invoke(form, "GetNextRemasteredFrameAsync", video));
            Assert.Equal(0, frame.GetPixel(290, 64).G); // 200 - 255 saturates
        }

        // What OpenBtn_Click leaves after its dialog, for a grey picture.
        private void Open(int grey)
        {
            // The two Grey calls make two separate bitmaps, so drawing on MyNewBitmap leaves
            // MyOriginalBitmap as it was.
            BrightErrosLed.MyNewBitmap = Grey(grey, screen.Width, screen.Height);
            BrightErrosLed.MyOriginalBitmap = Grey(grey, screen.Width, screen.Height);
            Find<PictureBox>("MainScreen").Image = BrightErrosLed.MyNewBitmap.Bitmap;
        }

        private void SetClusters(string size)
        {
            Find<TextBox>("WidthText").Text = size;
            Find<TextBox>("HeightText").Text = size;
            Find<Button>("OkBtn").PerformClick();
        }

        private void ShowGrid()
        {
            Open(200);
            SetClusters("64");
            Find<Button>("ShowLinesBtn").PerformClick();
            // The lists are filled when the picture is painted, so the loop is pumped until both
            // hold entries.
            Pump(() => Find<ComboBox>("HorizontalLinesBox").Items.Count > 0 && Find<ComboBox>("VerticalLinesBox").Items.Count > 0);
        }

        private Point[] SegmentPoints()
        {
            ShowGrid();
            // HorizontalLines holds nullable entries, and entry 4 must be set, or Value throws.
            return Field<MyLine?[]>(form, "HorizontalLines")[4].Value.getPoints();
        }

        private void Scroll(int value)
        {
            // The previous image is kept so that the wait can tell when the handler has replaced
            // it.
            var shown = Find<PictureBox>("MainScreen").Image;
            Find<TrackBar>("BrightnessIntensity").Value = value;
            // Setting Value does not raise Scroll, so the private handler is invoked directly.
            Invoke(form, "BrightnessIntensity_Scroll", form, EventArgs.Empty);
            Pump(() => Find<PictureBox>("MainScreen").Image != shown);
        }

        private int Shown(int x, int y)
        {
            // The test images are grey, so the green channel stands for all three.
            return ((Bitmap)Find<PictureBox>("MainScreen").Image).GetPixel(x, y).G;
        }

        private T Find<T>(string name) where T : Control
        {
            // The search covers nested controls and takes the first match. An unknown name throws
            // an index error.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static Image<Bgr, byte> Grey(int level, int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.FromArgb(level, level, level));
                return new Image<Bgr, byte>(bitmap);
            }
        }

        // A few tiny frames of one grey.
        private static string Video(int grey)
        {
            // The file name carries the grey level, so clips of different levels do not share a
            // file. A clip of the same level is overwritten.
            var file = Path.Combine(Path.GetTempPath(), "BrightErrosLed-grey" + grey + ".avi");
            // The clip is four 32×24 frames at 5 fps. The code under test has to scale them up to
            // the screen.
            using (var writer = new VideoWriter(file, VideoWriter.Fourcc('D', 'I', 'V', 'X'), 5, new Size(32, 24), true))
                for (int i = 0; i < 4; i++)
                    writer.Write(Grey(grey, 32, 24).Mat);
            return file;
        }

        // The form's awaits come back through its message loop, so it is pumped while waiting.
        private static T Wait<T>(Task<T> task)
        {
            Pump(() => task.IsCompleted);
            // The task has completed, so Result does not block. A faulted task rethrows as
            // AggregateException.
            return task.Result;
        }

        private static void Pump(Func<bool> done)
        {
            // The loop polls every 10 ms for at most 30 seconds and handles pending messages
            // between checks.
            for (var watch = Stopwatch.StartNew(); !done() && watch.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(10))
                Application.DoEvents();
            // A condition that is still false after the timeout fails the test here.
            Assert.True(done());
        }

        private static object Invoke(object target, string method, params object[] args)
        {
            // Only private or internal instance methods are searched. A missing name gives a
            // NullReferenceException, and exceptions from the method come wrapped in
            // TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Only non-public instance fields are searched. A missing name gives a
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
