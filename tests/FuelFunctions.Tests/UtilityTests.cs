/*
 * Exercises NavigatorUtilities and NavigatorLogger through xUnit facts. One fact sends typed
 * parameters through a live SqlConnection and reads them back with the reader helpers, checking
 * both filled and null columns. The other facts call the conversion, comparison, formatting and
 * geometry helpers with fixed inputs and expected outputs. Two facts change process-wide state:
 * the thread culture, and the Trace listener collection together with NavigatorLogger.IsEnable.
 * Both put that state back in finally blocks so later facts see the defaults.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Navigator.Brivetia.Services.FuelFunctions;
using Xunit;

namespace FuelFunctions.Tests
{
    /// <summary>NavigatorUtilities and NavigatorLogger.</summary>
    public class UtilityTests
    {
        /// <summary>
        /// Several facts share this fixed timestamp. Its nonzero seconds make time-of-day copying
        /// and second differences visible.
        /// </summary>
        static readonly DateTime Noon = new DateTime(2026, 12, 1, 12, 30, 15);

        [Fact]
        public void CommandHelpersRoundTripThroughTheServer()
        {
            // Needs a reachable server at the Db.Globe connection string. The SELECT echoes each
            // parameter as a column named after it, so ordinals 0 to 8 follow the order in which
            // the parameters are added.
            using (var con = new SqlConnection(Db.Globe))
            using (var cmd = new SqlCommand("SELECT @s AS s, @i AS i, @d AS d, @t AS t, @ns AS ns, @ni AS ni, @nd AS nd, @nt AS nt, @nc AS nc", con))
            {
                NavigatorUtilities.AddParamString(cmd, "@s", 32, "fuel");
                NavigatorUtilities.AddParamInt(cmd, "@i", 42);
                NavigatorUtilities.AddParamDecimal(cmd, "@d", 3, 10, 12.375m);
                NavigatorUtilities.AddParamTime(cmd, "@t", Noon);
                NavigatorUtilities.AddParamStringNull(cmd, "@ns", 32);
                NavigatorUtilities.AddParamIntNull(cmd, "@ni");
                NavigatorUtilities.AddParamDecimalNull(cmd, "@nd", 3, 10);
                NavigatorUtilities.AddParamTimeNull(cmd, "@nt");
                // With a null value, AddParamCLob behaves like the four Null helpers above it: it
                // prints as empty brackets and reads back as an unspecified column.
                NavigatorUtilities.AddParamCLob(cmd, "@nc", null);
                // Expected shape: "SQL : ", the command text, " : ", then name=[value]; and a
                // space for each parameter in order. Null-valued parameters print empty brackets,
                // and @t uses Noon's default ToString under the current culture.
                Assert.Equal("SQL : " + cmd.CommandText + " : @s=[fuel]; @i=[42]; @d=[12.375]; @t=[" + Noon + "]; @ns=[]; @ni=[]; @nd=[]; @nt=[]; @nc=[]; ",
                    NavigatorUtilities.ParametersToString(cmd));
                // ParametersToString runs before the connection is opened, so it needs no open
                // connection.
                con.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal("fuel", NavigatorUtilities.GetValueString(r, "s", "-"));
                    Assert.Equal(42, NavigatorUtilities.GetValueInt(r, "i", -1));
                    // Each reader helper has a name overload and an ordinal overload; ordinal 1 is
                    // column i.
                    Assert.Equal(42, NavigatorUtilities.GetValueInt(r, 1, -1));
                    Assert.Equal(12.375m, NavigatorUtilities.GetValueDecimal(r, "d", -1));
                    Assert.Equal(Noon, NavigatorUtilities.GetValueDateTime(r, 3, DateTime.MinValue));
                    Assert.True(NavigatorUtilities.TestValueSpecified(r, "t"));
                    // d and t start from known values so the Ex calls below show whether they
                    // overwrite the ref argument.
                    decimal d = 0;
                    DateTime t = Noon;
                    // On a non-null column the Ex form returns true and writes the value into d.
                    Assert.True(NavigatorUtilities.GetValueDecimalEx(r, 2, ref d));
                    Assert.Equal(12.375m, d);

                    Assert.False(NavigatorUtilities.TestValueSpecified(r, "ns"));
                    // Null columns return the default the caller passes, whichever overload is
                    // used.
                    Assert.Equal("-", NavigatorUtilities.GetValueString(r, 4, "-"));
                    Assert.Equal(-1, NavigatorUtilities.GetValueInt(r, "ni", -1));
                    Assert.Equal(-1m, NavigatorUtilities.GetValueDecimal(r, 6, -1));
                    // On a null column the Ex forms return false and reset the ref to zero or new
                    // DateTime(0). They do not keep the earlier 12.375 or Noon.
                    Assert.False(NavigatorUtilities.GetValueDecimalEx(r, "nd", ref d));
                    Assert.Equal(0m, d);
                    Assert.Equal(Noon, NavigatorUtilities.GetValueDateTime(r, "nt", Noon));
                    Assert.False(NavigatorUtilities.GetValueDateTimeEx(r, "nt", ref t));
                    Assert.Equal(new DateTime(0), t);
                    Assert.False(NavigatorUtilities.TestValueSpecified(r, "nc"));
                }
            }
        }

        [Fact]
        public void ParametersToStringMarksAMissingValue()
        {
            var cmd = new SqlCommand("SELECT @c");
            cmd.Parameters.Add("@c", System.Data.SqlDbType.NVarChar);
            // A parameter added without any value prints the marker (NULL!!!), unlike the empty
            // brackets that the round trip shows for null values.
            Assert.Equal("SQL : SELECT @c : @c=[(NULL!!!)]; ", NavigatorUtilities.ParametersToString(cmd));
        }

        [Fact]
        public void TextNumberAndTimeHelpers()
        {
            // Text falls back to the default when it is non-numeric, null, or beyond Int32 range:
            // 99999999999 exceeds 2147483647.
            Assert.Equal(12, NavigatorUtilities.ConvertToInt32("12", 7));
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32("twelve", 7));
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32(null, 7));
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32("99999999999", 7));
            Assert.Equal(Noon, NavigatorUtilities.ConvertToDateTime("bad", Noon));
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), NavigatorUtilities.ConvertToDateTime("2026-12-01 10:00:00", Noon));
            Assert.Equal(12m, NavigatorUtilities.ConvertToDecimal("12"));
            Assert.Equal(3m, NavigatorUtilities.ConvertToDecimal("abc", 3));
            // An integer is read as seconds, and a zero input returns the given default instead of
            // TimeSpan.Zero.
            Assert.Equal(TimeSpan.FromSeconds(90), NavigatorUtilities.ConvertToTimeSpan(90, TimeSpan.Zero));
            Assert.Equal(TimeSpan.FromSeconds(5), NavigatorUtilities.ConvertToTimeSpan(0, TimeSpan.FromSeconds(5)));
            // The date part comes from the first argument and the time of day from the second, so
            // 23:00 becomes Noon's 12:30:15 on the same day.
            Assert.Equal(new DateTime(2026, 1, 2, 12, 30, 15), NavigatorUtilities.CreateDateTime(new DateTime(2026, 1, 2, 23, 0, 0), Noon));
            // DateTimeDistance is the first argument minus the second, in seconds, so a second
            // argument 90 s later gives -90. The Module form returns the absolute value.
            Assert.Equal(-90, NavigatorUtilities.DateTimeDistance(Noon, Noon.AddSeconds(90)));
            Assert.Equal(90, NavigatorUtilities.DateTimeDistanceModule(Noon, Noon.AddSeconds(90)));
            Assert.Matches("^[0-9]{19}$", NavigatorUtilities.GenerateMessageID());
            // AskNull treats empty and null alike. TestNull maps null to the given default, or to
            // the empty string when no default is given.
            Assert.True(NavigatorUtilities.AskNull(""));
            Assert.True(NavigatorUtilities.AskNull(null));
            Assert.False(NavigatorUtilities.AskNull("a"));
            Assert.Equal("", NavigatorUtilities.TestNull(null));
            Assert.Equal("d", NavigatorUtilities.TestNull(null, "d"));
            Assert.Equal("v", NavigatorUtilities.TestNull("v", "d"));
        }

        [Fact]
        public void ByteArrayToStringGivesTwoDigitsAByte()
        {
            // Each byte becomes exactly two hex digits, high nibble first, with the leading zero
            // kept, so 0x03 is 03; null gives an empty string.
            Assert.Equal("0123", NavigatorUtilities.ByteArrayToString(new byte[] { 0x01, 0x23 }));
            Assert.Equal("1203", NavigatorUtilities.ByteArrayToString(new byte[] { 0x12, 0x03 }));
            Assert.Equal("", NavigatorUtilities.ByteArrayToString(null));
        }

        [Fact]
        public void ComapareDecimalHoldsABandAroundY()
        {
            // The band is y plus or minus |y|·0.05. For y = 100 that is 95..105, so 105 passes and
            // 106 fails. For y = -100 the band is -105..-95, so -95 passes and -106 fails.
            Assert.True(NavigatorUtilities.ComapareDecimal(105, 100, 0.05m));
            Assert.False(NavigatorUtilities.ComapareDecimal(106, 100, 0.05m));
            Assert.True(NavigatorUtilities.ComapareDecimal(-100, -100, 0.05m));
            Assert.True(NavigatorUtilities.ComapareDecimal(-95, -100, 0.05m));
            Assert.False(NavigatorUtilities.ComapareDecimal(-106, -100, 0.05m));
        }

        [Fact]
        public void VersionsAndAddressesCompare()
        {
            Assert.Equal(10200304, NavigatorUtilities.VersionToInteger("1.2.3.4"));
            Assert.Equal(20000000, NavigatorUtilities.VersionToInteger("2"));
            Assert.Equal(100020003.0004m, NavigatorUtilities.VersionToDecimal("1.2.3.4"));
            // Versions compare part by part as numbers. 2 < 10 gives -1 although "1.2.3" sorts
            // after "1.10" as text, "1.2" equals "1.2.0" because a missing part is zero, and the
            // first part alone decides "2" over "1.99.99".
            Assert.Equal(-1, NavigatorUtilities.CompareSoftwareVersion("1.2.3", "1.10"));
            Assert.Equal(0, NavigatorUtilities.CompareSoftwareVersion("1.2", "1.2.0"));
            Assert.Equal(1, NavigatorUtilities.CompareSoftwareVersion("2", "1.99.99"));
            // Octets are packed big-endian: 1·2^24 + 2·2^16 + 3·2^8 + 4 = 16909060. The
            // comparisons below use this numeric value, so .2 ranks below .10.
            Assert.Equal(16909060, NavigatorUtilities.IPAddressToInteger("1.2.3.4"));
            Assert.Equal(-1, NavigatorUtilities.CompareIPAdress("10.0.0.2", "10.0.0.10"));
            Assert.Equal(1, NavigatorUtilities.CompareIPAdress("10.0.1.0", "10.0.0.255"));
            Assert.Equal(1, NavigatorUtilities.CompareIPAdress("192.168.0.1", "10.0.0.1"));
        }

        [Fact]
        public void TagsWrapAndUnwrapEscapedText()
        {
            // WrapTag escapes < and & in the text. UnWrapTag returns the tag name followed by the
            // unescaped text, giving back the original string.
            string xml = NavigatorUtilities.WrapTag("msg", "a<b & c");
            Assert.Equal("<msg>a&lt;b &amp; c</msg>", xml);
            Assert.Equal(new[] { "msg", "a<b & c" }, NavigatorUtilities.UnWrapTag(xml).ToArray());
        }

        [Fact]
        public void AnglesAndDistances()
        {
            // The parse calls run under InvariantCulture so that "12.5" is read with a dot
            // separator; the caller's culture is restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Angles are held in 1/36000 of a degree: 12.5 × 36000 = 450000. Unparseable text
                // falls back to the default given in degrees, so 1 becomes 36000.
                Assert.Equal(450000, NavigatorUtilities.ParseAgreeValue("12.5", 0));
                Assert.Equal(-450000, NavigatorUtilities.ParseAgreeValue("-12.5", 0));
                Assert.Equal(36000, NavigatorUtilities.ParseAgreeValue("x", 1));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Units split into degrees (36000), minutes (600) and seconds (10). For -450010:
            // 450010 is 12 degrees with 18010 left over, which is 30 minutes and 10 units, i.e.
            // one second. The value -5 is under one second and prints as zero with no sign.
            Assert.Equal("12~30'00''", NavigatorUtilities.FormatAgree(450000));
            Assert.Equal("-12~30'01''", NavigatorUtilities.FormatAgree(-450010));
            Assert.Equal("0~00'00''", NavigatorUtilities.FormatAgree(-5));
            // Both overloads divide by 36000: 450000 / 36000 = 12.5.
            Assert.Equal(12.5m, NavigatorUtilities.FromDUToGratuate(450000));
            Assert.Equal(12.5m, NavigatorUtilities.FromDUToGratuate(450000m));
            Assert.Equal((double)Math.PI, (double)NavigatorUtilities.ToRadian(180), 12);
            Assert.Equal(Math.PI / 2, NavigatorUtilities.ToRadianD(90), 12);
            // One degree of great-circle arc on a sphere of radius 6372.795. Each call keeps one
            // coordinate at 37 and moves the other by one degree, and both overloads must return
            // this figure.
            double degree = 6372.795 * Math.PI / 180;
            Assert.Equal(degree, (double)NavigatorUtilities.SegmentLength(37m, 55m, 37m, 56m), 6);
            Assert.Equal(degree, NavigatorUtilities.SegmentLengthD(37, -1, 37, 0), 6);
        }

        [Fact]
        public void LoggerWritesPrefixedLinesUntilDisabled()
        {
            // The logger's output is captured through a Trace listener that writes into a
            // StringWriter. The listener is removed in finally so it stops collecting.
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try
            {
                NavigatorLogger.Add("one");
                NavigatorLogger.AddWarning("two");
                NavigatorLogger.AddError("three");
                NavigatorLogger.AddCriticalError("four");
                NavigatorLogger.Add(new InvalidOperationException("boom"), "five");
                NavigatorLogger.MethodError(new InvalidOperationException("bang"), "Six");
                // IsEnable is static. Turning it off suppresses "seven", and finally sets it back
                // to true so other facts still log.
                NavigatorLogger.IsEnable = false;
                NavigatorLogger.Add("seven");
            }
            finally
            {
                NavigatorLogger.IsEnable = true;
                Trace.Listeners.Remove(listener);
            }
            string log = writer.ToString();
            // Each level appends a suffix to the "FuelHistory library" prefix. The exception
            // overload adds " : " and the exception text after the message, and MethodError writes
            // "Error in" followed by the name it was given.
            Assert.Contains("FuelHistory library: one", log);
            Assert.Contains("FuelHistory library.Warning: two", log);
            Assert.Contains("FuelHistory library.Error: three", log);
            Assert.Contains("FuelHistory library.CriticalError: four", log);
            Assert.Contains("FuelHistory library.Exception: five : System.InvalidOperationException: boom", log);
            Assert.Contains("FuelHistory library: Error in Six: System.InvalidOperationException: bang", log);
            Assert.DoesNotContain("seven", log);
        }
    }
}
