// Stand-in for Emgu CV (see README): an 8-bit, three-channel image in Bgr or Hls, with the operations BrightErrosLed calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    /// <summary>
    /// This stub ignores TDepth and stores every channel as one byte, whereas Emgu CV keeps pixels
    /// at the depth TDepth names.
    /// </summary>
    public class Image<TColor, TDepth> where TColor : struct, IColor where TDepth : struct
    {
        private int width;
        private int height;
        private byte[] data; // rows of width pixels, three channels each in TColor's order

        public Image(int width, int height) : this(width, height, new byte[width * height * 3]) { }

        public Image(Size size) : this(size.Width, size.Height) { }

        public Image(Bitmap bitmap)
        {
            Load(bitmap);
        }

        public Image(string fileName)
        {
            using (var bitmap = new Bitmap(fileName))
                Load(bitmap);
        }

        internal Image(int width, int height, byte[] data)
        {
            this.width = width;
            this.height = height;
            this.data = data;
        }

        public Size Size { get { return new Size(width, height); } }

        public TColor this[int row, int col]
        {
            get
            {
                var color = new TColor();
                for (int c = 0; c < 3; c++)
                    color[c] = data[(row * width + col) * 3 + c];
                return color;
            }
            set
            {
                for (int c = 0; c < 3; c++)
                    data[(row * width + col) * 3 + c] = Saturate(value[c]);
            }
        }

        public Bitmap Bitmap
        {
            get
            {
                // 24 bits of colour in 32-bit pixels: Mono's PictureBox draws no Format24bppRgb bitmap.
                var bgr = ColorSpace.ToBgr<TColor>(data);
                var pixels = new byte[width * height * 4];
                for (int i = 0, j = 0; i < bgr.Length; i += 3, j += 4)
                {
                    Buffer.BlockCopy(bgr, i, pixels, j, 3);
                    pixels[j + 3] = 255;
                }
                var bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgb);
                var bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length); // rows of 32-bit pixels have no padding
                bitmap.UnlockBits(bits);
                return bitmap;
            }
        }

        public Mat Mat { get { return new Mat(width, height, ColorSpace.ToBgr<TColor>(data)); } }

        public Image<TOtherColor, TOtherDepth> Convert<TOtherColor, TOtherDepth>() where TOtherColor : struct, IColor where TOtherDepth : struct
        {
            return new Image<TOtherColor, TOtherDepth>(width, height, ColorSpace.FromBgr<TOtherColor>(ColorSpace.ToBgr<TColor>(data)));
        }

        public Image<TColor, TDepth> AbsDiff(Image<TColor, TDepth> other)
        {
            return Combine(this, other, (a, b) => Math.Abs(a - b));
        }

        /// <summary>
        /// This stub ignores cmpType: a channel is 255 wherever the two values differ and 0
        /// wherever they are equal, whereas Emgu CV applies the comparison that cmpType names.
        /// </summary>
        public Image<TColor, TDepth> Cmp(Image<TColor, TDepth> other, CmpType cmpType)
        {
            return Combine(this, other, (a, b) => a != b ? 255 : 0);
        }

        public Image<TColor, TDepth> Resize(int width, int height, Inter interpolationType)
        {
            using (var source = Bitmap)
            using (var target = new Bitmap(width, height, PixelFormat.Format32bppRgb))
            using (var graphics = Graphics.FromImage(target))
            using (var edges = new ImageAttributes())
            {
                // GDI+ modes stand in for OpenCV's resize here, and Inter values other than
                // Nearest, Linear and Cubic fall back to high-quality bilinear rather than
                // OpenCV's own methods.
                graphics.InterpolationMode = interpolationType == Inter.Nearest ? InterpolationMode.NearestNeighbor
                    : interpolationType == Inter.Linear ? InterpolationMode.Bilinear
                    : interpolationType == Inter.Cubic ? InterpolationMode.Bicubic
                    : InterpolationMode.HighQualityBilinear;
                graphics.PixelOffsetMode = PixelOffsetMode.Half;
                edges.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, this.width, this.height, GraphicsUnit.Pixel, edges);
                return new Image<TColor, TDepth>(target);
            }
        }

        public static Image<TColor, TDepth> operator +(Image<TColor, TDepth> a, Image<TColor, TDepth> b)
        {
            return Combine(a, b, (x, y) => x + y);
        }

        public static Image<TColor, TDepth> operator -(Image<TColor, TDepth> a, Image<TColor, TDepth> b)
        {
            return Combine(a, b, (x, y) => x - y);
        }

        /// <summary>
        /// This stub checks no sizes and follows a's data length, whereas Emgu CV raises an error
        /// when the two images differ in size.
        /// </summary>
        private static Image<TColor, TDepth> Combine(Image<TColor, TDepth> a, Image<TColor, TDepth> b, Func<int, int, int> channel)
        {
            var result = new byte[a.data.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Saturate(channel(a.data[i], b.data[i]));
            return new Image<TColor, TDepth>(a.width, a.height, result);
        }

        private void Load(Bitmap bitmap)
        {
            width = bitmap.Width;
            height = bitmap.Height;
            var bgr = new byte[width * height * 3];
            var bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(bits.Scan0 + y * bits.Stride, bgr, y * width * 3, width * 3);
            bitmap.UnlockBits(bits);
            data = ColorSpace.FromBgr<TColor>(bgr);
        }

        private static byte Saturate(double value)
        {
            return (byte)Math.Max(0, Math.Min(255, Math.Round(value)));
        }
    }

    // Conversions between Bgr pixels and OpenCV's 8-bit HLS (H = degrees / 2, L and S scaled to 0..255).
    internal static class ColorSpace
    {
        public static byte[] FromBgr<TColor>(byte[] bgr)
        {
            var result = (byte[])bgr.Clone();
            if (typeof(TColor) != typeof(Hls))
                return result;
            for (int i = 0; i < result.Length; i += 3)
            {
                double b = bgr[i] / 255.0, g = bgr[i + 1] / 255.0, r = bgr[i + 2] / 255.0;
                double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), diff = max - min;
                double l = (max + min) / 2, s = 0, h = 0;
                if (diff > 0)
                {
                    s = l < 0.5 ? diff / (max + min) : diff / (2 - max - min);
                    h = max == r ? (g - b) / diff * 60 : max == g ? (b - r) / diff * 60 + 120 : (r - g) / diff * 60 + 240;
                    if (h < 0) h += 360;
                }
                result[i] = (byte)Math.Round(h / 2);
                result[i + 1] = (byte)Math.Round(l * 255);
                result[i + 2] = (byte)Math.Round(s * 255);
            }
            return result;
        }

        public static byte[] ToBgr<TColor>(byte[] data)
        {
            var result = (byte[])data.Clone();
            if (typeof(TColor) != typeof(Hls))
                return result;
            for (int i = 0; i < result.Length; i += 3)
            {
                double h = data[i] * 2.0, l = data[i + 1] / 255.0, s = data[i + 2] / 255.0;
                double p2 = l <= 0.5 ? l * (1 + s) : l + s - l * s, p1 = 2 * l - p2;
                result[i] = (byte)Math.Round(255 * HueChannel(p1, p2, h - 120));
                result[i + 1] = (byte)Math.Round(255 * HueChannel(p1, p2, h));
                result[i + 2] = (byte)Math.Round(255 * HueChannel(p1, p2, h + 120));
            }
            return result;
        }

        private static double HueChannel(double p1, double p2, double hue)
        {
            hue = (hue % 360 + 360) % 360;
            if (hue < 60) return p1 + (p2 - p1) * hue / 60;
            if (hue < 180) return p2;
            if (hue < 240) return p1 + (p2 - p1) * (240 - hue) / 60;
            return p1;
        }
    }
}
