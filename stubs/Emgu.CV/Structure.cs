// Stand-in for Emgu CV (see README): the colours of a pixel, three 8-bit channels each.
namespace Emgu.CV.Structure
{
    public interface IColor
    {
        double this[int channel] { get; set; }
    }

    public struct Bgr : IColor
    {
        public double Blue { get; set; }
        public double Green { get; set; }
        public double Red { get; set; }

        public double this[int channel]
        {
            get { return channel == 0 ? Blue : channel == 1 ? Green : Red; }
            set { if (channel == 0) Blue = value; else if (channel == 1) Green = value; else Red = value; }
        }
    }

    // OpenCV's 8-bit HLS: hue 0..180 (degrees / 2), lightness and saturation 0..255.
    public struct Hls : IColor
    {
        public double Hue { get; set; }
        public double Lightness { get; set; }
        public double Saturation { get; set; }

        public double this[int channel]
        {
            get { return channel == 0 ? Hue : channel == 1 ? Lightness : Saturation; }
            set { if (channel == 0) Hue = value; else if (channel == 1) Lightness = value; else Saturation = value; }
        }
    }
}
