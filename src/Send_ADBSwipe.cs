/*
 * Swipes from (X1, Y1) either to an explicit (X2, Y2) or to a point given by an angle in degrees
 * and a distance. Both cases end in a single Input.Swipe call with the MilliSeconds duration.
 */
using CSADB;
using System;
using System.Management.Automation;

namespace psadb
{
    [Cmdlet(VerbsCommunications.Send, "ADBSwipe"
        , DefaultParameterSetName = "Cartesian")]
    [Alias("adbswipe")]
    public class Send_ADBSwipe : PSCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Cartesian")]
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "Polar")]
        public int X1 { get; set; }
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "Cartesian")]
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "Polar")]
        public int Y1 { get; set; }
        [Parameter(Position = 2, Mandatory = true, ParameterSetName = "Cartesian")]
        public int X2 { get; set; }
        [Parameter(Position = 3, Mandatory = true, ParameterSetName = "Cartesian")]
        public int Y2 { get; set; }
        [Parameter(Position = 2, Mandatory = true, ParameterSetName = "Polar")]
        public double Degree { get; set; }
        [Parameter(Position = 3, Mandatory = true, ParameterSetName = "Polar")]
        public double Radius { get; set; }
        [Parameter(Position = 4, ParameterSetName = "Cartesian")]
        [Parameter(Position = 4, ParameterSetName = "Polar")]
        [Alias("ms")]
        public int MilliSeconds;
        protected override void ProcessRecord()
        {
            // X2 and Y2 are not bound in the Polar set, so this branch computes them and
            // overwrites the properties before the shared Swipe call.
            if (this.ParameterSetName.Contains("Polar"))
            {
                // Degrees are converted to radians, and the int casts truncate each offset toward
                // zero. Example: X1=100, Y1=200, Degree=90, Radius=300 gives a cosine near 6e-17,
                // so X2=100, while Y2=200+300=500.
                var radian = Degree * Math.PI / 180;
                X2 = X1 + (int)(Math.Cos(radian) * Radius);
                Y2 = Y1 + (int)(Math.Sin(radian) * Radius);
            }
            Input.Swipe(X1, Y1, X2, Y2, MilliSeconds);
        }
    }
}
