/*
 * Loads an image scaled to the primary screen's resolution, draws a grid of user-sized clusters
 * over it, and lets the slider brighten or darken one grid segment at a time. MainScreen_Paint
 * both draws the grid and rebuilds the HorizontalLines and VerticalLines segment tables that fill
 * the two combo boxes. The selected segment goes to Controller.SetLineBrightness, whose result
 * becomes Diff. Saving folds Diff into MyNewBitmap and records the total change in DiffAbs. Both
 * static images are then applied to video frames, either during playback or through Controller's
 * remastering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;

namespace BrightErrorsLed
{
    public partial class BrightErrosLed : Form
    {

        /// <summary>
        /// Set by the two combo box handlers, and never both true at once. While either is set,
        /// MainScreen_Paint skips the grid and the slider edits the chosen segment.
        /// ShowLinesBtn_Click clears both.
        /// </summary>
        private bool vertical;
        private bool horizontal;
        private Controller Controller = new Controller();
        /// <summary>
        /// Change from the current slider position, sized to the primary screen. It is added when
        /// LightnessIntensity is non-negative and subtracted otherwise. SaveChBtn_Click replaces it
        /// after folding it into MyNewBitmap.
        /// </summary>
        public static Image<Bgr, byte> Diff = new Image<Bgr, byte>(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        /// <summary>
        /// Absolute difference between MyOriginalBitmap and MyNewBitmap as of the last save.
        /// Playback applies it to every frame together with Diff.
        /// </summary>
        public static Image<Bgr, byte> DiffAbs = new Image<Bgr, byte>(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        /// <summary>
        /// Set to true when the user confirms the Cancel prompt. This form only sets it and never
        /// reads or resets it.
        /// </summary>
        public static bool Cancel = false;
        /// <summary>
        /// Positions in VerticalLines and HorizontalLines, taken directly from the combo boxes'
        /// SelectedIndex.
        /// </summary>
        private int indexVertical;
        private int indexHorizontal;
        /// <summary>
        /// Cluster size in pixels, accepted by OkBtn_Click only when it divides the screen
        /// resolution exactly. MainScreen_Paint draws nothing while MyHeight is 0.
        /// </summary>
        private int MyWidth;
        private int MyHeight;
        /// <summary>
        /// Scratch buffer for one segment, holding two points for each pixel along the cluster.
        /// </summary>
        private Point[] LinePoints;
        /// <summary>
        /// Scratch state for MainScreen_Paint. endPoint is the running start coordinate along the
        /// current line and must be 0 when a line begins; countEnd keeps the last inner index.
        /// </summary>
        private int endPoint;
        private int countEnd;
        /// <summary>
        /// Next free slot in the segment table currently being filled. It is shared by all lines of
        /// one direction, so segments from different lines sit one after another.
        /// </summary>
        private int n;
        /// <summary>
        /// Number of filled table entries from the last paint. A change in this count is what
        /// triggers a refill of the matching combo box.
        /// </summary>
        private int HorizontalLinesCount;
        private int VerticalLinesCount;
        private Rectangle resolution = Screen.PrimaryScreen.Bounds;
        /// <summary>
        /// A capacity of width times height is an upper bound on the segment count. Entries fill
        /// from index 0, and counting stops at the first null.
        /// </summary>
        private MyLine?[] HorizontalLines = new MyLine?[Screen.PrimaryScreen.Bounds.Height * Screen.PrimaryScreen.Bounds.Width];
        private MyLine?[] VerticalLines = new MyLine?[Screen.PrimaryScreen.Bounds.Width * Screen.PrimaryScreen.Bounds.Height];
        /// <summary>
        /// Pen for the grid: semi-transparent, 2 pixels wide. DefaultColorBtn_Click restores the
        /// same ARGB value.
        /// </summary>
        private Pen MyPen = new Pen(Color.FromArgb(90, 20, 20, 10), 2);
        private Image<Hls, byte> HlsBitmap = new Image<Hls, byte>(new Size());
        private string imageFile;

        /// <summary>
        /// Becomes true after the first save and is passed to Controller.ApplyChangesToVideoFile.
        /// </summary>
        public static bool changedFlag { get; set; }
        /// <summary>
        /// Mirrors the slider, so it ranges from -255 to 255. Its sign decides whether Diff and
        /// DiffAbs are added or subtracted, both in the preview and in playback.
        /// </summary>
        public static int LightnessIntensity { get; set; }
        private bool playVideoFlag { get; set; }
        /// <summary>
        /// Working image that carries saved edits. MyOriginalBitmap is the baseline that DiffAbs is
        /// measured against.
        /// </summary>
        public static Image<Bgr, byte> MyNewBitmap { get; set; }
        public static Image<Bgr, byte> MyOriginalBitmap { get; set; }
        /// <summary>
        /// Read to suppress the slider preview and to re-show panel1 when leaving full screen. This
        /// form only ever sets it to false, here in the constructor.
        /// </summary>
        public static bool Remastering { get; set; }
        private bool Stop { get; set; }

        /// <summary>
        /// The static state is reset here because it belongs to the type and outlives any single
        /// form instance.
        /// </summary>
        public BrightErrosLed()
        {
            changedFlag = false;
            LightnessIntensity = 0;
            InitializeComponent();
            playVideoFlag = false;
            Remastering = false;
            Stop = false;
        }

        /// <summary>
        /// A cancelled dialog leaves FileName empty, which the check below treats as nothing
        /// chosen; the result of ShowDialog itself is not checked. Any failure while reading or
        /// converting the file clears the preview and shows a message.
        /// </summary>
        private void OpenBtn_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OP = new OpenFileDialog();
                OP.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif|Png Image|*.png";
                OP.Title = "Open an Image File";
                OP.ShowDialog();
                imageFile = OP.FileName;
                
                if (imageFile != "")
                {
                    Bitmap bmpImage = new Bitmap(imageFile);
                    // Two separate Resize calls to screen size build the working image and the
                    // baseline.
                    MyNewBitmap = new Image<Bgr, byte>(Controller.Resize(bmpImage, resolution.Width, resolution.Height));
                    MyOriginalBitmap = new Image<Bgr, byte>(Controller.Resize(bmpImage, resolution.Width, resolution.Height));
                    MainScreen.Image = MyNewBitmap.Bitmap;
                    // Controls that need a loaded image are enabled only after both bitmaps have
                    // been assigned.
                    BrightnessIntensity.Enabled = true;
                    VideoBtn.Enabled = true;
                    SaveImgBtn.Enabled = true;
                    SaveChBtn.Enabled = true;
                }
            }
            catch
            {
                MainScreen.Image = null;
                MessageBox.Show("Application can't read this file.");
            }
        }

        /// <summary>
        /// Points the slider at a horizontal segment. While horizontal is true, MainScreen_Paint
        /// returns early and draws no grid.
        /// </summary>
        private void HorizontalLinesBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            indexHorizontal = HorizontalLinesBox.SelectedIndex;
            horizontal = true;
            vertical = false;
        }

        /// <summary>
        /// Renders the saved changes into a video, keeping the editing controls disabled until the
        /// await completes. Progress&lt;int&gt; captures the UI context where it is created, so its
        /// callback runs on the UI thread and may set control properties directly.
        /// </summary>
        private async void VideoBtn_Click(object sender, EventArgs e)
        {
            try
            {
                BrightnessIntensity.Enabled = false;
                VideoBtn.Enabled = false;
                SaveChBtn.Enabled = false;
                OpenBtn.Enabled = false;
                GC.Collect();

                var progress = new Progress<int>(v =>
                {
                    panel1.Visible = true;
                    progressBar1.Value = v;
                    label5.Text = "Remastering the video. Please wait... Progress: " + progressBar1.Value + " %";
                    label5.Visible = true;
                    // The bar becomes visible only once a non-zero value arrives, so at 0 percent
                    // the panel shows just the message.
                    if (progressBar1.Value > 0)
                    {
                        progressBar1.Visible = true;                       
                    }
                });
                
                // Nearest stays the default when nothing is selected or the text matches none of
                // the four items.
                var interpolation = Inter.Nearest;

                if (InterpolationBox.SelectedItem != null)
                {
                    if ((string)InterpolationBox.SelectedItem == "Cubic")
                        interpolation = Inter.Cubic;
                    else if ((string)InterpolationBox.SelectedItem == "Area")
                        interpolation = Inter.Area;
                    else if ((string)InterpolationBox.SelectedItem == "Linear")
                        interpolation = Inter.Linear;
                    else if ((string)InterpolationBox.SelectedItem == "Nearest")
                        interpolation = Inter.Nearest;
                }                   

                // CodecBox.SelectedItem is passed as is, and it is null when no codec was chosen.
                await Controller.ApplyChangesToVideoFile(progress, interpolation, (string)CodecBox.SelectedItem, changedFlag);

                panel1.Visible = false;
                progressBar1.Visible = false;
                label5.Visible = false;
                VideoBtn.Enabled = true;
                SaveChBtn.Enabled = true;
                OpenBtn.Enabled = true;
                BrightnessIntensity.Enabled = true;      
            }
            catch(Exception)
            {
                // Any exception from the remaster lands here. These buttons are re-enabled, but
                // unlike the success path the slider stays disabled.
                MessageBox.Show("Sorry, but last image that has been choosen(" + imageFile + ") can't be read, please choose other image.");
                VideoBtn.Enabled = true;
                SaveChBtn.Enabled = true;
                OpenBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Commits the previewed edit on a worker thread. The order matters: folding Diff in must
        /// come before DiffAbs is computed, or the edit would be missed, and before Diff is
        /// replaced, or the edit would be lost. Example: if an original pixel is 100 and Diff holds
        /// 30 there with a positive slider, MyNewBitmap becomes 130 and DiffAbs records 30.
        /// </summary>
        private async void SaveChBtn_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                // Byte image arithmetic in OpenCV saturates, so results clamp to 0..255 instead of
                // wrapping around.
                if (LightnessIntensity >= 0)
                    MyNewBitmap = new Image<Bgr, byte>((MyNewBitmap + Diff).Bitmap);
                else
                    MyNewBitmap = new Image<Bgr, byte>((MyNewBitmap - Diff).Bitmap);

                DiffAbs = MyOriginalBitmap.AbsDiff(MyNewBitmap);
                // A fresh screen-sized image replaces Diff, so the next preview starts from the
                // saved MyNewBitmap.
                Diff = new Image<Bgr, byte>(resolution.Width, resolution.Height);
                MessageBox.Show("Changes have been saved");
                changedFlag = true;
            });          
        }

        /// <summary>
        /// Points the slider at a vertical segment and suppresses the grid in the same way as the
        /// horizontal handler.
        /// </summary>
        private void VerticalLinesBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            indexVertical = VerticalLinesBox.SelectedIndex;
            vertical = true;
            horizontal = false;
        }
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sure want cancel this process?", "Cancel", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cancel = true;
            }
        }
        /// <summary>
        /// FilterIndex is 1-based and follows the filter order: 1 is JPEG, 2 is BMP and 3 is GIF.
        /// The stream from OpenFile is closed once the image has been written.
        /// </summary>
        private void SaveImgBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog SF = new SaveFileDialog();
            SF.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            SF.Title = "Save an Image File";
            SF.ShowDialog();

            if (SF.FileName != "")
            {
                Stream fs = SF.OpenFile();
                //Save to another File Format by using Switch statement
                switch (SF.FilterIndex)
                {
                    case 1:
                        MyNewBitmap.Bitmap.Save(fs, ImageFormat.Jpeg);
                        break;
                    case 2:
                        MyNewBitmap.Bitmap.Save(fs, ImageFormat.Bmp);
                        break;
                    case 3:
                        MyNewBitmap.Bitmap.Save(fs, ImageFormat.Gif);
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Pen color changes show on the next repaint, because none of the color handlers
        /// invalidates the form.
        /// </summary>
        private void GreenBtn_Click(object sender, EventArgs e)
        {
            MyPen.Color = Color.Green;
        }
        private void RedBtn_Click(object sender, EventArgs e)
        {
            MyPen.Color = Color.Red;
        }
        private void BlueBtn_Click(object sender, EventArgs e)
        {
            MyPen.Color = Color.Blue;
        }
        /// <summary>
        /// Clearing both flags lets MainScreen_Paint draw the grid and rebuild the segment tables
        /// again. Invalidate(true) repaints the child controls, MainScreen included.
        /// </summary>
        private void ShowLinesBtn_Click(object sender, EventArgs e)
        {
            vertical = false;
            horizontal = false;
            Invalidate(true);
        }
        private void DefaultColorBtn_Click(object sender, EventArgs e)
        {
            MyPen.Color = Color.FromArgb(90, 20, 20, 10);
        }

        /// <summary>
        /// Plays a chosen video with Diff and DiffAbs applied to every frame, paced to the file's
        /// frame rate. The slider and the save button stay usable during playback, while the still
        /// preview is suppressed because playVideoFlag is set.
        /// </summary>
        private async void BtnPlayVid_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OP = new OpenFileDialog();
                OP.Filter = "Avi|*.avi|Wmv|*.wmv|Mp4|*.mp4";
                OP.Title = "Open an Video File";
                OP.ShowDialog();
                // A cancelled dialog returns here, before any state has been changed.
                if (OP.FileName == "") return;

                BtnPlayVid.Enabled = false;
                playVideoFlag = true;
                StopBtn.Visible = true;
                VideoBtn.Enabled = true;
                SaveChBtn.Enabled = true;
                BrightnessIntensity.Enabled = true;

                // Resources/TestImage.png becomes MyNewBitmap so that the slider and the save
                // button have an image to work on while the video plays.
                MyNewBitmap = new Image<Bgr, byte>("Resources/TestImage.png");
                MyNewBitmap = MyNewBitmap.Resize(resolution.Width, resolution.Height, Inter.Nearest);
                // Both fields now reference the same image object, until SaveChBtn_Click assigns a
                // new MyNewBitmap.
                MyOriginalBitmap = MyNewBitmap;
                Capture video = new Capture(OP.FileName);

                Stopwatch stopWatch = new Stopwatch();
                // Milliseconds per frame: a 25 fps video gives 40.
                var imageTime = 1000 / video.GetCaptureProperty(CapProp.Fps);
                // The loop reads two frames fewer than the count the capture reports.
                var frameCount = video.GetCaptureProperty(CapProp.FrameCount) - 2;

                for (int i = 1; i <= frameCount; i++)
                {
                    // Stop is checked before each frame, so StopBtn ends playback after at most
                    // one more frame.
                    if (Stop) break;

                    var image = await GetNextRemasteredFrameAsync(video);

                    // The stopwatch measures the time since the previous frame was shown,
                    // including the await for this one. On the first pass it was never started, so
                    // the full frame time is slept. Example: at 40 ms per frame, 15 ms elapsed
                    // gives a 25 ms sleep, while 50 ms elapsed shows the frame at once.
                    stopWatch.Stop();

                    if (stopWatch.ElapsedMilliseconds >= imageTime)
                    {
                        MainScreen.Image = image;
                    }
                    else
                    {
                        // The await resumes on the UI thread, so this sleep holds the UI thread
                        // for the rest of the frame interval.
                        System.Threading.Thread.Sleep((int)(imageTime - stopWatch.ElapsedMilliseconds));
                        MainScreen.Image = image;
                    }

                    GC.Collect();
                    stopWatch.Restart();
                }

                MainScreen.Image = null;
                BrightnessIntensity.Enabled = false;
            }
            catch
            {
                MessageBox.Show("Some unexpected exception has been thrown during video play.", "Error", MessageBoxButtons.OK);              
            }       
            // These resets run after both a normal end and an exception, so the next playback
            // starts with Stop false.
            Stop = false;
            playVideoFlag = false;
            BtnPlayVid.Enabled = true;
            StopBtn.Visible = false;
            MainScreen.Image = null;
            MainScreen.Refresh();
        }

        /// <summary>
        /// Reads and converts the next frame on a thread pool thread, then scales it to screen size
        /// with nearest-neighbour when its size differs. Diff and DiffAbs are both screen-sized,
        /// which is why the frame must match the resolution before they are both added
        /// (non-negative slider) or both subtracted.
        /// </summary>
        private async Task<Bitmap> GetNextRemasteredFrameAsync(Capture video)
        {
            var image = await Task.Run(() =>
            {
                var frame = video.QueryFrame().ToImage<Bgr, byte>();

                if (frame.Size != resolution.Size)
                {
                    frame = frame.Resize(resolution.Width, resolution.Height, Inter.Nearest);
                }

                if (LightnessIntensity >= 0)
                    frame = Diff + frame + DiffAbs;
                else
                    frame = frame - Diff - DiffAbs;

                return frame;
            });

            return image.Bitmap;
        }
        /// <summary>
        /// Sets the flag that playback checks before reading each frame.
        /// </summary>
        private void StopBtn_Click(object sender, EventArgs e)
        {
            Stop = true;
        }
        /// <summary>
        /// Maximizes the active form without a border, fills it with MainScreen and hides every
        /// other control. MainScreen_DoubleClick reverses this. The black background is used only
        /// while a video plays.
        /// </summary>
        private void FullScreenBtn_Click(object sender, EventArgs e)
        {
            if (playVideoFlag == true)
                Form.ActiveForm.BackColor = Color.Black;
            Form.ActiveForm.WindowState = FormWindowState.Maximized;
            Form.ActiveForm.FormBorderStyle = FormBorderStyle.None;
            MainScreen.Dock = DockStyle.Fill;
            OpenBtn.Visible = false;
            BrightnessIntensity.Visible = false;
            FullScreenBtn.Visible = false;
            BrightnessValue.Visible = false;
            BrightnessLabel.Visible = false;
            WidthText.Visible = false;
            HeightText.Visible = false;
            label1.Visible = false;
            label2.Visible = false;
            label3.Visible = false;
            label4.Visible = false;
            OkBtn.Visible = false;
            HorizontalLinesBox.Visible = false;
            VerticalLinesBox.Visible = false;
            VideoBtn.Visible = false;
            label6.Visible = false;
            SaveChBtn.Visible = false;
            SaveImgBtn.Visible = false;
            ShowLinesBtn.Visible = false;
            GreenBtn.Visible = false;
            RedBtn.Visible = false;
            BlueBtn.Visible = false;
            DefaultColorBtn.Visible = false;
            BtnPlayVid.Visible = false;
            panel1.Visible = false;
            StopBtn.Visible = false;
            CodecBox.Visible = false;
            InterpolationBox.Visible = false;
        }

        /// <summary>
        /// Toggles full screen on double-click, using MainScreen.Dock == Fill as the marker of the
        /// current mode. Leaving full screen restores panel1 only while Remastering is set, and
        /// StopBtn only while a video is playing.
        /// </summary>
        private void MainScreen_DoubleClick(object sender, EventArgs e)
        {
            if (MainScreen.Dock == DockStyle.Fill)
            {
                if (playVideoFlag == true)
                {
                    Form.ActiveForm.BackColor = Color.White;
                    StopBtn.Visible = true;
                }
                if (Remastering == true)
                {
                    panel1.Visible = true;
                }
                MainScreen.Dock = DockStyle.None;
                Form.ActiveForm.WindowState = FormWindowState.Normal;
                Form.ActiveForm.FormBorderStyle = FormBorderStyle.Sizable;
                OpenBtn.Visible = true;
                BrightnessIntensity.Visible = true;
                FullScreenBtn.Visible = true;
                BrightnessLabel.Visible = true;
                BrightnessValue.Visible = true;
                WidthText.Visible = true;
                HeightText.Visible = true;
                label1.Visible = true;
                label2.Visible = true;
                label3.Visible = true;
                label4.Visible = true;
                OkBtn.Visible = true;
                HorizontalLinesBox.Visible = true;
                VerticalLinesBox.Visible = true;
                VideoBtn.Visible = true;
                label6.Visible = true;
                SaveChBtn.Visible = true;
                SaveImgBtn.Visible = true;
                ShowLinesBtn.Visible = true;
                GreenBtn.Visible = true;
                RedBtn.Visible = true;
                BlueBtn.Visible = true;
                DefaultColorBtn.Visible = true;
                BtnPlayVid.Visible = true;
                CodecBox.Visible = true;
                InterpolationBox.Visible = true;
            }
            else
            {
                // This branch repeats FullScreenBtn_Click, so any control added to the form must
                // be hidden in both places.
                if (playVideoFlag == true)
                    Form.ActiveForm.BackColor = Color.Black;
                Form.ActiveForm.WindowState = FormWindowState.Maximized;
                Form.ActiveForm.FormBorderStyle = FormBorderStyle.None;
                MainScreen.Dock = DockStyle.Fill;
                OpenBtn.Visible = false;
                BrightnessIntensity.Visible = false;
                FullScreenBtn.Visible = false;
                BrightnessValue.Visible = false;
                BrightnessLabel.Visible = false;
                WidthText.Visible = false;
                HeightText.Visible = false;
                label1.Visible = false;
                label2.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
                OkBtn.Visible = false;
                HorizontalLinesBox.Visible = false;
                VerticalLinesBox.Visible = false;
                VideoBtn.Visible = false;
                label6.Visible = false;
                SaveChBtn.Visible = false;
                SaveImgBtn.Visible = false;
                ShowLinesBtn.Visible = false;
                GreenBtn.Visible = false;
                RedBtn.Visible = false;
                BlueBtn.Visible = false;
                DefaultColorBtn.Visible = false;
                BtnPlayVid.Visible = false;
                panel1.Visible = false;
                StopBtn.Visible = false;
                CodecBox.Visible = false;
                InterpolationBox.Visible = false;
            }
        }

        
        /// <summary>
        /// Accepts a cluster size only when each value is a positive integer dividing the screen
        /// size exactly; MainScreen_Paint relies on this to end each line on its last pixel.
        /// Example on 1920x1080: 192 passes, while 200 fails because 1920 % 200 = 120. Height is
        /// checked only after width passes, so at most one message appears.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            int value;
            bool error = false;

            if (int.TryParse(WidthText.Text, out value) && value > 0 && resolution.Width % value == 0)
            {
                MyWidth = value;
            }
            else
            {
                MessageBox.Show("Program can't split your screen using clusters with this size." + "\n" + "Resolution of your screen is " + resolution.Size.ToString());
                error = true;
            }

            if (!error && int.TryParse(HeightText.Text, out value) && value > 0 && resolution.Height % value == 0)
            {
                MyHeight = value;
            }
            else if (!error)
            {
                MessageBox.Show("Program can't split your screen using clusters with this size." + "\n" + "Resolution of your screen is " + resolution.Size.ToString());
                error = true;
            }

            if(!error)
            {                
                ShowLinesBtn.Enabled = true;
            }

            // The repaint runs even after an error, so the grid is drawn with whatever size was
            // last accepted.
            Invalidate(true);
        }

        /// <summary>
        /// Unless a segment is selected, every repaint draws the interior grid and rebuilds both
        /// segment tables. Each grid line is cut into cluster-long segments made of two pixel rows
        /// or columns: the line itself and the one just before it. Segments are stored in drawing
        /// order, so combo box entry k maps to table index k.
        /// </summary>
        private void MainScreen_Paint(object sender, PaintEventArgs e)
        {
            if (vertical) return;
            if (horizontal) return;
            if (MainScreen.Image != null && MyHeight>0)
            {
                int lastVert = VerticalLinesCount;
                int lastHor = HorizontalLinesCount;

                n = 0;              

                // Interior lines only: i starts at 1 and stays below height / MyHeight. For a
                // height of 1080 and clusters of 108, that draws 9 lines.
                for (int i = 1; i < resolution.Height / MyHeight; i++)
                {                   
                    e.Graphics.DrawLine(MyPen, 0, i * MyHeight, resolution.Width, i * MyHeight);
                    LinePoints = new Point[2 * MyWidth];
                    // Walks the line one cluster at a time. Example with width 8 and cluster 4: x
                    // 0..3 leaves endPoint at 3, which is not 7, so n advances and endPoint moves
                    // to 4; x 4..7 then leaves endPoint at 7, which equals width - 1, and the loop
                    // ends.
                    do
                    {                       
                        for (int j = 0; j < MyWidth; j++)
                        {                           
                            LinePoints[j] = new Point((j + endPoint), i * MyHeight);
                            LinePoints[j + MyWidth] = new Point((j + endPoint), i * MyHeight - 1);
                            countEnd = j;
                        }
                        endPoint = endPoint + countEnd;
                        HorizontalLines[n] = new MyLine(LinePoints);
                        LinePoints = new Point[2 * MyWidth];
                        if (endPoint == resolution.Width - 1) break;
                        n++;
                        endPoint++;
                    }
                    while (true);
                    // n steps past the last stored segment, so it now equals the number of
                    // segments stored so far in this table.
                    endPoint = 0;
                    n++;
                    HorizontalLinesCount = 0;
                    // n keeps growing across lines, so the count grows line by line. At 1920x1080
                    // with 192x108 clusters, 9 lines of 10 segments give 90.
                    for (int j = 0; j < n; j++)
                    {
                        if (HorizontalLines[j] == null) break;
                        HorizontalLinesCount++;
                    }

                    // The combo box is refilled only when the count has changed, and that happens
                    // after every line while the table is growing.
                    if (lastHor != HorizontalLinesCount)
                    {
                        HorizontalLinesBox.Items.Clear();

                        if(HorizontalLinesCount == 0)
                        {
                            HorizontalLinesBox.Items.Clear();
                            HorizontalLinesBox.Items.Add("No Line");
                        }
                        else
                        {
                            for (int j = 1; j <= HorizontalLinesCount; j++)
                            {
                                HorizontalLinesBox.Items.Add("Horizontal Line number:" + j);
                            }
                        }                      
                        lastHor = HorizontalLinesCount;
                    }
                }

                // Restarts the slot counter so that vertical segments fill their own table from
                // index 0.
                n = 0;

                // Same walk along the y axis: segments use column i * MyWidth and the column to
                // its left, and each line ends when endPoint reaches height - 1.
                for (int i = 1; i < resolution.Width / MyWidth; i++)
                {
                    e.Graphics.DrawLine(MyPen, i * MyWidth , 0, i * MyWidth, resolution.Height);
                    LinePoints = new Point[2 * MyHeight];
                    do
                    {
                        for (int j = 0; j < MyHeight; j++)
                        {
                           
                            LinePoints[j] = new Point(i * MyWidth, j + endPoint);
                            LinePoints[j + MyHeight] = new Point(i * MyWidth - 1, j + endPoint);
                            countEnd = j;
                        }
                        endPoint = endPoint + countEnd;
                        VerticalLines[n] = new MyLine(LinePoints);
                        LinePoints = new Point[2 * MyHeight];

                        if (endPoint == resolution.Height - 1) break;
                        n++;
                        endPoint++;
                    }
                    while (true);
                    endPoint = 0;
                    n++;
                    VerticalLinesCount = 0;
                    for (int j = 0; j < n; j++)
                    {
                        if (VerticalLines[j] == null) break;
                        VerticalLinesCount++;
                    }

                    if (lastVert != VerticalLinesCount)
                    {
                        VerticalLinesBox.Items.Clear();

                        if (VerticalLinesCount == 0)
                        {
                            VerticalLinesBox.Items.Clear();
                            VerticalLinesBox.Items.Add("No Line");
                        }
                        else
                        {
                            for (int j = 1; j <= VerticalLinesCount; j++)
                            {
                                VerticalLinesBox.Items.Add("Vertical Line number:" + j);
                            }
                        }                      
                        lastVert = VerticalLinesCount;
                    }
                }
            }
        }
        /// <summary>
        /// Updates LightnessIntensity and, when a segment is selected, replaces Diff with the
        /// result that Controller.SetLineBrightness gives for that segment's points. With no
        /// segment selected, Diff keeps its previous value. The preview adds or subtracts Diff on
        /// MyNewBitmap, but not while remastering or playing a video.
        /// </summary>
        private async void BrightnessIntensity_Scroll(object sender, EventArgs e)
        {
            BrightnessValue.Text = BrightnessIntensity.Value.ToString();
            LightnessIntensity = BrightnessIntensity.Value;

            if (vertical)
            {
                Diff = await Controller.SetLineBrightness(LightnessIntensity, MyNewBitmap.Bitmap, VerticalLines[indexVertical].Value.getPoints());
            }
            else if (horizontal)
            {
                Diff = await Controller.SetLineBrightness(LightnessIntensity, MyNewBitmap.Bitmap, HorizontalLines[indexHorizontal].Value.getPoints());
            }

            if (Remastering == false && playVideoFlag == false)
            {
                if (LightnessIntensity >= 0)
                    MainScreen.Image = (MyNewBitmap + Diff).Bitmap;
                else if (LightnessIntensity <= 0)
                    MainScreen.Image = (MyNewBitmap - Diff).Bitmap;
            }

            // Repaints so that the grid, when no segment is selected, is drawn over the new
            // preview.
            Invalidate(true);
        }
    }




}
