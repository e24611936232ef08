// Stand-in for Emgu CV (see README): reads a video file through Debian's ffprobe and ffmpeg.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    public class Capture
    {
        private readonly string fileName;
        private readonly int width;
        private readonly int height;
        private readonly double fps;
        private readonly double frameCount;
        private Process decoder;

        public Capture(string fileName)
        {
            this.fileName = fileName;
            var probe = Process.Start(new ProcessStartInfo("ffprobe", "-v error -select_streams v:0 -count_frames -show_entries stream=width,height,avg_frame_rate,r_frame_rate,nb_read_frames -of default=noprint_wrappers=1 \"" + fileName + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            var values = new Dictionary<string, string>();
            string line;
            while ((line = probe.StandardOutput.ReadLine()) != null)
            {
                var pair = line.Split('=');
                if (pair.Length == 2) values[pair[0]] = pair[1];
            }
            probe.WaitForExit();
            if (probe.ExitCode != 0 || !values.ContainsKey("width"))
                throw new IOException("Unable to read the video " + fileName);
            width = int.Parse(values["width"]);
            height = int.Parse(values["height"]);
            fps = Rate(values["avg_frame_rate"]);
            if (fps == 0) fps = Rate(values["r_frame_rate"]);
            frameCount = double.Parse(values["nb_read_frames"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// In this stub only Fps gets its own value, and every other property, width and height
        /// included, returns the frame count, whereas Emgu CV returns whichever property is asked
        /// for.
        /// </summary>
        public double GetCaptureProperty(CapProp index)
        {
            return index == CapProp.Fps ? fps : frameCount;
        }

        // The next frame in turn, or null after the last one.
        public Mat QueryFrame()
        {
            if (decoder == null)
                decoder = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -nostdin -i \"" + fileName + "\" -f rawvideo -pix_fmt bgr24 -")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
            var data = new byte[width * height * 3];
            int read = 0, count;
            while (read < data.Length && (count = decoder.StandardOutput.BaseStream.Read(data, read, data.Length - read)) > 0)
                read += count;
            return read == data.Length ? new Mat(width, height, data) : null;
        }

        private static double Rate(string fraction)
        {
            var parts = fraction.Split('/');
            double denominator = double.Parse(parts[1], CultureInfo.InvariantCulture);
            return denominator == 0 ? 0 : double.Parse(parts[0], CultureInfo.InvariantCulture) / denominator;
        }
    }
}
