/*
 * Exercises FuelHistory's in-memory processing on lists built by History: the median and zero
 * filters, fill and discharge detection through GetFuelEvents and GetFuelDischarges, and the trend
 * thresholds that decide what counts. Other tests check the slow-point rule for standing, the
 * gluing of fills that follow close on each other, and how FillDistance sums travel while holding
 * bad or jumping fixes.
 */
using System.Collections.Generic;
using System.Linq;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    /// <summary>Filters, fills and drains by level trend, and travelled distance.</summary>
    public class TrendEventTests
    {
        /// <summary>
        /// Built with the parameterless constructor and never connected; every test here works on
        /// lists only.
        /// </summary>
        readonly FuelHistory fuel = new FuelHistory();

        [Fact]
        public void MediaFilterTakesTheWindowMedianAndKeepsTheCentrePoint()
        {
            // With aperture 3, index 1 becomes median(10, 50, 10) = 10, and index 3 stays
            // median(10, 10, 30) = 10.
            var source = History.Of(10, 50, 10, 10, 30, 30);
            source[1].Speed = 7;
            var filtered = fuel.DoMediaFilter(source, 3);
            Assert.Equal(new[] { 10m, 10m, 10m, 10m, 30m, 30m }, filtered.Select(p => p.Volume).ToArray());
            // The filtered points keep the centre point's speed and time and carry the median
            // volume. The source list is left with its own 50.
            Assert.Equal(7, filtered[1].Speed);
            Assert.Equal(source[1].TimeEvent, filtered[1].TimeEvent);
            Assert.Equal(50m, source[1].Volume);
            // no more points than the aperture: the list itself comes back
            Assert.Same(source, fuel.DoMediaFilter(source, 6));
            // a wider window keeps the edge points too
            source = History.Of(10, 50, 10, 10, 30, 30, 30, 90, 30, 30);
            // With aperture 5, index 3 becomes median(50, 10, 10, 30, 30) = 30, and the spike at
            // index 7 becomes median(30, 30, 90, 30, 30) = 30.
            filtered = fuel.DoMediaFilter(source, 5);
            Assert.Equal(new[] { 10m, 10m, 10m, 30m, 30m, 30m, 30m, 30m, 30m, 30m }, filtered.Select(p => p.Volume).ToArray());
            // The filter does not change how many points there are or their times.
            Assert.Equal(source.Select(p => p.TimeEvent), filtered.Select(p => p.TimeEvent));
        }

        [Fact]
        public void ZeroFilterDropsEmptyReadings()
        {
            // Both the 0 and the negative -1 are dropped. An empty list gives an empty result, not
            // null.
            Assert.Equal(new[] { 5m, 7m }, fuel.DoZeroFilter(History.Of(0, 5, -1, 7)).Select(p => p.Volume).ToArray());
            Assert.Empty(fuel.DoZeroFilter(new List<FuelLevelType>()));
        }

        [Fact]
        public void FindsAFillAndADrainWhileStanding()
        {
            // The volume is flat at 50 to minute 2, rises by 10 a minute to 80 at minute 5, holds
            // to minute 11, then drops to 60 by minute 13.
            var history = History.Of(50, 50, 50, 60, 70, 80, 80, 80, 80, 80, 80, 80, 70, 60, 60);
            // The trend is a 30 l rise over 180 s and a 20 l fall over 120 s. Both pass a time of
            // 60 s, a rate of 0.01 l/s and a volume of 5.
            ScanFuelType scan = fuel.GetFuelEvents(history, History.Trend(1, 0.01m, 60, 5), 5);

            ScanFuelItemType fill = Assert.Single(scan.FillEvents);
            Assert.Equal(50m, fill.Level.Begin);
            Assert.Equal(80m, fill.Level.Finish);
            // The fill starts at minute 2, the last flat point before the rise.
            Assert.Equal(History.T0.AddMinutes(2), fill.BeginPoint.TimeEvent);
            ScanFuelItemType drain = Assert.Single(scan.DischargeEvents);
            Assert.Equal(-20m, drain.Level.Change);
            Assert.Equal(50m, scan.BeginVolume);
            Assert.Equal(60m, scan.EndVolume);
            Assert.Equal(30m, scan.FillVolume);
            Assert.Equal(-20m, scan.DischargeVolume);
            // The asserted 20 equals the begin volume plus fills minus the end volume: 50 + 30 −
            // 60.
            Assert.Equal(20m, scan.UseVolume);
            // A two-point history gives null rather than an empty scan.
            Assert.Null(fuel.GetFuelEvents(History.Of(1, 2), History.Trend(1), 5));
        }

        [Fact]
        public void ARunStartsWhereThePreviousOneStopped()
        {
            // The volumes 50, 60, 70 and then down to 60 give one fill and one drain. The drain
            // begins at 70, the point where the fill ended.
            ScanFuelType scan = fuel.GetFuelEvents(History.Of(50, 60, 70, 60, 60), History.Trend(1), 5);
            Assert.Single(scan.FillEvents);
            ScanFuelItemType drain = Assert.Single(scan.DischargeEvents);
            Assert.Equal(70m, drain.Level.Begin);
            Assert.Equal(60m, drain.Level.Finish);

            // The fall slows from 5 to 10 l per minute partway, yet it stays one run from 70 down
            // to 55.
            var discharges = fuel.GetFuelDischarges(History.Of(50, 60, 70, 65, 55, 55),
                new DischargeEventParamSet { CoefPrec = 1, CoefValue = 0, CoefTime = 0, MinVolume = 0 }, 5);
            drain = Assert.Single(discharges);
            Assert.Equal(70m, drain.Level.Begin);
            Assert.Equal(55m, drain.Level.Finish);
        }

        /// <summary>
        /// For speeds of length n, minutes 0 to 2 sit at 50, then minutes 3 to n + 1 rise by 10,
        /// and a last flat point follows. Speeds go on minutes 2 to n + 1; for (9, 9, 9) that gives
        /// 50, 50, 50, 60, 70, 70.
        /// </summary>
        static int FillsWithSpeeds(FuelHistory fuel, params int[] speeds)
        {
            // flat at 50, then a rise of 10 a minute over the points given speeds
            var history = History.Of(50, 50, 50);
            for (int i = 1; i < speeds.Length; i++) history.Add(History.Point(2 + i, 50 + 10 * i));
            for (int i = 0; i < speeds.Length; i++) history[2 + i].Speed = speeds[i];
            history.Add(History.Point(2 + speeds.Length, 50 + 10 * (speeds.Length - 1)));
            return fuel.GetFuelEvents(history, History.Trend(1), 5).FillCount;
        }

        [Fact]
        public void IsStopNeedsEnoughSlowPoints()
        {
            // Speed 9 on every point of the rise gives no fill, while one 0 among three points is
            // enough.
            Assert.Equal(0, FillsWithSpeeds(fuel, 9, 9, 9));
            Assert.Equal(1, FillsWithSpeeds(fuel, 9, 0, 9));
            // Changing one 9 to a 5 is the only difference between these two cases and turns the
            // fill on, so 5 counts as slow here.
            Assert.Equal(0, FillsWithSpeeds(fuel, 0, 9, 9, 9, 9));
            Assert.Equal(1, FillsWithSpeeds(fuel, 0, 5, 9, 9, 9));
            // Six zeros and four nines give no fill, while seven zeros and three nines give one.
            Assert.Equal(0, FillsWithSpeeds(fuel, 0, 0, 0, 0, 0, 0, 9, 9, 9, 9));
            Assert.Equal(1, FillsWithSpeeds(fuel, 0, 0, 0, 0, 0, 0, 0, 9, 9, 9));
        }

        /// <summary>
        /// The first rise ends at minute 4, and the second starts at minute 4 + gapMinutes, ending
        /// at 90 two minutes later. A gap of 4 puts the second start at minute 8.
        /// </summary>
        static ScanFuelType TwoFills(FuelHistory fuel, int gapMinutes)
        {
            // 50 -> 70 over minutes 2..4, flat, then 70 -> 90 starting gapMinutes after minute 4
            var history = new List<FuelLevelType> { History.Point(0, 50), History.Point(1, 50), History.Point(2, 50), History.Point(3, 60), History.Point(4, 70) };
            int start = 4 + gapMinutes;
            for (int m = 5; m <= start; m++) history.Add(History.Point(m, 70));
            history.Add(History.Point(start + 1, 80));
            history.Add(History.Point(start + 2, 90));
            history.Add(History.Point(start + 3, 90));
            return fuel.GetFuelEvents(history, History.Trend(1), 5);
        }

        [Fact]
        public void FillsLessThanFiveMinutesApartAreGlued()
        {
            // A gap of 4 minutes joins the two rises into one fill from 50 to 90. A gap of 5
            // leaves two fills.
            ScanFuelItemType glued = Assert.Single(TwoFills(fuel, 4).FillEvents);
            Assert.Equal(50m, glued.Level.Begin);
            Assert.Equal(90m, glued.Level.Finish);
            Assert.Equal(2, TwoFills(fuel, 5).FillCount);
        }

        [Fact]
        public void TrendBoundsDecideWhatCounts()
        {
            // 50 -> 70 in 120 s: 1/6 l a second
            var history = History.Of(50, 50, 50, 60, 70, 70, 70);
            // A precision of 10 rejects this rise while 9.99 accepts it.
            Assert.Equal(0, fuel.GetFuelEvents(history, History.Trend(10), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(history, History.Trend(9.99m), 5).FillCount);
            // The rate is 20 / 120 ≈ 0.1667 l/s, so a minimum of 0.17 rejects it and 0.16 accepts
            // it.
            Assert.Equal(0, fuel.GetFuelEvents(history, History.Trend(1, coefValue: 0.17m), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(history, History.Trend(1, coefValue: 0.16m), 5).FillCount);
            // The rise lasts exactly 120 s, and equal is enough to pass, as it is for the volume
            // bound of 20 below.
            Assert.Equal(0, fuel.GetFuelEvents(history, History.Trend(1, coefTime: 121), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(history, History.Trend(1, coefTime: 120), 5).FillCount);
            Assert.Equal(0, fuel.GetFuelEvents(history, History.Trend(1, minVolume: 20.001m), 5).FillCount);
            Assert.Equal(1, fuel.GetFuelEvents(history, History.Trend(1, minVolume: 20), 5).FillCount);
        }

        [Fact]
        public void FillDistanceSumsCorrectFixesAndHoldsJumps()
        {
            var list = new List<FuelLevelType>
            {
                History.Point(0, 50, lon: 37.600m), History.Point(1, 50, lon: 37.601m),
                History.Point(2, 50, lon: 38.500m), History.Point(3, 50, lon: 37.602m),
                History.Point(4, 50, lon: 37.603m)
            };
            // The last point is marked as a bad fix, so it must not add distance.
            list[4].IsCorrect = false;
            // With 250 passed, the jump of about 0.9° of longitude at minute 2 is not counted as
            // travel.
            fuel.FillDistance(list, 250);

            double d01 = (double)NavigatorUtilities.SegmentLength(37.600m, 55.75m, 37.601m, 55.75m) * 1000;
            double d13 = (double)NavigatorUtilities.SegmentLength(37.601m, 55.75m, 37.602m, 55.75m) * 1000;
            Assert.Equal(d01, list[1].Distance, 6);
            // The jumping point adds nothing and takes the previous coordinates (37.601), so the
            // next step is measured from there.
            Assert.Equal(d01, list[2].Distance, 6);
            Assert.Equal(37.601m, list[2].Longitude);
            // Minute 3 adds only the 37.601 to 37.602 step. Minute 4 then holds that total because
            // its fix is not correct.
            Assert.Equal(d01 + d13, list[3].Distance, 6);
            Assert.Equal(d01 + d13, list[4].Distance, 6);
        }
    }
}
