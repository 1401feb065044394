/*
 * Seeds both databases once per run with cars, fuel sensors, calibration tables, snapshots and raw
 * measures, then reads histories through FuelHistory and checks volumes, fixes, speeds, validity
 * and distances. The constructor runs the seed before any test reads, whatever order xUnit picks,
 * and G and U send parameterised inserts to the Globe or Universal connection. A car is joined
 * across the databases by its serial number: Globe holds the car, its controller and sensors, and
 * Universal holds the source and its snapshots under the same serial. Connect fails the test
 * unless ConnectToDataBases returned true. The last test calls
 * UniversalDataContext.Fuel_SelectHistory directly to see the raw rows behind a history.
 */
using System;
using System.Linq;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    /// <summary>A vehicle's fuel history read from both databases.</summary>
    public class FuelHistoryTests
    {
        /// <summary>
        /// Every seeded time is a minute offset from T0, so a query window such as T0 to T0 + 5
        /// minutes picks out readings by minute.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        /// <summary>
        /// xUnit builds a new instance for every test, and the name passed to SeedOnce makes the
        /// inserts run once for the whole run rather than once per test.
        /// </summary>
        public FuelHistoryTests()
        {
            Db.SeedOnce("FuelHistoryTests", Seed);
        }

        /// <summary>
        /// Exec's row count is dropped; a failing insert still throws out of the seed.
        /// </summary>
        static void G(string sql, params object[] values) { Db.Exec(Db.Globe, sql, values); }
        static void U(string sql, params object[] values) { Db.Exec(Db.Universal, sql, values); }

        /// <summary>
        /// Uses the car id as its element, controller and source id, and gives the controller and
        /// the source the same serial, which is how readings in Universal reach the car in Globe.
        /// Status 200 is the active status that Seed inserts, and the access row is for "j2user",
        /// the login Connect defaults to.
        /// </summary>
        static void Car(int id, string garage, int serial, string port1, string port2)
        {
            G("INSERT INTO [dbo].[Elements] ([Element_ID], [ElementStatus_ID], [Element_Code]) VALUES (@p0, @p1, @p2)", id, 200, "CAR" + id);
            G("INSERT INTO [dbo].[Cars] ([Element_ID], [Car_GarageNumber], [Source_SerialNumber]) VALUES (@p0, @p1, @p2)", id, garage, serial);
            G("INSERT INTO [dbo].[AccessRights] ([Login], [Element_ID]) VALUES (@p0, @p1)", "j2user", id);
            G("INSERT INTO [dbo].[ElementProperties] ([Element_ID], [Property_Code], [Property_Value]) VALUES (@p0, @p1, @p2)", id, "PROPCAR.SENSOR.FUEL.LEVEL.PORT.1", port1);
            // With port2 null the car has only port 1, as the analog cars 210 and 220 do.
            if (port2 != null)
                G("INSERT INTO [dbo].[ElementProperties] ([Element_ID], [Property_Code], [Property_Value]) VALUES (@p0, @p1, @p2)", id, "PROPCAR.SENSOR.FUEL.LEVEL.PORT.2", port2);
            G("INSERT INTO [dbo].[FuelControllers] ([FuelController_ID], [FuelController_SerialNumber]) VALUES (@p0, @p1)", id, serial);
            // Model, submodel and version all take @p3 ("M"), and the source is registered a year
            // before T0.
            U("INSERT INTO [dbo].[Sources] ([Source_ID], [Source_Code], [Source_SerialNumber], [Source_Model], [Source_SubModel], [Source_Version], [Source_DateTimeRegistration], [Source_Activity]) VALUES (@p0, @p1, @p2, @p3, @p3, @p3, @p4, @p5)", id, "S" + id, serial, "M", T0.AddYears(-1), 1);
        }

        /// <summary>
        /// The controller id is the car id, because Car stores each controller under its car's id.
        /// Seed uses type 200 for stabilised and 201 for simple sensors.
        /// </summary>
        static void Sensor(int id, int car, string port, string serial, int type)
        {
            G("INSERT INTO [dbo].[FuelSensors] ([FuelSensor_ID], [FuelController_ID], [FuelSensorType_ID], [FuelSensor_PortCode], [FuelSensor_SerialNumber]) VALUES (@p0, @p1, @p2, @p3, @p4)", id, car, type, port, serial);
        }

        /// <summary>
        /// Latitude is always 55.75, so only longitude moves. A negative gpsStatus writes the
        /// snapshot with no position row at all.
        /// </summary>
        static void Shot(int id, int source, int minute, decimal lon, int speed, int gpsStatus)
        {
            U("INSERT INTO [dbo].[SnapShots] ([SnapShot_ID], [SnapShot_GUID], [Source_ID]) VALUES (@p0, @p1, @p2)", id, "shot-" + id, source);
            if (gpsStatus >= 0)
                U("INSERT INTO [dbo].[Positions] ([Position_ObjectStatus], [Position_GSMStatus], [Position_GPSStatus], [Position_DateTime], [Position_Latitude], [Position_Longitude], [Position_Direction], [Position_Speed], [Position_Flash], [Source_ID], [SnapShot_ID]) VALUES (0, 0, @p0, @p1, @p2, @p3, 0, @p4, 0, @p5, @p6)",
                    gpsStatus, T0.AddMinutes(minute), 55.75m, lon, speed, source, id);
        }

        /// <summary>
        /// The serial column is fixed at 1, and lls1 and lls2 are the raw values for ports LLS1 and
        /// LLS2.
        /// </summary>
        static void Kdut(int shot, int minute, int lls1, int lls2)
        {
            U("INSERT INTO [dbo].[KDutMeasures] ([SnapShot_ID], [KDutMeasure_DateTime], [KDutMeasure_Serial], [KDutMeasure_LLS1], [KDutMeasure_LLS2]) VALUES (@p0, @p1, 1, @p2, @p3)", shot, T0.AddMinutes(minute), lls1, lls2);
        }

        /// <summary>
        /// Only DAC1 carries the sensor output and the other three DACs are zero. The power value
        /// is the reading's supply, which the simple-sensor case uses for rescaling.
        /// </summary>
        static void Adut(int shot, int minute, int dac1, int power)
        {
            U("INSERT INTO [dbo].[BaseMeasures] ([SnapShot_ID], [BaseMeasure_EventTime], [BaseMeasure_DAC1], [BaseMeasure_DAC2], [BaseMeasure_DAC3], [BaseMeasure_DAC4], [BaseMeasure_DACPower]) VALUES (@p0, @p1, @p2, 0, 0, 0, @p3)", shot, T0.AddMinutes(minute), dac1, power);
        }

        /// <summary>
        /// Car 200 is given port 1 as " lls1 " with spaces and lower case, while its sensor is on
        /// "LLS1". The expected volumes include LLS1, so the ports must match despite case and
        /// surrounding spaces.
        /// </summary>
        static void Seed()
        {
            G("INSERT INTO [dbo].[ElementStatus] ([ElementStatus_ID], [ElementStatus_Code]) VALUES (@p0, @p1)", 200, "ELEMENTSTATUS.ACTIVE");
            G("INSERT INTO [dbo].[FuelSensorTypes] ([FuelSensorType_ID], [FuelSensorType_Code]) VALUES (200, @p0), (201, @p1)", "FUELSENSORTYPE.STABILIZED", "FUELSENSORTYPE.SIMPLE");

            // LLS1 and LLS2: one calibration, 0 -> 0 l, 1000 -> 100 l, 2000 -> 300 l (rows stored out of order).
            Car(200, "G200", 2000, " lls1 ", "LLS2");
            Sensor(200, 200, "LLS1", "2000", 201);
            G("INSERT INTO [dbo].[SensorFuelLLS] ([FuelSensor_ID], [SensorFuelLLS_Fuel], [SensorFuelLLS_Value]) VALUES (200, @p0, @p1), (200, @p2, @p3), (200, @p4, @p5)", 300m, 2000m, 0m, 0m, 100m, 1000m);
            // Three shots fall in the test window at minutes 0 to 2, 0.001° of longitude apart.
            // Minute 10 lies outside it.
            Shot(201, 200, 0, 37.600m, 0, 3);
            Shot(202, 200, 1, 37.601m, 10, 3);
            // GPS status 131 is the one the tests expect to come back with IsCorrect false, while
            // status 3 is correct.
            Shot(203, 200, 2, 37.602m, 20, 131);
            Shot(204, 200, 10, 37.700m, 30, 3);
            Kdut(201, 0, 500, 1500);
            // 3000 lies above the last calibration point of 2000, and the test expects it clamped
            // to 300 l.
            Kdut(202, 1, 3000, 0);
            Kdut(203, 2, 1000, 1250);
            // This reading at minute 10 must not show up in any five-minute query.
            Kdut(204, 10, 1000, 1000);

            // A/INP1: output 0 -> 0 l, 10 -> 100 l at a supply of 24; one stabilised sensor, one not.
            Car(210, "G210", 2100, "A/INP1", null);
            // Lower-case "a/inp1" against sensor port "A/INP1" shows that analog ports also match
            // without regard to case.
            Car(220, "G220", 2200, "a/inp1", null);
            Sensor(210, 210, "A/INP1", "2100", 200);
            Sensor(220, 220, "A/INP1", "2200", 201);
            // Both sensors get the same two-row table, written with the 100 l row first.
            foreach (int sensor in new[] { 210, 220 })
                G("INSERT INTO [dbo].[SensorFuelADUT] ([FuelSensor_ID], [SensorFuelADUT_Fuel], [SensorFuelADUT_Input], [SensorFuelADUT_Output], [SensorFuelADUT_Power]) VALUES (@p0, 100, 0, 10, 24), (@p0, 0, 0, 0, 24)", sensor);
            // Both analog cars get the same raw output 163 and supply 392, so their volumes differ
            // only through the sensor type.
            Shot(211, 210, 0, 37.6m, 5, 3);
            Adut(211, 0, 163, 392);
            Shot(221, 220, 0, 37.6m, 5, 3);
            Adut(221, 0, 163, 392);
        }

        /// <summary>
        /// The default login is "j2user", the only one Car grants access to.
        /// </summary>
        static FuelHistory Connect(string garage, string login = "j2user")
        {
            var history = new FuelHistory(garage, login);
            Assert.True(history.ConnectToDataBases(Db.Globe, Db.Universal));
            return history;
        }

        [Fact]
        public void DigitalPortsAreCalibratedSummedAndPlaced()
        {
            // The window ends at minute 5, so of the four snapshots only minutes 0, 1 and 2 come
            // back, in time order.
            var list = Connect("G200").GetFuelHistory(T0, T0.AddMinutes(5));

            Assert.Equal(new[] { T0, T0.AddMinutes(1), T0.AddMinutes(2) }, list.Select(p => p.TimeEvent).ToArray());
            // 500 -> 50 and 1500 -> 200; 3000 -> 300 (clamped) and 0 -> 0; 1000 -> 100 and 1250 -> 150.
            Assert.Equal(new[] { 250m, 300m, 250m }, list.Select(p => p.Volume).ToArray());
            Assert.Equal(new[] { 37.600m, 37.601m, 37.602m }, list.Select(p => p.Longitude).ToArray());
            Assert.Equal(new[] { 0, 10, 20 }, list.Select(p => p.Speed).ToArray());
            // The third point is false because its snapshot has GPS status 131.
            Assert.Equal(new[] { true, true, false }, list.Select(p => p.IsCorrect).ToArray());
            // The expected distance is computed with the same NavigatorUtilities.SegmentLength,
            // scaled by 1000 to match Distance.
            double step = (double)NavigatorUtilities.SegmentLength(37.600m, 55.75m, 37.601m, 55.75m) * 1000;
            // Distance adds up along the list. It starts at 0, gains one step at minute 1, and
            // stays the same at minute 2 because that fix is not correct.
            Assert.Equal(0, list[0].Distance);
            Assert.Equal(step, list[1].Distance, 6);
            Assert.Equal(step, list[2].Distance, 6);
        }

        [Fact]
        public void AReadingTakesTheFixOfItsOwnSnapshot()
        {
            // Minutes 0 and 1 have different fixes, so the assertions show each reading takes the
            // latitude, longitude and speed stored with its own snapshot.
            var list = Connect("G200").GetFuelHistory(T0, T0.AddMinutes(1));
            Assert.Equal(55.75m, list[0].Latitude);
            Assert.Equal(37.600m, list[0].Longitude);
            Assert.True(list[0].IsCorrect);
            Assert.Equal(10, list[1].Speed);
        }

        [Fact]
        public void AnalogPortWithAndWithoutStabilisation()
        {
            // Sensor 210 has type 200 (stabilised), so its output is read straight against the
            // calibration with no supply correction.
            FuelLevelType stabilised = Assert.Single(Connect("G210").GetFuelHistory(T0, T0.AddMinutes(5)));
            // 163 / 32.6531 = 4.9918 of 10 -> 49.918 l
            Assert.Equal(163 / 32.6531m * 10, stabilised.Volume, 6);
            // PowerLevel is the raw supply divided by the same factor as the output: 392 / 32.6531
            // ≈ 12.005.
            Assert.Equal(392 / 32.6531m, stabilised.PowerLevel, 6);
            Assert.Equal(9, stabilised.Speed);

            // Worked through: 163 / 32.6531 ≈ 4.9918, times 24 / 12.005 ≈ 1.9992, gives ≈ 9.980 of
            // 10, so about 99.80 l, against 49.92 l for the stabilised sensor.
            FuelLevelType rescaled = Assert.Single(Connect("G220").GetFuelHistory(T0, T0.AddMinutes(5)));
            // the output is rescaled by calibration supply 24 over the reading's 392 / 32.6531
            Assert.Equal(163 / 32.6531m * (24 / (392 / 32.6531m)) * 10, rescaled.Volume, 6);
        }

        [Fact]
        public void UnseenGarageIsEmptyAndNoConnectionThrows()
        {
            // "nobody" has no AccessRights row, so the garage is not found and the list is empty
            // rather than an error.
            Assert.Empty(Connect("G200", "nobody").GetFuelHistory(T0, T0.AddMinutes(5)));
            // No ConnectToDataBases call was made. Assert.Throws matches the exact type, so this
            // expects a plain Exception and not a subclass.
            Assert.Throws<Exception>(() => new FuelHistory("G200", "j2user").GetFuelHistory(T0, T0.AddMinutes(5)));
        }

        [Fact]
        public void FuelSelectHistoryReturnsThePortsReadings()
        {
            using (var db = new UniversalDataContext(Db.Universal))
            {
                // Reads port LLS2 of serial 2000 alone, giving the raw values 1500, 0 and 1250 in
                // time order, before any calibration.
                var rows = db.Fuel_SelectHistory(2000, "LLS2", T0, T0.AddMinutes(5)).ToList();
                Assert.Equal(new[] { 1500, 0, 1250 }, rows.Select(r => r.MeanValue).ToArray());
                Assert.Equal("shot-201", rows[0].ShotGUID);
                // SensorCode 2 is the LLS2 column.
                Assert.Equal(2, rows[0].SensorCode);
                Assert.Equal(37.600m, rows[0].Position_Longitude);
                // The raw rows keep the status 131 fix. It is FuelHistory that marks that point as
                // not correct.
                Assert.Equal(131, rows[2].Position_GPSStatus);
                Assert.Equal(20, rows[2].Speed);
            }
        }
    }
}
