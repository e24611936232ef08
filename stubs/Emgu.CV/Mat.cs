// Stand-in for Emgu CV (see README): a video frame of bgr24 pixels, as Capture reads and VideoWriter writes it.
using Emgu.CV.Structure;

namespace Emgu.CV
{
    public class Mat
    {
        internal readonly int Width;
        internal readonly int Height;
        internal readonly byte[] Data;

        internal Mat(int width, int height, byte[] data)
        {
            Width = width;
            Height = height;
            Data = data;
        }

        public Image<TColor, TDepth> ToImage<TColor, TDepth>(bool tryShareData = false) where TColor : struct, IColor where TDepth : struct
        {
            return new Image<TColor, TDepth>(Width, Height, ColorSpace.FromBgr<TColor>(Data));
        }
    }
}
