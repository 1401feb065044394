/*
 * Reads a garage, a login and a time range from the command line, connects a FuelHistory object to
 * two databases and prints what it finds. Control runs in one fixed order: connect, list the
 * fuel-station areas, load the points for the range, apply the zero filter and then the median
 * filter, and run three event searches over the same filtered list. The FuelHistory instance is
 * the only shared state, and the code reaches its areas and history only after ConnectToDataBases
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Navigator.Brivetia.Services.FuelFunctions;

namespace FuelFunctions.Example
{
    /// <summary>
    /// A caller's part: connect, read a vehicle's fuel history, filter it and find its fills and
    /// drains three ways. Usage: FuelFunctions.Example.exe GARAGE LOGIN FROM TO
    /// (times as yyyy-MM-dd[ HH:mm]). The databases are the SQL Server stand-in on 127.0.0.1, port
    /// SQLSTANDIN_PORT (default 14330); FUEL_GLOBE_DB and FUEL_UNIVERSAL_DB replace the connection strings.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly four arguments are required. The distinct code 2 lets a caller tell a usage
            // error from the connection failure that returns 1.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: FuelFunctions.Example.exe GARAGE LOGIN FROM TO");
                return 2;
            }
            // ParseExact tries each pattern in turn, so a value with only the day part means
            // midnight of that day. Input matching none of them makes it throw FormatException
            // before any connection is tried.
            string[] formats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss" };
            DateTime from = DateTime.ParseExact(args[2], formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
            DateTime to = DateTime.ParseExact(args[3], formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
            // An environment variable wins over the local default. The port only affects strings
            // built by Connection, so it is ignored for a database whose full string is set.
            string port = Environment.GetEnvironmentVariable("SQLSTANDIN_PORT") ?? "14330";
            string globe = Environment.GetEnvironmentVariable("FUEL_GLOBE_DB") ?? Connection("GlobeRSU", port);
            string universal = Environment.GetEnvironmentVariable("FUEL_UNIVERSAL_DB") ?? Connection("UniversalRSU", port);

            var fuel = new FuelHistory(args[0], args[1]);
            if (!fuel.ConnectToDataBases(globe, universal))
            {
                Console.Error.WriteLine("could not connect to " + globe);
                return 1;
            }
            Console.WriteLine("Fuel-station zones for " + args[1] + ": " + fuel.FuelStationAreas.Count);
            foreach (AreaEnvironment area in fuel.FuelStationAreas)
                Console.WriteLine("  " + area.Code + " (" + area.Name + "), geometry " + area.Geometry + ", width " + area.Width.ToString("0.##", CultureInfo.InvariantCulture) + " m");

            List<FuelLevelType> history = fuel.GetFuelHistory(from, to);
            Console.WriteLine("History of " + args[0] + " from " + from.ToString("yyyy-MM-dd HH:mm") + " to " + to.ToString("yyyy-MM-dd HH:mm") + ": " + history.Count + " points");
            // Each filter's result replaces history. The median filter therefore works on
            // zero-filtered points, and all three searches share the doubly filtered list.
            history = fuel.DoZeroFilter(history);
            history = fuel.DoMediaFilter(history, 3);
            Console.WriteLine("After the zero and median filters: " + history.Count + " points");
            // The last point's Distance is taken as the total and divided by 1000 for kilometres.
            // The guard keeps an empty list from being indexed at -1.
            if (history.Count > 0)
                Console.WriteLine("Distance: " + (history[history.Count - 1].Distance / 1000).ToString("0.0", CultureInfo.InvariantCulture) + " km");

            var trend = new FuelEventParamSet { CoefValue = 0.005m, CoefTime = 300, MinVolume = 20 };
            // Every search gets 5 as its third argument, and method 2 also gets 600.
            Print("Level trend", fuel.GetFuelEvents(history, new FuelMeaningParamSet { CoefPrec = 2, FillParams = trend, DischargeParams = trend }, 5));
            Print("Fuel stations, method 1", fuel.GetFuelEvents(history, new ScanFuel1MeaningParamSet
            {
                FillParams = new FillEventParamSet { ApertureSize = 3, MinVolume = 20 },
                DischargeParams = new DischargeEventParamSet { ApertureSize = 3, CoefPrec = 2, CoefValue = 0.005m, CoefTime = 300, MinVolume = 20 }
            }, 5));
            Print("Fuel stations, method 2", fuel.GetFuelEvents(history, new ScanFuel2MeaningParamSet { ApertureSize = 3, FillMinVolume = 20, DischargeMinVolume = 20 }, 5, 600));
            return 0;
        }

        /// <summary>
        /// Builds a SQL Server connection string for the given catalog on the loopback address,
        /// with host and port joined by a comma as that format expects.
        /// </summary>
        static string Connection(string database, string port)
        {
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=" + database + ";User ID=fuel;Password=fuel";
        }

        /// <summary>
        /// Formats with one decimal and invariant culture, so the separator is always a dot. For
        /// example, 12.34 prints as 12.3 and 2.25 as 2.3, since a custom format rounds midpoints
        /// away from zero.
        /// </summary>
        static string L(decimal volume)
        {
            return volume.ToString("0.0", CultureInfo.InvariantCulture);
        }

        static void Print(string title, ScanFuelType scan)
        {
            // A null result is reported as too few points. Otherwise the totals line is followed
            // by every fill event and then every drain event.
            if (scan == null)
            {
                Console.WriteLine(title + ": too few points");
                return;
            }
            Console.WriteLine(title + ": begin " + L(scan.BeginVolume) + " l, end " + L(scan.EndVolume) + " l, used " + L(scan.UseVolume)
                + " l; fills " + scan.FillCount + " (" + L(scan.FillVolume) + " l), drains " + scan.DischargeCount + " (" + L(scan.DischargeVolume) + " l)");
            foreach (ScanFuelItemType item in scan.FillEvents) PrintEvent(item);
            foreach (ScanFuelItemType item in scan.DischargeEvents) PrintEvent(item);
        }

        static void PrintEvent(ScanFuelItemType item)
        {
            Console.WriteLine("  " + item.EventCode + " " + item.BeginPoint.TimeEvent.ToString("HH:mm") + "-" + item.EndPoint.TimeEvent.ToString("HH:mm")
                + ": " + L(item.Level.Begin) + " -> " + L(item.Level.Finish) + " l (" + L(item.Level.Change) + ")");
        }
    }
}
