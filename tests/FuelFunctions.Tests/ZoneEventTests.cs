/*
 * Checks FuelHistory's fill and discharge detection against zones stored in the database. Seed
 * inserts parent element 600 with three child areas: a point, a two-point line and a four-corner
 * polygon. Each area is granted to the login that fuel is built with. Day builds a
 * minute-by-minute history whose stop can be placed at any coordinate. The facts run that history
 * through both scan methods while varying position, speed, minimum volumes and parameter sets.
 */
using System;
using System.Collections.Generic;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    /// <summary>Fills found where the vehicle stood in a fuel-station zone loaded by ConnectToDataBases.</summary>
    public class ZoneEventTests
    {
        readonly FuelHistory fuel = new FuelHistory("G600", "j6user");

        public ZoneEventTests()
        {
            Db.SeedOnce("ZoneEventTests", Seed);
            // xUnit builds a new instance for every fact, so this connect runs each time, and a
            // false result fails the fact before it starts.
            Assert.True(fuel.ConnectToDataBases(Db.Globe, Db.Universal));
        }

        static void G(string sql, params object[] values) { Db.Exec(Db.Globe, sql, values); }

        /// <summary>
        /// Every element gets status 600 and the code "E" followed by its id, and is granted to
        /// 'j6user', the login passed to FuelHistory.
        /// </summary>
        static void Element(int id)
        {
            G("INSERT INTO [dbo].[Elements] ([Element_ID], [ElementStatus_ID], [Element_Code]) VALUES (@p0, 600, @p1)", id, "E" + id);
            G("INSERT INTO [dbo].[AccessRights] ([Login], [Element_ID]) VALUES ('j6user', @p0)", id);
        }

        /// <summary>
        /// Area_ID equals Element_ID, and the area sits under element 600 in coordinate system 600.
        /// latLon is read in pairs as X then Y, so it needs an even length. The order column gets
        /// the pair's index in the array: 0, 2, 4 and so on.
        /// </summary>
        static void Area(int id, int geometry, decimal width, params decimal[] latLon)
        {
            Element(id);
            G("INSERT INTO [dbo].[ElementRelations] ([HighElement_ID], [LowElement_ID]) VALUES (600, @p0)", id);
            G("INSERT INTO [dbo].[Areas] ([Area_ID], [Element_ID], [SystemCoordinate_ID], [Area_Width], [Area_Geometry]) VALUES (@p0, @p0, 600, @p1, @p2)", id, width, geometry);
            for (int i = 0; i < latLon.Length; i += 2)
                G("INSERT INTO [dbo].[BorderPoints] ([Area_ID], [BorderPoint_Order], [BorderPoint_X], [BorderPoint_Y]) VALUES (@p0, @p1, @p2, @p3)", id, i, latLon[i], latLon[i + 1]);
        }

        static void Seed()
        {
            G("INSERT INTO [dbo].[ElementStatus] ([ElementStatus_ID], [ElementStatus_Code]) VALUES (600, 'ELEMENTSTATUS.ACTIVE')");
            G("INSERT INTO [dbo].[SystemCoordinates] ([SystemCoordinate_ID], [SystemCoordinate_Code]) VALUES (600, 'WGS84')");
            Element(600);
            G("INSERT INTO [dbo].[HozObjects] ([HozObject_ID], [Element_ID]) VALUES (600, 600)");
            // 601 is a single point with width 200. 602 is a line along 55.76 from 37.60 to 37.62
            // with width 100. 603 is a rectangle spanning 55.70–55.72 and 37.50–37.54 with width
            // 0.
            Area(601, 1, 200, 55.75m, 37.60m);
            Area(602, 2, 100, 55.76m, 37.60m, 55.76m, 37.62m);
            Area(603, 3, 0, 55.70m, 37.50m, 55.70m, 37.54m, 55.72m, 37.54m, 55.72m, 37.50m);
        }

        /// <summary>Drives to (lat, lon), fills 50 -> 100 there standing, drives on, then drains 100 -> 70 standing.</summary>
        static List<FuelLevelType> Day(decimal lat, decimal lon)
        {
            var list = new List<FuelLevelType>();
            // The index is the minute offset from History.T0. Points 4–7 stand at the target while
            // rising 50, 60, 80, 100. Points 0–3 and 8–11 move at 40 far away. Points 12–16 stand
            // elsewhere while falling 100, 85, 70.
            decimal[] volumes = { 50, 50, 50, 50, 50, 60, 80, 100, 100, 100, 100, 100, 100, 85, 70, 70, 70 };
            for (int m = 0; m < volumes.Length; m++)
            {
                if (m >= 4 && m <= 7) list.Add(History.Point(m, volumes[m], 0, lat, lon));
                else if (m >= 12) list.Add(History.Point(m, volumes[m], 0, 55.95m, 37.95m));
                else list.Add(History.Point(m, volumes[m], 40, 55.90m, 37.90m));
            }
            return list;
        }

        /// <summary>
        /// Fills need at least 20 and drains at least 10. Day's 50 fill and 30 drain clear both.
        /// </summary>
        static ScanFuel1MeaningParamSet Method1()
        {
            return new ScanFuel1MeaningParamSet
            {
                FillParams = new FillEventParamSet { ApertureSize = 1, MinVolume = 20 },
                DischargeParams = new DischargeEventParamSet { ApertureSize = 1, CoefPrec = 1, CoefValue = 0.01m, CoefTime = 60, MinVolume = 10 }
            };
        }

        [Fact]
        public void Method1FindsTheFillAtTheStationAndTheDrainElsewhere()
        {
            // UseVolume is the begin volume 50, plus the 50 filled, minus the end volume 70,
            // giving 30.
            ScanFuelType scan = fuel.GetFuelEvents(Day(55.75m, 37.601m), Method1(), 5);

            ScanFuelItemType fill = Assert.Single(scan.FillEvents);
            Assert.Equal(50m, fill.Level.Begin);
            Assert.Equal(100m, fill.Level.Finish);
            Assert.Equal(History.T0.AddMinutes(4), fill.BeginPoint.TimeEvent);
            Assert.Equal(History.T0.AddMinutes(7), fill.EndPoint.TimeEvent);
            ScanFuelItemType drain = Assert.Single(scan.DischargeEvents);
            Assert.Equal(-30m, drain.Level.Change);
            Assert.Equal(History.T0.AddMinutes(12), drain.BeginPoint.TimeEvent);
            Assert.Equal(50m, scan.BeginVolume);
            Assert.Equal(70m, scan.EndVolume);
            Assert.Equal(30m, scan.UseVolume);
        }

        [Fact]
        public void ErrorsReachTheCaller()
        {
            var fillsOnly = new ScanFuel1MeaningParamSet { FillParams = Method1().FillParams };
            // Without DischargeParams, method 1 lets a NullReferenceException out of
            // GetFuelEvents; a null set for method 2 does the same.
            Assert.Throws<NullReferenceException>(() => fuel.GetFuelEvents(Day(55.75m, 37.601m), fillsOnly, 5));
            Assert.Throws<NullReferenceException>(() => fuel.GetFuelEvents(Day(55.75m, 37.601m), (ScanFuel2MeaningParamSet)null, 5, 60));
        }

        [Fact]
        public void EachZoneShapeCountsOnlyInside()
        {
            // Point zone: 37.601 is about 63 m east of the centre and counts, while 37.603, about
            // 188 m east, does not. Line zone: 55.7602 is about 22 m off and counts, while 55.761,
            // about 111 m off, does not. Polygon: 55.71 is inside, and 55.73 is past the 55.72
            // edge.
            Assert.Equal(1, fuel.GetFuelEvents(Day(55.75m, 37.601m), Method1(), 5).FillCount);
            Assert.Equal(0, fuel.GetFuelEvents(Day(55.75m, 37.603m), Method1(), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(Day(55.7602m, 37.61m), Method1(), 5).FillCount);
            Assert.Equal(0, fuel.GetFuelEvents(Day(55.761m, 37.61m), Method1(), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(Day(55.71m, 37.52m), Method1(), 5).FillCount);
            Assert.Equal(0, fuel.GetFuelEvents(Day(55.73m, 37.52m), Method1(), 5).FillCount);
        }

        [Fact]
        public void FillsNeedAStandingVisitAndMinVolume()
        {
            var moving = Day(55.75m, 37.601m);
            // Only the speed of the stop points changes, yet the fill disappears.
            for (int m = 4; m <= 7; m++) moving[m].Speed = 20;
            Assert.Equal(0, fuel.GetFuelEvents(moving, Method1(), 5).FillCount);

            var parameters = Method1();
            // Raised to just above the 50 that Day fills.
            parameters.FillParams.MinVolume = 50.001m;
            Assert.Equal(0, fuel.GetFuelEvents(Day(55.75m, 37.601m), parameters, 5).FillCount);
        }

        [Fact]
        public void Method2ComparesTheFirstStopPointWithTheFirstAfter()
        {
            var parameters = new ScanFuel2MeaningParamSet { ApertureSize = 3, FillMinVolume = 20, DischargeMinVolume = 10 };
            ScanFuelType scan = fuel.GetFuelEvents(Day(55.71m, 37.52m), parameters, 5, 60);

            ScanFuelItemType fill = Assert.Single(scan.FillEvents);
            Assert.Equal(50m, fill.Level.Begin);
            Assert.Equal(100m, fill.Level.Finish);
            // The fill ends at minute 8, the first point after the stop, and begins at minute 4's
            // level of 50.
            Assert.Equal(History.T0.AddMinutes(8), fill.EndPoint.TimeEvent);
            Assert.Empty(scan.DischargeEvents);
            // 30 again, from 50 + 50 − 70, even though no discharge is reported.
            Assert.Equal(30m, scan.UseVolume);

            var flagged = Day(55.71m, 37.52m);
            // The list has already been through GetFuelEvents. With FillMinVolume above 50 and an
            // empty list of time ranges, GetEvents returns nothing.
            fuel.GetFuelEvents(flagged, parameters, 5, 60);
            parameters.FillMinVolume = 50.001m;
            Assert.Empty(fuel.GetEvents(flagged, parameters, new List<Tuple<DateTime, DateTime>>()));
        }
    }
}
