/*
 * Compares and alters image brightness and applies a stored brightness difference to every frame
 * of a video. FindChanged lists the pixels that differ between two bitmaps, FindBitmapChanges uses
 * that list to shift lightness in a third image, and SetLineBrightness measures the effect of
 * brightening a set of points. For video, ApplyChangesToVideoFile asks the user for source and
 * target files, opens a capture and a writer, then hands both to RemakeVideo. RemakeVideo reads
 * and sets the flags, bitmaps and intensity it gets through the static import of BrightErrosLed,
 * and the saveFile field carries the target path to the final message.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using static BrightErrorsLed.BrightErrosLed;

namespace BrightErrorsLed
{
    class Controller
    {
        public Controller()
        {

        }
        /// <summary>
        /// Read once per Controller; every output frame is resized to this width and height,
        /// whatever the source size.
        /// </summary>
        Rectangle resolution = Screen.PrimaryScreen.Bounds;

        /// <summary>
        /// Path chosen in the save dialog, kept so the success message can show it.
        /// </summary>
        string saveFile;
        /// <summary>
        /// Stretches the whole source onto a new bitmap of the requested size. The DPI is copied
        /// only when both values are positive, and the caller owns the returned bitmap.
        /// </summary>
        public Bitmap Resize(Image image, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            if (image.HorizontalResolution > 0 && image.VerticalResolution > 0) // libgdiplus gives 0 where the file has none
                bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            GC.Collect();
            return bitmap;
        }
        /// <summary>
        /// Brightens a copy of bmap at each point in body and returns the absolute BGR difference
        /// from the untouched copy. Both copies come from the same bitmap, so every pixel off the
        /// line gives zero. Points are read as [row = Y, column = X].
        /// </summary>
        public async Task<Image<Bgr, byte>> SetLineBrightness( int lightness, Bitmap bmap, Point[] body)
        {
                
                Image<Hls, byte> currentBmap = new Image<Hls, byte>(bmap);
                Image<Hls, byte> newBmap = new Image<Hls, byte>(bmap);

                return await Task.Run(() =>
                {
                    for (int i = 0; i < body.Length; i++)
                    {
                        var pixel = newBmap[body[i].Y, body[i].X];
                        pixel.Lightness += lightness;
                        newBmap[body[i].Y,body[i].X] = pixel;
                    }
                    
                    return currentBmap.Convert<Bgr,byte>().AbsDiff(newBmap.Convert<Bgr, byte>());
                });
        }

        /// <summary>
        /// Lowers newBitmap's lightness at each listed pixel by (org - changed), working in place.
        /// For example, org 120 and changed 100 reduce it by 20.
        /// </summary>
        async Task<Image<Hls, byte>> FindBitmapChanges(Image <Hls, byte> org, Image<Hls, byte> changed, Image<Hls, byte> newBitmap, PixelChanges? [] changes)
        {
            await Task.Run(() =>
            {
                
                for(int i=0; i < changes.Count(); i++)
                {
                    
                    // FindChanged packs its entries from index 0, so the first null ends the list.
                    if (!changes[i].HasValue)
                    {
                        return newBitmap;
                    }
                    
                    var pixel = newBitmap[changes[i].Value.Y, changes[i].Value.X];
                    pixel.Lightness -= ( org[changes[i].Value.Y,changes[i].Value.X].Lightness - changed[changes[i].Value.Y, changes[i].Value.X].Lightness);
                    newBitmap[changes[i].Value.Y, changes[i].Value.X] = pixel;
                }
                return newBitmap;
            });
            return newBitmap;
        }

        /// <summary>
        /// Holds one slot per primary-screen pixel and fills slots from index 0 with the
        /// coordinates of pixels that differ. The slots after the last match stay null.
        /// </summary>
        public static async Task <PixelChanges?[]> FindChanged(Bitmap org, Bitmap changed)
        {
            PixelChanges?[] changedPixels = new PixelChanges?[Screen.PrimaryScreen.Bounds.Width * Screen.PrimaryScreen.Bounds.Height];
            await Task.Run(() =>
            {
                Image<Hls, byte> bw = new Image<Hls, byte>(org);
                Image<Hls, byte> changes = new Image<Hls,byte>(changed);
                var blackPixel = Color.FromArgb(0, 0, 0);

                int index = 0;
                
                // Cmp works per channel, so a pixel counts as changed when any channel in the mask
                // is nonzero.
                var bit = bw.Cmp(changes, CmpType.NotEqual).Bitmap;
                // Scanning starts at row 1 and column 1.
                for (var h=1;h<org.Height; h++)
                {
                    for (int w = 1; w < org.Width; w++)
                    {
                        if (bit.GetPixel(w, h) != blackPixel)
                        {
                            changedPixels[index] = new PixelChanges(w, h);
                            index++;

                        }
                        
                    }

                }
                if (index == 0)
                {
                    return null;
                }
                return changedPixels;
            });
            return changedPixels;
        }

        /// <summary>
        /// Runs the dialogs and the whole conversion on a new thread, since the file dialogs need
        /// an STA apartment. Task.Run only starts and joins that thread, so the caller can await
        /// it.
        /// </summary>
        public async Task ApplyChangesToVideoFile(IProgress<int> progress, Inter interpolation, string codec, bool change = false)
        {
            Thread thread = new Thread(() =>
            {


                GC.Collect();
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Filter = @"Avi|*.avi|Wmv|*.wmv|Mp4|*.mp4",
                    Title = @"Open an Video File"
                };
                openFileDialog.ShowDialog();

                VideoWriter videoWriter;
                Capture openedVideo;

                string file = openFileDialog.FileName;
                // An empty name means the open dialog was cancelled, and then nothing happens.
                if (file != "")
                {

                    try
                    {
                        openedVideo = new Capture(file);
                    }
                    catch
                    {
                        MessageBox.Show(@"Application can't read this file.");
                        return;
                    }

                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    MessageBox.Show(@"Please choose directory to save your new video");
                    // WMV2 gives a .wmv filter; any other codec gives .avi.
                    if (codec == "WMV2")
                    {
                        saveFileDialog.Filter = @"Windows Media Video 8|*.wmv";
                    }
                    else
                    {
                        saveFileDialog.Filter = @"Avi|*.avi";
                    }

                    saveFileDialog.Title = @"Name your video and choose directory to save it please";
                    saveFileDialog.ShowDialog();
                    if (saveFileDialog.FileName == "")
                    {
                        return;
                    }

                    saveFile = saveFileDialog.FileName;

                    if (file == saveFile)
                    {
                        MessageBox.Show(@"Source and target video can't be the same ones");
                        return;
                    }

                    char[] codecChars = null;
                    // Only a four-character codec string is used as a FourCC; otherwise DIVX is
                    // used. The frame rate is the source's, converted to int.
                    if (codec != null && codec.Length == 4)
                    {
                        codecChars = codec.ToArray();
                    }

                    if (codecChars != null && codecChars.Count() == 4)
                    {
                        videoWriter = new VideoWriter(saveFileDialog.FileName, VideoWriter.Fourcc(codecChars[0], codecChars[1], codecChars[2], codecChars[3]), Convert.ToInt32(openedVideo.GetCaptureProperty(CapProp.Fps)), new Size(resolution.Width, resolution.Height), true);
                    }
                    else
                    {
                        videoWriter = new VideoWriter(saveFileDialog.FileName, VideoWriter.Fourcc('D', 'I', 'V', 'X'), Convert.ToInt32(openedVideo.GetCaptureProperty(CapProp.Fps)), new Size(resolution.Width, resolution.Height), true);
                    }
                }

                else
                {
                    return;
                }

                // The writer is disposed here only when the run was not cancelled.
                videoWriter = RemakeVideo(openedVideo, videoWriter, progress, interpolation);

                if (!BrightErrosLed.Cancel)
                {
                    videoWriter.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    MessageBox.Show(@"Video is succesfully remastered and saved on disk in directory: " + saveFile);
                }

            });

            thread.SetApartmentState(ApartmentState.STA);
            await Task.Run(() =>
            {
                thread.Start();
                thread.Join();

            });


        }

        /// <summary>
        /// Sets Remastering, clears Cancel, then resizes each frame to the screen size and adds or
        /// subtracts one fixed difference image. Adding is chosen when LightnessIntensity is zero
        /// or more. Byte arithmetic on Emgu images saturates at 0 and 255.
        /// </summary>
        VideoWriter RemakeVideo(Capture Video, VideoWriter VW, IProgress<int> progress, Inter interpolation)
        {
            Remastering = true;
            Cancel = false;

            // Computed once for all frames. It must match the resized frame size for the add or
            // subtract to work.
            var difBitmap = MyNewBitmap.AbsDiff(MyOriginalBitmap);

            // Starts at 1 and stops before count - 1, so with a count of 101 it runs 99 times.
            for (int i = 1; i < Video.GetCaptureProperty(CapProp.FrameCount) - 1; i++)
            {
                var img = Video.QueryFrame().ToImage<Bgr, byte>(false);

                img = img.Resize(resolution.Width, resolution.Height, interpolation);
                if (LightnessIntensity >= 0)
                {
                    img = img + difBitmap;
                }
                else
                {
                    img = img - difBitmap;
                }
                VW.Write(img.Mat);
                
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The frame count is a double, so the division is not integer. With a count of 101
                // and i = 50, the reported value is 50.
                progress.Report(Convert.ToInt32(((i / (Video.GetCaptureProperty(CapProp.FrameCount) - 1)) * 100)));
                // Checked after each write, so a cancel stops the loop after the current frame.
                if (Cancel)
                    break;
            }
            Remastering = false;
            return VW;
        }
    }
}
