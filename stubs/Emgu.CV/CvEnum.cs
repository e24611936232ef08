// Stand-in for Emgu CV (see README): the enumerations BrightErrosLed uses.
namespace Emgu.CV.CvEnum
{
    public enum Inter { Nearest, Linear, Cubic, Area }

    public enum CapProp { Fps, FrameCount }

    public enum CmpType { NotEqual }
}
