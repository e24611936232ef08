// Stand-in for Emgu CV (see README): writes bgr24 frames into a video file through Debian's ffmpeg.
using System;
using System.Diagnostics;
using System.Drawing;

namespace Emgu.CV
{
    public class VideoWriter : IDisposable
    {
        private readonly string fileName;
        private readonly string codec;
        private readonly int fps;
        private readonly Size frameSize;
        private Process encoder;

        public VideoWriter(string fileName, int fourcc, int fps, Size frameSize, bool isColor)
        {
            this.fileName = fileName;
            this.fps = fps;
            this.frameSize = frameSize;
            codec = new string(new[] { (char)(fourcc & 255), (char)(fourcc >> 8 & 255), (char)(fourcc >> 16 & 255), (char)(fourcc >> 24 & 255) });
        }

        public static int Fourcc(char c1, char c2, char c3, char c4)
        {
            return c1 | c2 << 8 | c3 << 16 | c4 << 24;
        }

        // ffmpeg starts with the first frame, so the file is not touched before then.
        public void Write(Mat frame)
        {
            if (encoder == null)
            {
                string encoding = codec == "WMV2" ? "wmv2" : codec == "DIV4" ? "msmpeg4 -vtag DIV4" : "mpeg4 -vtag " + codec;
                encoder = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f rawvideo -pix_fmt bgr24 -s " + frameSize.Width + "x" + frameSize.Height
                    + " -r " + fps + " -i - -c:v " + encoding + " -q:v 2 \"" + fileName + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true
                });
            }
            encoder.StandardInput.BaseStream.Write(frame.Data, 0, frame.Data.Length);
        }

        // Closes the pipe and waits until ffmpeg has finished the file.
        public void Dispose()
        {
            if (encoder == null) return;
            encoder.StandardInput.Close();
            encoder.WaitForExit();
            encoder = null;
        }
    }
}
