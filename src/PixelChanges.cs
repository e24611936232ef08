/*
 * Stores the X and Y position of one pixel that differs between two images.
 */
namespace BrightErrorsLed
{
   struct PixelChanges
    {
        public int X { get; set; }
        public int Y { get; set; }

        public PixelChanges(int X, int Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }
}
