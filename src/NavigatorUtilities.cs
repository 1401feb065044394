/*
 * Helpers for a navigation and fuel-monitoring service, grouped as static methods plus a few small
 * types. The SQL helpers add typed parameters to a SqlCommand and read nullable columns from a
 * SqlDataReader, falling back to caller-supplied defaults. Lenient string-to-number and
 * string-to-date conversions feed the version and IPv4 packing, which turns dotted strings into
 * numbers so they can be compared. NavigatorPoint, NavigatorVector, NavigatorSegment and
 * NavigatorPolygon hold planar decimal geometry used by the distance and point-in-polygon code,
 * while SegmentLength gives spherical distances in kilometres. LineRelation fits a straight line
 * through two samples, and HozObjectEnvironment loads one record and its related areas from a
 * GlobeDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// Holds no state; every member is static, so the helpers can be called in any order from any
    /// caller.
    /// </summary>
    public class NavigatorUtilities
    {
        public static string ParametersToString(SqlCommand refCmd)
        {
            string retValue = "SQL : " + refCmd.CommandText + " : ";

            foreach (SqlParameter par in refCmd.Parameters)
            {
                retValue += par.ParameterName + "=[" + (par.Value == null ? "(NULL!!!)" : par.Value.ToString()) + "]; ";
            }
            return retValue;
        }

        /// <summary>
        /// Each AddParam helper adds a parameter of the given SqlDbType, then looks it up by name
        /// to set IsNullable and Value. The overload with a value stores it as given; the overload
        /// without one stores DBNull.Value.
        /// </summary>
        public static void AddParamTimeNull(SqlCommand refCmd, string NameParam, DateTime ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        public static void AddParamTimeNull(SqlCommand refCmd, string NameParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = DBNull.Value;
        }
        /// <summary>
        /// Same as the nullable DateTime helper but marks the parameter as not nullable.
        /// </summary>
        public static void AddParamTime(SqlCommand refCmd, string NameParam, DateTime ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
            refCmd.Parameters[NameParam].IsNullable = false;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        /// <summary>
        /// Scale and Precision are accepted but only the type, nullability and value are set on the
        /// parameter.
        /// </summary>
        public static void AddParamDecimal(SqlCommand refCmd, string NameParam, byte Scale, byte Precision, decimal ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
            refCmd.Parameters[NameParam].IsNullable = false;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        public static void AddParamDecimalNull(SqlCommand refCmd, string NameParam, byte Scale, byte Precision, decimal ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        public static void AddParamDecimalNull(SqlCommand refCmd, string NameParam, byte Scale, byte Precision)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = DBNull.Value;
        }
        /// <summary>
        /// A null ValueParam is sent as DBNull.Value even though the parameter is marked
        /// non-nullable. SizeParam becomes the NVarChar length.
        /// </summary>
        public static void AddParamString(SqlCommand refCmd, string NameParam, int SizeParam, string ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
            refCmd.Parameters[NameParam].IsNullable = false;
            if (ValueParam == null)
            {
                refCmd.Parameters[NameParam].Value = DBNull.Value;
            }
            else
            { 
                refCmd.Parameters[NameParam].Value = ValueParam;
            }
        }
        /// <summary>
        /// Unlike AddParamString, no size is passed to Parameters.Add. A null value maps to DBNull
        /// through the null-coalescing operator.
        /// </summary>
        public static void AddParamCLob(SqlCommand refCmd, string NameParam,  string ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = (object)ValueParam ?? DBNull.Value;
        }
        /// <summary>
        /// Identical to AddParamString except that IsNullable is true.
        /// </summary>
        public static void AddParamStringNull(SqlCommand refCmd, string NameParam, int SizeParam, string ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
            refCmd.Parameters[NameParam].IsNullable = true;
            if (ValueParam == null)
            {
                refCmd.Parameters[NameParam].Value = DBNull.Value;
            }
            else
            { 
                refCmd.Parameters[NameParam].Value = ValueParam;
            }
        }
        /// <summary>
        /// Always sends DBNull.Value; only the declared type and size come from the arguments.
        /// </summary>
        public static void AddParamStringNull(SqlCommand refCmd, string NameParam, int SizeParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = DBNull.Value;
        }
        /// <summary>
        /// The Int helpers follow the same pattern: a value overload that stores the int and, for
        /// the nullable form, an overload with no value that stores DBNull.Value.
        /// </summary>
        public static void AddParamInt(SqlCommand refCmd, string NameParam, int ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Int);
            refCmd.Parameters[NameParam].IsNullable = false;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        public static void AddParamIntNull(SqlCommand refCmd, string NameParam, int ValueParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Int);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = ValueParam;
        }
        public static void AddParamIntNull(SqlCommand refCmd, string NameParam)
        {
            refCmd.Parameters.Add(NameParam, SqlDbType.Int);
            refCmd.Parameters[NameParam].IsNullable = true;
            refCmd.Parameters[NameParam].Value = DBNull.Value;
        }

        /// <summary>
        /// True when x lies within y plus or minus the size of y times PerCent. PerCent is a
        /// fraction: 0.05 allows five percent.
        /// </summary>
        public static bool ComapareDecimal(decimal x, decimal y, decimal PerCent)
        {
            // Math.Abs keeps the band ordered when y is negative. Example: y = -100 and PerCent =
            // 0.05 give Delta 5, so the band is -105 to -95. A negative PerCent puts Minus above
            // Plus, so no x qualifies.
            decimal DeltaValue = Math.Abs(y)*PerCent;
            decimal Minus = y - DeltaValue;
            decimal Plus = y + DeltaValue;
            // Both bounds are inclusive. With y = 100 and PerCent = 0.05, x = 105 returns true and
            // x = 105.01 returns false.
            return ((decimal.Compare(x, Minus) >= 0) && (decimal.Compare(x, Plus) <= 0));
        }

        /// <summary>
        /// Resolves the column by name, so an unknown name raises IndexOutOfRangeException from
        /// GetOrdinal instead of returning false.
        /// </summary>
        public static bool TestValueSpecified(SqlDataReader refReader, string FieldName)
        {
            int n = refReader.GetOrdinal(FieldName);
            return !refReader.IsDBNull(n);
        }

        /// <summary>
        /// The GetValue readers return defValue when the column is DBNull and otherwise use the
        /// typed getter. The by-name overloads resolve the ordinal first, and the by-index
        /// overloads take it directly.
        /// </summary>
        public static string GetValueString(SqlDataReader refReader, string FieldName, string defValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            return refReader.IsDBNull(n) ? defValue : refReader.GetString(n);
        }
        public static string GetValueString(SqlDataReader refReader, int nField, string defValue)
        {
            return refReader.IsDBNull(nField) ? defValue : refReader.GetString(nField);
        }

        /// <summary>
        /// Converts through the value's string form instead of a typed getter, so any column type
        /// whose text parses as an integer works. A decimal 12.5 prints as "12.5", which fails to
        /// parse, so the result is defValue instead of a truncated 12.
        /// </summary>
        public static int GetValueInt(SqlDataReader refReader, string FieldName, int defValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            // An out-of-range value such as a large bigint also falls back to defValue, because
            // ConvertToInt32 catches the OverflowException.
            return refReader.IsDBNull(n) ? defValue : ConvertToInt32(refReader.GetValue(n).ToString(), defValue);
        }
        public static int GetValueInt(SqlDataReader refReader, int nField, int defValue)
        {
            return refReader.IsDBNull(nField) ? defValue : ConvertToInt32(refReader.GetValue(nField).ToString(), defValue);
        }

        public static decimal GetValueDecimal(SqlDataReader refReader, string FieldName, decimal defValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            return refReader.IsDBNull(n) ? defValue : refReader.GetDecimal(n);
        }
        public static decimal GetValueDecimal(SqlDataReader refReader, int nField, decimal defValue)
        {
            return refReader.IsDBNull(nField) ? defValue : refReader.GetDecimal(nField);
        }
        /// <summary>
        /// Always writes decimalValue: 0 with a false result for DBNull, or the column value with
        /// true, so callers can tell a stored zero from a missing one.
        /// </summary>
        public static bool GetValueDecimalEx(SqlDataReader refReader, string FieldName, ref decimal decimalValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            if (refReader.IsDBNull(n))
            {
                decimalValue = 0;
                return false;
            }
            else
            {
                decimalValue = refReader.GetDecimal(n);
                return true;
            }
        }
        public static bool GetValueDecimalEx(SqlDataReader refReader, int nField, ref decimal decimalValue)
        {
            if (refReader.IsDBNull(nField))
            {
                decimalValue = 0;
                return false;
            }
            else
            {
                decimalValue = refReader.GetDecimal(nField);
                return true;
            }
        }

        /// <summary>
        /// GetDateTime returns the stored value as is; defValue is used only for DBNull.
        /// </summary>
        public static DateTime GetValueDateTime(SqlDataReader refReader, string FieldName, DateTime defValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            return refReader.IsDBNull(n) ? defValue : refReader.GetDateTime(n);
        }
        public static DateTime GetValueDateTime(SqlDataReader refReader, int nField, DateTime defValue)
        {
            return refReader.IsDBNull(nField) ? defValue : refReader.GetDateTime(nField);
        }
        /// <summary>
        /// On DBNull, dateValue becomes new DateTime(0), which equals DateTime.MinValue, and the
        /// method returns false.
        /// </summary>
        public static bool GetValueDateTimeEx(SqlDataReader refReader, string FieldName, ref DateTime dateValue)
        {
            int n = refReader.GetOrdinal(FieldName);
            if (refReader.IsDBNull(n))
            {
                dateValue = new DateTime(0);
                return false;
            }
            else
            { 
                dateValue = refReader.GetDateTime(n);
                return true;
            }
        }
        public static bool GetValueDateTimeEx(SqlDataReader refReader, int nField, ref DateTime dateValue)
        {
            if (refReader.IsDBNull(nField))
            {
                dateValue = new DateTime(0);
                return false;
            }
            else
            { 
                dateValue = refReader.GetDateTime(nField);
                return true;
            }
        }
        /// <summary>
        /// Signed whole seconds from xSecond to xFirst, positive when xFirst is later.
        /// </summary>
        public static int DateTimeDistance(DateTime xFirst, DateTime xSecond)
        {
            // Convert.ToInt32 rounds TotalSeconds to the nearest integer, with halves going to the
            // even neighbour, so 2.5 s gives 2. It throws OverflowException when the gap is beyond
            // int range, roughly 68 years.
            int retValue = Convert.ToInt32(xFirst.Subtract(xSecond).TotalSeconds);
            return retValue;
        }
        /// <summary>
        /// Returns the absolute value of DateTimeDistance, so argument order does not matter.
        /// </summary>
        public static int DateTimeDistanceModule(DateTime xFirst, DateTime xSecond)
        {
            int retValue = Convert.ToInt32(xFirst.Subtract(xSecond).TotalSeconds);
            return (retValue < 0 ? -retValue : retValue);
        }
        /// <summary>
        /// Returns defValue for null or empty input and for any text Convert.ToInt32 rejects. The
        /// parse uses the current culture and allows a leading sign and surrounding white space; "
        /// -42 " gives -42, while "4.2" gives defValue.
        /// </summary>
        public static int ConvertToInt32(string s, int defValue)
        {
            if (s == null || s.Length < 1)
                return defValue;
            int i;
            try
            {
                i = Convert.ToInt32(s);
            }
            catch (System.ArgumentException ex)
            {
                i = defValue;
            }
            catch (System.FormatException ex)
            {
                i = defValue;
            }
            catch (System.OverflowException ex)
            {
                i = defValue;
            }
            return i;
        }
        /// <summary>
        /// Null or empty input keeps defValue without trying to parse. DateTime.Parse follows the
        /// current culture, so the same text can give different dates on differently configured
        /// machines.
        /// </summary>
        public static DateTime ConvertToDateTime(string s, DateTime defValue)
        {
            DateTime dt = defValue;
            if (s != null && s.Length > 0)
            {
                try
                {
                    dt = DateTime.Parse(s);
                }
                catch (System.ArgumentException ex)
                {
                    dt = defValue;
                }
                catch (System.FormatException ex)
                {
                    dt = defValue;
                }
                catch (System.OverflowException ex)
                {
                    dt = defValue;
                }
            }
            return dt;
        } 
        /// <summary>
        /// Same fallback rules as ConvertToInt32, using decimal.Parse with the current culture.
        /// </summary>
        public static decimal ConvertToDecimal(string s, decimal defValue)
        {
            if (s == null || s.Length < 1)
                return defValue;
            decimal i = 0;
            try
            {
                i = decimal.Parse(s);
            }
            catch (System.ArgumentException ex)
            {
                i = defValue;
            }
            catch (System.FormatException ex)
            {
                i = defValue;
            }
            catch (System.OverflowException ex)
            {
                i = defValue;
            }
            return i;
        }
        /// <summary>
        /// Treats null, empty and unparseable text as 0. The version-packing code relies on this so
        /// a missing or non-numeric part adds nothing.
        /// </summary>
        public static decimal ConvertToDecimal(string s)
        {
            return ConvertToDecimal(s, 0);
        }
        /// <summary>
        /// Zero and negative counts keep tsDefault; for example, 90 gives 00:01:30 and -5 gives
        /// tsDefault.
        /// </summary>
        public static TimeSpan ConvertToTimeSpan(int nValue, TimeSpan tsDefault)
        {
            TimeSpan retValue = tsDefault;
            if (nValue > 0)
            {
                try
                {
                    retValue = TimeSpan.FromSeconds(nValue);
                }
                catch (System.ArgumentException ex)
                {
                    retValue = tsDefault;
                }
                catch (System.OverflowException ex)
                {
                    retValue = tsDefault;
                }
            }
            return retValue;
        }


        /// <summary>
        /// Takes the date from DateValue and the time down to milliseconds from TimeValue; finer
        /// ticks are dropped and the result's Kind is Unspecified. Example: 2 March at any time
        /// combined with a value at 14:05:30.250 gives 2 March 14:05:30.250.
        /// </summary>
        public static DateTime CreateDateTime(DateTime DateValue, DateTime TimeValue)
        {
            return new DateTime(
                DateValue.Year, DateValue.Month, DateValue.Day,
                TimeValue.Hour, TimeValue.Minute, TimeValue.Second, TimeValue.Millisecond);
        }

        /// <summary>
        /// Writes two upper-case hex digits per byte in array order, so {0x0A, 0xFF} becomes
        /// "0AFF". Null gives an empty string.
        /// </summary>
        public static string ByteArrayToString(Byte[] MsgId)
        {
            if (MsgId == null)
                return String.Empty;
            int n = MsgId.Length;
            string retValue = String.Empty;
            for (int i = 0; i < n; i++)
            {
                retValue += MsgId[i].ToString("X2");
            }
            return retValue;
        }

        /// <summary>
        /// Nineteen digits of UTC time: two-digit year through seven fractional-second digits. The
        /// strings sort chronologically within one century.
        /// </summary>
        public static string GenerateMessageID()
        {
            return DateTime.UtcNow.ToString("yyMMddHHmmssfffffff");
        }


        /// <summary>
        /// Returns 1, 0 or -1 after packing both strings with VersionToDecimal. Neither argument
        /// may be null, because Split is called on it.
        /// </summary>
        public static int CompareSoftwareVersion(string First, string Second)
        {
            decimal D_First = VersionToDecimal(First);
            decimal D_Second = VersionToDecimal(Second);
            return D_First > D_Second ? 1 : (D_First == D_Second ? 0 : -1);
        }

        public static int VersionToInteger(string SoftwareVersion)
        {
            int retV = 0;
            char[] Divider = ".".ToCharArray();
            string[] SubStr = SoftwareVersion.Split(Divider);
            if (SubStr.Length <= 0)
                return 0;

            // Non-numeric parts count as 0 through ConvertToInt32, so "1.x.3" packs like "1.0.3".
            retV += ConvertToInt32(SubStr[0], 0) * 10000000;
            if (SubStr.Length > 1)
            {
                retV += ConvertToInt32(SubStr[1], 0) * 100000;
                if (SubStr.Length > 2)
                {
                    retV += ConvertToInt32(SubStr[2], 0) * 100;
                    if (SubStr.Length > 3)
                    {
                        retV += ConvertToInt32(SubStr[3], 0);
                    }
                }
            }
            return retV;
        }
        public static decimal VersionToDecimal(string SoftwareVersion)
        {
            decimal retV = 0;
            char[] Divider = ".".ToCharArray();
            string[] SubStr = SoftwareVersion.Split(Divider);
            if (SubStr.Length <= 0)
                return 0;

            // Parts go through ConvertToDecimal, so empty or non-numeric pieces add 0.
            retV += ConvertToDecimal(SubStr[0]) * 100000000;
            if (SubStr.Length > 1)
            {
                retV += ConvertToDecimal(SubStr[1]) * 10000;
                if (SubStr.Length > 2)
                {
                    retV += ConvertToDecimal(SubStr[2]);
                    if (SubStr.Length > 3)
                    {
                        // decimal.Divide(1, 10000) is exactly 0.0001, so the fourth part lands
                        // after the decimal point without rounding.
                        retV += ConvertToDecimal(SubStr[3]) * decimal.Divide(1, 10000);
                    }
                }
            }
            return retV;
        }

        public static int CompareIPAdress(string First, string Second)
        {
            // Compared unsigned, so an address from 128.0.0.0 up stays above a lower one.
            uint Int_First = (uint)IPAddressToInteger(First);
            uint Int_Second = (uint)IPAddressToInteger(Second);
            return Int_First > Int_Second ? 1 : (Int_First == Int_Second ? 0 : -1);
        }

        public static int IPAddressToInteger(string IPAddressAsString)
        {
            int retV = 0;
            char[] Divider = ".".ToCharArray();
            string[] SubStr = IPAddressAsString.Split(Divider);
            if (SubStr.Length > 0)
            {
                // Fewer than four parts are not left-aligned: "10.1" gives (10 << 8) | 1 = 2561.
                // Parts are ORed in, so a value above 255 overlaps the neighbouring byte, and a
                // non-numeric part counts as 0.
                retV = ConvertToInt32(SubStr[0], 0);
                if (SubStr.Length > 1)
                {
                    retV <<= 8;
                    retV |= ConvertToInt32(SubStr[1], 0);
                    if (SubStr.Length > 2)
                    {
                        retV <<= 8;
                        retV |= ConvertToInt32(SubStr[2], 0);
                        if (SubStr.Length > 3)
                        {
                            retV <<= 8;
                            retV |= ConvertToInt32(SubStr[3], 0);
                        }
                    }
                }
            }
            return retV;
        }

        /// <summary>
        /// True for null or empty; a string of spaces counts as present.
        /// </summary>
        static public bool AskNull(string sValue)
        {
            return (sValue == null || sValue.Length < 1) ? true : false;
        }
        /// <summary>
        /// Replaces only null; an empty string is returned unchanged.
        /// </summary>
        static public string TestNull(string sValue, string sDef)
        {
            return sValue == null ? sDef : sValue;
        }
        static public string TestNull(string sValue)
        {
            return sValue == null ? string.Empty : sValue;
        }

        /// <summary>
        /// Building the element through XmlDocument escapes the text, so WrapTag("a", "x&lt;y")
        /// gives "&lt;a&gt;x&amp;lt;y&lt;/a&gt;". A TagName that is not a valid XML name makes
        /// CreateElement throw.
        /// </summary>
        static public string WrapTag(string TagName, string Value)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            System.Xml.XmlNode xmlNode = xmlDocument.CreateElement(TagName);
            System.Xml.XmlNode xmlText = xmlDocument.CreateTextNode(Value);
            xmlNode.AppendChild(xmlText);
            xmlDocument.AppendChild(xmlNode);
            return xmlDocument.OuterXml;
        }
        /// <summary>
        /// Returns a two-item list: the root element name, then its concatenated inner text. This
        /// reverses WrapTag, so "&lt;a&gt;x&amp;lt;y&lt;/a&gt;" gives ["a", "x&lt;y"].
        /// </summary>
        static public List<string> UnWrapTag(string theXML)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With XmlResolver null, LoadXml fetches no external DTDs or entities. Malformed input
            // still throws XmlException.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(theXML);
            return new List<string> {
                    (xmlDocument.DocumentElement == null) ? string.Empty : xmlDocument.DocumentElement.Name
                    , (xmlDocument.DocumentElement == null) ? string.Empty : ((xmlDocument.DocumentElement.InnerText == null) ? string.Empty : xmlDocument.DocumentElement.InnerText)
            };
        }


    /// <summary>
    /// Projects the point onto the segment line and clamps the result to the endpoints. Example:
    /// segment (0,0)-(4,0) and point (2,3) give v = (4,0), w = (2,3), c1 = 8, c2 = 16 and t = 0.5,
    /// so the foot is (2,0) and the distance is 3.
    /// </summary>
    public static decimal DistancePointToSegment(NavigatorPoint xPoint, NavigatorSegment xSegment)
    {
        NavigatorVector v = xSegment.Vector;
        NavigatorVector w = new NavigatorVector(xSegment.BeginPoint, xPoint);
        decimal c1 = ScalarMultiply(w, v);
        // A projection at or before the start returns the distance to BeginPoint. A zero-length
        // segment also exits here, because c1 is 0, so c2 is never used as a divisor.
        if (decimal.Compare(c1, 0) <= 0)
            return DistancePointToPoint(xPoint, xSegment.BeginPoint);
        decimal c2 = ScalarMultiply(v, v);
        // c2 is the squared length. When c1 reaches it, the projection lies at or past EndPoint.
        if (decimal.Compare(c2, c1) <= 0)
            return DistancePointToPoint(xPoint, xSegment.EndPoint);
        // c1 / c2 lies strictly between 0 and 1 here, giving the foot of the perpendicular inside
        // the segment.
        NavigatorPoint Pb = xSegment.BeginPoint.Add(v.Multiply(decimal.Divide(c1, c2)));
        return DistancePointToPoint(xPoint, Pb);
    }

    /// <summary>
    /// Plain Euclidean distance, in the same units as the coordinates.
    /// </summary>
    public static decimal DistancePointToPoint(NavigatorPoint xFromPoint, NavigatorPoint xToPoint)
    {
        NavigatorVector V = new NavigatorVector(xFromPoint, xToPoint);
        return V.Length;
    }

    /// <summary>
    /// Dot product of two planar vectors in decimal arithmetic.
    /// </summary>
    public static decimal ScalarMultiply(NavigatorVector v, NavigatorVector w)
    {
        return decimal.Add(decimal.Multiply(v.X, w.X), decimal.Multiply(v.Y, w.Y));
    }

    /// <summary>
    /// Returns the great-circle distance in kilometres between two points given in degrees,
    /// longitude before latitude for each point. The atan2 form stays accurate for both very short
    /// and nearly antipodal pairs. Example: (0,0) to longitude 1, latitude 0 gives about 0.0174533
    /// rad times 6372.795, roughly 111.23 km.
    /// </summary>
    public static decimal SegmentLength(decimal dLongX, decimal dLatX, decimal dLongY, decimal dLatY)
    {
        //  радиус Земли = 6372795 м
        double LatX = Convert.ToDouble(ToRadian(dLatX));
        double LatY = Convert.ToDouble(ToRadian(dLatY));
        double LongX = Convert.ToDouble(ToRadian(dLongX));
        double LongY = Convert.ToDouble(ToRadian(dLongY));

        double DeltaLong = LongY - LongX;
        
        double sinLatX = Math.Sin(LatX);
        double sinLatY = Math.Sin(LatY);
        double cosLatX = Math.Cos(LatX);
        double cosLatY = Math.Cos(LatY);
        double sinDeltaLong = Math.Sin(DeltaLong);
        double cosDeltaLong = Math.Cos(DeltaLong);

        // вычисления длины большого круга
        double y = cosLatY * sinDeltaLong;
        double x = cosLatX * sinLatY - sinLatX * cosLatY * cosDeltaLong;
        double z = sinLatX * sinLatY + cosLatX * cosLatY * cosDeltaLong;
        // The atan2 of the chord-like term over the dot-product term gives the central angle in
        // radians, from 0 to pi.
        double ad = Math.Atan2(Math.Sqrt(y * y + x * x), z);

        // Radius 6372.795 is in kilometres, so the angle becomes a distance in km.
        return Convert.ToDecimal(ad) * 6372.795M;
    }

    /// <summary>
    /// Same computation as SegmentLength, done entirely in double without decimal conversions.
    /// </summary>
    public static double SegmentLengthD(double dLongX, double dLatX, double dLongY, double dLatY)
    {
        //  радиус Земли = 6372795 м
        double LatX = ToRadianD(dLatX);
        double LatY = ToRadianD(dLatY);
        double LongX = ToRadianD(dLongX);
        double LongY = ToRadianD(dLongY);

        double DeltaLong = LongY - LongX;

        double sinLatX = Math.Sin(LatX);
        double sinLatY = Math.Sin(LatY);
        double cosLatX = Math.Cos(LatX);
        double cosLatY = Math.Cos(LatY);
        double sinDeltaLong = Math.Sin(DeltaLong);
        double cosDeltaLong = Math.Cos(DeltaLong);

        // вычисления длины большого круга
        double y = cosLatY * sinDeltaLong;
        double x = cosLatX * sinLatY - sinLatX * cosLatY * cosDeltaLong;
        double z = sinLatX * sinLatY + cosLatX * cosLatY * cosDeltaLong;
        double ad = Math.Atan2(Math.Sqrt(y * y + x * x), z);

        return ad * 6372.795;
    }






    /// <summary>
    /// Parses decimal degrees into fixed units of 36000 per degree, that is tenths of an arcsecond.
    /// Example: "55.5" gives 55 * 36000 + 0.5 * 36000 = 1998000, and "-1.25" gives -(36000 + 9000)
    /// = -45000.
    /// </summary>
    public static int ParseAgreeValue(string s, int defValue)
    {
        // defValue is handed to ConvertToDecimal as if it were degrees, so unparseable text
        // returns defValue * 36000 instead of defValue itself.
        decimal dec = ConvertToDecimal(s, defValue);
        int sign = (decimal.Compare(dec, 0) < 0) ? -1 : 1;

        decimal posValue = (sign < 0) ? -dec : dec;
        //  Truncate - усекает значение десятичной дроби до целого числа
        decimal vInt = decimal.Truncate(posValue);
        // Multiplying by 10000 and 3.6 is the same as multiplying by 36000, giving the fraction in
        // the same units as the whole degrees.
        decimal posFrac = (posValue - vInt) * 10000 * 3.6M; // промежуточное значение дробной части в УЕ
        // decimal.ToInt32 truncates toward zero, so units below one are dropped. The sign is
        // applied after the magnitude has been built.
        return sign * (decimal.ToInt32(vInt) * 36000 + decimal.ToInt32(posFrac));
    }

    /// <summary>
    /// Formats units of 36000 per degree as degrees~minutes'seconds''; tenths of a second are cut
    /// off. Example: 1998000 gives "55~30'00''", and -45000 gives "-1~15'00''".
    /// </summary>
    public static string FormatAgree(int Value)
    {
        bool isNegative = (Value < 0);
        if (isNegative)
        {
            Value = -Value;
            // Magnitudes below 10 show as 0 seconds, so their minus sign is dropped; from -10 on
            // the sign is shown even when only 0~00'01'' remains.
            if (Value < 10)
            {
                isNegative = false; //  не показывать - для нулевых значений
            }
        }

        int vResidue = Value; int vTemp;


        // 600 units make one minute (60 s times 10), so vTemp holds the tenths of seconds within
        // the minute.
        vTemp = vResidue % 600;

        vResidue = (vResidue - vTemp) / 600;
        int i_Deg = vResidue % 60;
        // vResidue now counts whole minutes; i_Deg holds the minutes within the degree and
        // i_GratResidue holds the whole degrees.
        int i_GratResidue = (vResidue - i_Deg) / 60;

        // Integer division drops the tenths, so 599 units give 59 seconds.
        vResidue = vTemp / 10;

        // The "0#" format pads minutes and seconds to two digits; degrees are not padded.
        string retValue = (isNegative ? "-" : String.Empty) + i_GratResidue.ToString() + "~" + i_Deg.ToString("0#") + "'" + vResidue.ToString("0#") + "''";

        return retValue;
    }


    /// <summary>
    /// Converts the 36000-per-degree units back to decimal degrees, so 1998000 gives 55.5,
    /// reversing ParseAgreeValue up to its truncation.
    /// </summary>
    public static decimal FromDUToGratuate(int theDU)
    {
        return decimal.Divide(theDU, 36000);
    }
    public static decimal FromDUToGratuate(decimal theDU)
    {
        return decimal.Divide(theDU, 36000);
    }

    /// <summary>
    /// Math.PI is cast to decimal first, so the result has double-level precision of pi; 180 gives
    /// pi.
    /// </summary>
    public static decimal ToRadian(decimal dGrad)
    {
        return decimal.Divide(decimal.Multiply((decimal)Math.PI, dGrad), 180);
    }

    public static double ToRadianD(double dGrad)
    {
        return Math.PI * dGrad / 180.0;
    }

    }

    /// <summary>
    /// Mutable planar point with public decimal fields. The copy constructor copies both
    /// coordinates, so the copy is independent of its source.
    /// </summary>
    public class NavigatorPoint
    {
        public decimal X;
        public decimal Y;

        public NavigatorPoint()
        {
            X = 0M;
            Y = 0M;
        }
        public NavigatorPoint(decimal dx, decimal dy)
        {
            X = dx;
            Y = dy;
        }

        public NavigatorPoint(NavigatorPoint xOriginal)
        {
            X = xOriginal.X;
            Y = xOriginal.Y;
        }

        /// <summary>
        /// Returns a new translated point and leaves this one unchanged; DistancePointToSegment
        /// relies on this to build the foot point.
        /// </summary>
        public NavigatorPoint Add(NavigatorVector xVector)
        {
            return new NavigatorPoint(decimal.Add(X, xVector.X), decimal.Add(Y, xVector.Y));
        }

    }

    /// <summary>
    /// Planar displacement with decimal components. Multiply also returns a new instance.
    /// </summary>
    public class NavigatorVector
    {
        public decimal X;
        public decimal Y;

        public NavigatorVector()
        {
            X = 0M;
            Y = 0M;
        }

        public NavigatorVector(decimal vx, decimal vy)
        {
            X = vx;
            Y = vy;
        }

        /// <summary>
        /// Built as end minus begin, so the vector from (1,1) to (4,5) is (3,4).
        /// </summary>
        public NavigatorVector(NavigatorPoint xBegin, NavigatorPoint xEnd)
        {
            X = decimal.Subtract(xEnd.X, xBegin.X);
            Y = decimal.Subtract(xEnd.Y, xBegin.Y);
        }

        public NavigatorVector(NavigatorVector xOriginal)
        {
            X = xOriginal.X;
            Y = xOriginal.Y;
        }

        /// <summary>
        /// Sums the squares in decimal, then takes the square root in double, so the length has
        /// double precision; (3,4) gives 5.
        /// </summary>
        public decimal Length
        {
            get
            {
                return new decimal(Math.Sqrt(Decimal.ToDouble(decimal.Add(decimal.Multiply(X,X), decimal.Multiply(Y,Y)))));
            }
        }
        public NavigatorVector Multiply(decimal coef)
        {
            return new NavigatorVector(decimal.Multiply(X, coef), decimal.Multiply(Y, coef));
        }
    }

    /// <summary>
    /// Two endpoints stored as their own copies. Because every constructor copies the points, later
    /// changes to the caller's points do not move the segment.
    /// </summary>
    public class NavigatorSegment
    {
        public NavigatorPoint BeginPoint;
        public NavigatorPoint EndPoint;


        public NavigatorSegment()
        {
            BeginPoint = new NavigatorPoint();
            EndPoint = new NavigatorPoint();
        }

        /// <summary>
        /// Copies through NavigatorPoint's copy constructor instead of keeping the caller's
        /// references.
        /// </summary>
        public NavigatorSegment(NavigatorPoint xBegin, NavigatorPoint xEnd)
        {
            BeginPoint = new NavigatorPoint(xBegin);
            EndPoint = new NavigatorPoint(xEnd);
        }

        public NavigatorSegment(decimal a_x, decimal a_y, decimal b_x, decimal b_y)
        {
            BeginPoint = new NavigatorPoint(a_x, a_y);
            EndPoint = new NavigatorPoint(b_x, b_y);
        }

        public NavigatorSegment(NavigatorSegment xOriginal)
        {
            BeginPoint = new NavigatorPoint(xOriginal.BeginPoint);
            EndPoint = new NavigatorPoint(xOriginal.EndPoint);
        }

        /// <summary>
        /// Recomputed on every read from the current endpoints, so it reflects any change to
        /// BeginPoint or EndPoint.
        /// </summary>
        public NavigatorVector Vector
        {
            get
            {
                return new NavigatorVector(BeginPoint, EndPoint);
            }
        }
        public decimal Length
        {
            get
            {
                return Vector.Length;
            }
        }

    }

    /// <summary>
    /// Vertex list in order, with the closing edge implied from the last vertex back to the first.
    /// Both copying constructors copy each point.
    /// </summary>
    public class NavigatorPolygon
    {
        public List<NavigatorPoint> thePoints;

        public NavigatorPolygon()
        {
            thePoints = new List<NavigatorPoint>();
        }

        public NavigatorPolygon(List<NavigatorPoint> xPointList)
        {
            thePoints = new List<NavigatorPoint>();
            foreach (NavigatorPoint Pnt in xPointList)
            {
                thePoints.Add(new NavigatorPoint(Pnt));
            }
        }
        public NavigatorPolygon(NavigatorPolygon xOriginal)
        {
            thePoints = new List<NavigatorPoint>();
            foreach (NavigatorPoint Pnt in xOriginal.thePoints)
            {
                thePoints.Add(new NavigatorPoint(Pnt));
            }
        }

        /// <summary>
        /// Even-odd ray test: counts the edges crossed by a horizontal ray running right from the
        /// point. An odd count means the point is inside. An empty vertex list fails at
        /// thePoints[0], so at least one vertex is required.
        /// </summary>
        public bool IsPointInner(NavigatorPoint navigatorPoint)
        {
            List<decimal> vX = new List<decimal>();
            List<decimal> vY = new List<decimal>();
            foreach (NavigatorPoint Point in thePoints)
            {
                vX.Add(Point.X);
                vY.Add(Point.Y);
            }
            // Repeating the first vertex closes the ring, so edge k always runs from index k to
            // k+1, including the last one.
            vX.Add(thePoints[0].X);
            vY.Add(thePoints[0].Y);

            int k = 0;
            bool result = false;
            // Visits exactly thePoints.Count edges, k from 0 to Count - 1, one per vertex.
            do
            {
                bool d1 = navigatorPoint.Y > vY[k];
                bool d2 = navigatorPoint.Y <= vY[k + 1];

                // d1 equals d2 only when the edge straddles the point's Y, with the lower end
                // exclusive and the upper end inclusive so a shared vertex counts once. A
                // horizontal edge never passes, which keeps the division below from seeing a zero
                // denominator.
                if (!((d1 & !d2) || (d2 & !d1)))
                {
                    // The right side is the X offset where the edge meets the ray. The flag
                    // toggles when that crossing lies strictly right of the point. Example: square
                    // (0,0),(10,0),(10,10),(0,10) with point (5,5): only edge (10,0)-(10,10)
                    // crosses, since -5 < 0, so the result is true.
                    if (navigatorPoint.X - vX[k] <
                        (navigatorPoint.Y - vY[k]) * (vX[k + 1] - vX[k]) / (vY[k + 1] - vY[k]))
                    {
                        result = !result;
                    }
                }
                k++;
            } while (k <= (thePoints.Count - 1));


            return result;
        }
    }


    /// <summary>
    /// Line y = k * x + b through two samples, keeping the raw endpoints for the absolute spans.
    /// </summary>
    class LineRelation
    {
        protected decimal __x_1;
        protected decimal __x_2;
        protected decimal __y_1;
        protected decimal __y_2;

        /// <summary>
        /// Public slope and intercept. Assigning them directly changes GetX and GetY but not deltaX
        /// or deltaY, which read the stored endpoints.
        /// </summary>
        public decimal k;
        public decimal b;

        /// <summary>
        /// The uint arguments widen to decimal and go through the same SetConditions.
        /// </summary>
        public LineRelation(uint x1, uint y1, uint x2, uint y2)
        {
            SetConditions(x1, y1, x2, y2);
        }

        public LineRelation(decimal x1, decimal y1, decimal x2, decimal y2)
        {
            SetConditions(x1, y1, x2, y2);
        }

        /// <summary>
        /// x is PowerOutput and y is Volume, so k is the volume change per unit of power output.
        /// </summary>
        public LineRelation(FuelFunctionMeanType xFirst, FuelFunctionMeanType xSecond)
        {
            SetConditions(xFirst.PowerOutput, xFirst.Volume, xSecond.PowerOutput, xSecond.Volume);
        }
        /// <summary>
        /// Time is measured in seconds from BeginPoint.TimeEvent, so the line starts at x = 0 with
        /// Level.Begin. k then gives the level change per second.
        /// </summary>
        public LineRelation(ScanFuelItemType xItem)
        {
            decimal dT = new decimal(xItem.EndPoint.TimeEvent.Subtract(xItem.BeginPoint.TimeEvent).TotalSeconds);
            SetConditions(0, xItem.Level.Begin, dT, xItem.Level.Finish);
        }
        /// <summary>
        /// Same time basis as the scan-item constructor. Example: Volume 100, then 70 after 600 s,
        /// gives k = -0.05, b = 100 and GetY(300) = 85. Two readings with the same TimeEvent make
        /// dT zero.
        /// </summary>
        public LineRelation(FuelLevelType xFirst, FuelLevelType xSecond)
        {
            decimal dT = new decimal(xSecond.TimeEvent.Subtract(xFirst.TimeEvent).TotalSeconds);
            SetConditions(0, xFirst.Volume, dT, xSecond.Volume);
        }

        /// <summary>
        /// The absolute slope, 0.05 in the fuel example above.
        /// </summary>
        public decimal Coef
        {
            get
            {
                return (decimal.Compare(k, 0) < 0) ? decimal.Negate(k) : k;
            }
        }

        /// <summary>
        /// Absolute span of the stored x endpoints, independent of their order; deltaY does the
        /// same for y.
        /// </summary>
        public decimal deltaX
        {
            get
            {
                return decimal.Compare(__x_1, __x_2) < 0 ? decimal.Subtract(__x_2, __x_1) : decimal.Subtract(__x_1, __x_2);
            }
        }

        public decimal deltaY
        {
            get
            {
                return decimal.Compare(__y_1, __y_2) < 0 ? decimal.Subtract(__y_2, __y_1) : decimal.Subtract(__y_1, __y_2);
            }
        }

        /// <summary>
        /// x1 and x2 must differ: decimal.Divide throws DivideByZeroException on a zero run. The
        /// endpoints are stored before k is computed, so they stay updated even when that throws.
        /// </summary>
        public void SetConditions(decimal x1, decimal y1, decimal x2, decimal y2)
        {
            __x_1 = x1;
            __x_2 = x2;
            __y_1 = y1;
            __y_2 = y2;

            // Slope from the two samples; b then puts the first sample on the line.
            k = decimal.Divide(decimal.Subtract(y2, y1), decimal.Subtract(x2, x1));
            b = decimal.Subtract(y1, decimal.Multiply(k, x1));
        }
        /// <summary>
        /// Inverse of GetY, so it needs a nonzero k and throws on a flat line.
        /// </summary>
        public decimal GetX(decimal y)
        {
            return decimal.Divide(decimal.Subtract(y, b), k);
        }
        /// <summary>
        /// Evaluates the line at x; for the time-based constructors, x is seconds from the first
        /// sample.
        /// </summary>
        public decimal GetY(decimal x)
        {
            return decimal.Add(decimal.Multiply(k, x), b);
        }
    }



    /// <summary>
    /// Snapshot of one record from GlobeDataContext and the areas the given user can reach from it,
    /// keyed by the area element ID.
    /// </summary>
    public class HozObjectEnvironment
    {
        public int ID;
        public int Element_ID;
        public string Code;
        public string Name;
        public string StatusCode;
        public string Info;
        public Dictionary<int, AreaEnvironment> theAreas;

        /// <summary>
        /// If no record matches HozObjectElementID, every field keeps its default (0 or null) and
        /// theAreas stays empty.
        /// </summary>
        public HozObjectEnvironment(GlobeDataContext GlobeDB, int HozObjectElementID, string UserName)
        {
            theAreas = new Dictionary<int, AreaEnvironment>();
            // Fields come from the record's Element and its status; the loop handles only the
            // first match because of the break.
            foreach (HozObject theHozObject in GlobeDB.HozObjects.Where(a => a.Element_ID == HozObjectElementID))
            {
                Element_ID = theHozObject.Element_ID;
                ID = theHozObject.HozObject_ID;
                Code = theHozObject.Element.Element_Code;
                Name = theHozObject.Element.Element_Name;
                StatusCode = theHozObject.Element.ElementStatus.ElementStatus_Code;
                Info = theHozObject.Element.Element_Info;

                // Asks the access procedure, for this user, for relations of kind "ELEMENT.AREA"
                // from this element. Rows without an EnableElement_ID are filtered out.
                foreach (Access_SelectRelationEntitiesByCodeResult relation in GlobeDB.Access_SelectRelationEntitiesByCode(UserName, "ELEMENT.AREA", theHozObject.Element_ID)
                                            .Where(r => r.EnableElement_ID.HasValue == true))
                {
                    // Duplicate IDs are skipped, so each area is loaded only once and
                    // Dictionary.Add never throws for a repeated key.
                    if (!theAreas.ContainsKey(relation.EnableElement_ID.Value))
                    {
                        theAreas.Add(relation.EnableElement_ID.Value, new AreaEnvironment(GlobeDB, relation.EnableElement_ID.Value));
                    }
                }
                // Stops after the first matching record, even if more share the element ID.
                break;
            }
        }
    }


}
