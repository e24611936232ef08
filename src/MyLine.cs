/*
 * Holds a line as an array of points and gives access to one point by index or to the whole array.
 */
using System.Drawing;

namespace BrightErrorsLed
{
    public struct MyLine
    {
        public MyLine(Point[] Body)
        {
            this.Body = Body;
            
        }

        public Point getLinePoint(int x)
        {
            return Body[x];
        }

        public Point[] getPoints()
        {
            return Body;
        }

        public Point[] Body;
    }
}
