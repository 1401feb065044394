using System;
using Navigator.Brivetia.Library.Calculator;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    public class ProjectionTests
    {
        static PlainPoint Project(decimal lon, decimal lat)
        {
            return new CoordinateProcessor().AngularToPlainGOST(new AngularPoint(lon, lat));
        }

        [Fact]
        public void PlaneDistanceMatchesGreatCircle()
        {
            PlainPoint a = Project(37.60m, 55.75m);
            PlainPoint b = Project(37.65m, 55.78m);
            double plane = Math.Sqrt(Math.Pow((double)(a.X - b.X), 2) + Math.Pow((double)(a.Y - b.Y), 2));
            double sphere = (double)NavigatorUtilities.SegmentLength(37.60m, 55.75m, 37.65m, 55.78m) * 1000;
            Assert.InRange(plane, sphere * 0.995, sphere * 1.005);
        }

        [Fact]
        public void ZoneAndFalseEastingAreCarriedInY()
        {
            // 39 E is the central meridian of zone 7, so Y is 7 500 000 m there.
            PlainPoint p = Project(39m, 50m);
            Assert.Equal(7500000m, Math.Round(p.Y, 3));
            // Northing on the central meridian is the meridian arc: about 5 540 000 m at 50 N.
            Assert.InRange(p.X, 5538000m, 5542000m);
        }
    }
}
