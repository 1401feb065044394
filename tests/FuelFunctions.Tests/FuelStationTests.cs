/*
 * Seeds Globe once with one fuel-station object, element 100, and four zones under it, each with
 * border points, all visible to "j1user". It then checks what ConnectToDataBases loads into
 * FuelStations and FuelStationAreas. The tests cover zone fields, points put in BorderPoint_Order,
 * defaults for a missing width or geometry, projected Gauss points, a login with no rights, and an
 * unreachable server.
 */
using System.Linq;
using Navigator.Brivetia.Library.Calculator;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    /// <summary>The fuel-station zones a login may see, loaded by ConnectToDataBases.</summary>
    public class FuelStationTests
    {

        /// <summary>
        /// As in the other classes, the class name given to SeedOnce means the inserts run once per
        /// run, not once per test instance.
        /// </summary>
        public FuelStationTests()
        {
            Db.SeedOnce("FuelStationTests", Seed);
        }

        /// <summary>
        /// Status 100 is the active status that Seed inserts. Each element is granted to "j1user",
        /// and its info is "info " plus the id.
        /// </summary>
        static void Element(int id, string code, string name)
        {
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[Elements] ([Element_ID], [ElementStatus_ID], [Element_Code], [Element_Name], [Element_Info]) VALUES (@p0, @p1, @p2, @p3, @p4)", id, 100, code, name, "info " + id);
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[AccessRights] ([Login], [Element_ID]) VALUES (@p0, @p1)", "j1user", id);
        }

        /// <summary>
        /// latLonOrder is read in threes, as latitude into BorderPoint_X, longitude into
        /// BorderPoint_Y, and the point's order. Every zone hangs under element 100 and uses
        /// coordinate system 100 (WGS84), and null width or geometry is stored as NULL.
        /// </summary>
        static void Area(int id, int? geometry, decimal? width, params decimal[] latLonOrder)
        {
            Element(id, "AREA" + id, "Area " + id);
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[ElementRelations] ([HighElement_ID], [LowElement_ID]) VALUES (@p0, @p1)", 100, id);
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[Areas] ([Area_ID], [Element_ID], [SystemCoordinate_ID], [Area_Width], [Area_Geometry]) VALUES (@p0, @p1, @p2, @p3, @p4)", id, id, 100, width, geometry);
            // A length that is not a multiple of three would index past the end of the array at i
            // + 2.
            for (int i = 0; i < latLonOrder.Length; i += 3)
                Db.Exec(Db.Globe, "INSERT INTO [dbo].[BorderPoints] ([Area_ID], [BorderPoint_Order], [BorderPoint_X], [BorderPoint_Y]) VALUES (@p0, @p1, @p2, @p3)", id, (int)latLonOrder[i + 2], latLonOrder[i], latLonOrder[i + 1]);
        }

        static void Seed()
        {
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[ElementStatus] ([ElementStatus_ID], [ElementStatus_Code]) VALUES (@p0, @p1)", 100, "ELEMENTSTATUS.ACTIVE");
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[SystemCoordinates] ([SystemCoordinate_ID], [SystemCoordinate_Code]) VALUES (@p0, @p1)", 100, "WGS84");
            Element(100, "HOZ100", "Fuel station");
            Db.Exec(Db.Globe, "INSERT INTO [dbo].[HozObjects] ([HozObject_ID], [Element_ID]) VALUES (@p0, @p1)", 100, 100);
            // Area 101 has geometry 1, width 40 and a single point, the case the test reads as a
            // circle.
            Area(101, 1, 40m, 55.75m, 37.60m, 1m);
            // The line's two points are stored with order 2 first. The width is null, and the test
            // expects it to load as 10.
            Area(102, 2, null, 55.76m, 37.61m, 2m, 55.75m, 37.61m, 1m);
            // Geometry is null here, and the test expects 1. The four corners are given in the
            // order 3, 1, 2, 4, so sorting them gives the corner lists asserted in the test.
            Area(103, null, 10m, 55.70m, 37.60m, 3m, 55.70m, 37.50m, 1m, 55.80m, 37.50m, 2m, 55.80m, 37.60m, 4m);
            // Area 104 uses the first three corners of 103 with geometry 3.
            Area(103 + 1, 3, null, 55.70m, 37.60m, 3m, 55.70m, 37.50m, 1m, 55.80m, 37.50m, 2m);
        }

        [Fact]
        public void LoadsTheZonesTheLoginMaySee()
        {
            var history = new FuelHistory("G1", "j1user");
            Assert.True(history.ConnectToDataBases(Db.Globe, Db.Universal));

            // There is exactly one station, and its areas come from the ElementRelations rows that
            // put each zone under element 100.
            HozObjectEnvironment station = Assert.Single(history.FuelStations.theHozObjects);
            Assert.Equal(100, station.ID);
            Assert.Equal("HOZ100", station.Code);
            Assert.Equal("ELEMENTSTATUS.ACTIVE", station.StatusCode);
            Assert.Equal(new[] { 101, 102, 103, 104 }, station.theAreas.Keys.OrderBy(k => k).ToArray());
            // FuelStationAreas holds all four areas of the single station.
            Assert.Equal(4, history.FuelStationAreas.Count);

            AreaEnvironment circle = station.theAreas[101];
            Assert.Equal(1, circle.Geometry);
            Assert.Equal(40m, circle.Width);
            Assert.Equal("AREA101", circle.Code);
            Assert.Equal("Area 101", circle.Name);
            Assert.Equal("WGS84", circle.SCCode);

            AreaEnvironment line = station.theAreas[102];
            Assert.Equal(2, line.Geometry);
            Assert.Equal(10m, line.Width);
            // The X values come out ascending because the points are loaded by BorderPoint_Order
            // (1 then 2), not in insert order.
            Assert.Equal(new[] { 55.75m, 55.76m }, line.thePoints.Select(p => p.X).ToArray());

            AreaEnvironment polygon = station.theAreas[103];
            Assert.Equal(1, polygon.Geometry);
            Assert.Equal(new[] { 37.50m, 37.50m, 37.60m, 37.60m }, polygon.thePoints.Select(p => p.Y).ToArray());
            Assert.Equal(new[] { 55.70m, 55.80m, 55.70m, 55.80m }, polygon.thePoints.Select(p => p.X).ToArray());
            // AngularPoint takes longitude first. The first Gauss point must be the GOST
            // projection of order-1 corner 37.50 E, 55.70 N, which shows each border point is
            // projected in the same order.
            PlainPoint plane = new CoordinateProcessor().AngularToPlainGOST(new AngularPoint(37.50m, 55.70m));
            Assert.Equal(plane.X, polygon.theGaussPoints[0].X);
            Assert.Equal(plane.Y, polygon.theGaussPoints[0].Y);
            Assert.Equal(3, station.theAreas[104].Geometry);
        }

        [Fact]
        public void AnotherLoginSeesNoZones()
        {
            var history = new FuelHistory("G1", "nobody");
            Assert.True(history.ConnectToDataBases(Db.Globe, Db.Universal));
            // The connection still succeeds. The login simply has no AccessRights rows, so no
            // station is loaded.
            Assert.Empty(history.FuelStations.theHozObjects);
        }

        [Fact]
        public void NoServerGivesFalse()
        {
            var history = new FuelHistory("G1", "j1user");
            // Port 1 has no server. With Connect Timeout=5, the call is expected to return false
            // rather than throw.
            Assert.False(history.ConnectToDataBases(Db.Connection("GlobeRSU", "1"), Db.Connection("UniversalRSU", "1")));
        }
    }
}
