/*
 * Defines the data types and helpers for a fuel-level history service. Fuel_SelectHistoryResult
 * maps one LINQ to SQL result row of sensor readings with position and speed, and FuelLevelType is
 * the working point that holds a fuel volume. AreaEnvironment loads an area's border from the
 * database, converts it to plane coordinates, and tests whether a plane point falls inside the
 * circle, polyline or polygon it describes. MediaFilter smooths point volumes with a sliding
 * median, and NavigatorLogger writes tagged messages to debug output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using Navigator.Brivetia;
using System.Data.SqlClient;
using System.Data.Linq;
using Navigator.Brivetia.Library.Calculator;



namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// One row of a fuel history query; each property's ColumnAttribute ties it to a named private
    /// field and a SQL type, so LINQ to SQL fills the fields directly.
    /// </summary>
    public class Fuel_SelectHistoryResult{
        private int _ShotID;
        private string _ShotGUID;
        private System.DateTime _EventTime;
        private int _SensorCode;
        private int _MeanValue;
        private int _PowerLevel;
        private decimal _Position_Latitude;
        private decimal _Position_Longitude;
        private int _Position_GPSStatus;
        private int _Speed;
    
    
        public Fuel_SelectHistoryResult()
        {
        }
    
        /// <summary>
        /// Storage names the backing field, so a rename of _ShotID must be matched in this string
        /// or materialization fails.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShotID", DbType="Int NOT NULL")]
        public int ShotID
        {
            get
            {
                return this._ShotID;
            }
            set
            {
                // Assigns only when the value differs; no change notification is raised either
                // way, so the guard has no effect beyond skipping a redundant write.
                if ((this._ShotID != value))
                {
                    this._ShotID = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShotGUID", DbType="NVarChar(48) NOT NULL", CanBeNull=false)]
        public string ShotGUID
        {
            get
            {
                return this._ShotGUID;
            }
            set
            {
                if ((this._ShotGUID != value))
                {
                    this._ShotGUID = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventTime", DbType="DateTime NOT NULL")]
        public System.DateTime EventTime
        {
            get
            {
                return this._EventTime;
            }
            set
            {
                if ((this._EventTime != value))
                {
                    this._EventTime = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorCode", DbType="Int NOT NULL")]
        public int SensorCode
        {
            get
            {
                return this._SensorCode;
            }
            set
            {
                if ((this._SensorCode != value))
                {
                    this._SensorCode = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MeanValue", DbType="Int NOT NULL")]
        public int MeanValue
        {
            get
            {
                return this._MeanValue;
            }
            set
            {
                if ((this._MeanValue != value))
                {
                    this._MeanValue = value;
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PowerLevel", DbType="Int NOT NULL")]
        public int PowerLevel
        {
            get
            {
                return this._PowerLevel;
            }
            set
            {
                if ((this._PowerLevel != value))
                {
                    this._PowerLevel = value;
                }
            }
        }
        /// <summary>
        /// Decimal(22,10) keeps ten fractional digits of the coordinate, which the decimal property
        /// holds without rounding.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Latitude", DbType="Decimal(22,10) NOT NULL")]
        public decimal Position_Latitude
        {
            get
            {
                return this._Position_Latitude;
            }
            set
            {
                if ((this._Position_Latitude != value))
                {
                    this._Position_Latitude = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Longitude", DbType="Decimal(22,10) NOT NULL")]
        public decimal Position_Longitude
        {
            get
            {
                return this._Position_Longitude;
            }
            set
            {
                if ((this._Position_Longitude != value))
                {
                    this._Position_Longitude = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_GPSStatus", DbType="Int NOT NULL")]
        public int Position_GPSStatus
        {
            get
            {
                return this._Position_GPSStatus;
            }
            set
            {
                if ((this._Position_GPSStatus != value))
                {
                    this._Position_GPSStatus = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Speed", DbType="Int NOT NULL")]
        public int Speed
        {
            get
            {
                return this._Speed;
            }
            set
            {
                if ((this._Speed != value))
                {
                    this._Speed = value;
                }
            }
        }
    }
}
namespace Navigator.Brivetia.Services.FuelFunctions.Properties
{
    /// <summary>
    /// Application settings holder with one shared instance and no settings properties declared
    /// here.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        #region Private Members

        /// <summary>
        /// Synchronized wraps the instance so that concurrent threads reading or writing settings
        /// through Default are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        #endregion

        #region Constructs

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        #endregion
    }
}

namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    ///  класс для точки данных по датчику уровня топлива
    /// </summary>
    public class FuelLevelType
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public string PointGUID { get; set; }
        /// <summary>
        /// Время события
        /// </summary>
        public DateTime TimeEvent { get; set; }
        /// <summary>
        /// Объем топлива
        /// </summary>
        public decimal Volume { get; set; }
        /// <summary>
        /// Долгота
        /// </summary>
        public decimal Longitude { get; set;}
        /// <summary>
        /// Широта
        /// </summary>
        public decimal Latitude { get; set;}
        /// <summary>
        /// Скорость
        /// </summary>
        public int Speed { get; set;}
        /// <summary>
        /// Напряжение, поступающее с датчика уровня топлива
        /// </summary>
        public decimal PowerLevel { get; set; }
        /// <summary>
        /// корректность определения объема топлива в баке по напряжению
        /// </summary>
        public bool IsCorrect { get; set; }
        /// <summary>
        /// Пройденное расстояние. Расстояние между предыдущей и текущей точками.
        /// </summary>
        public double Distance { get; set; }
        /// <summary>
        /// Точка находиться в районе заправки.
        /// </summary>
        public bool IsPointInFuelChargeArea { get; set; }

        /// <summary>
        /// Has no documentation; MediaFilter copies it unchanged like the other non-volume fields.
        /// </summary>
        public bool IsStopPointInFuelChargeArea { get; set; }
    }

    /// <summary>
    /// An area read from the database, with raw border points and their plane counterparts, used by
    /// Contains for hit tests.
    /// </summary>
    public class AreaEnvironment
    {
        public int Element_ID;
        public int ID;
        public string Code;
        public string Name;
        public string StatusCode;
        public string Info;
        public string SCCode;
        public decimal Width;
        /// <summary>
        /// Shape selector read by Contains: 1 circle, 2 polyline, 3 polygon; any other value makes
        /// Contains return false.
        /// </summary>
        public int Geometry;

        /// <summary>
        /// Border points in database order, X and Y as stored; only Count is read by Contains.
        /// </summary>
        public List<NavigatorPoint> thePoints;
        /// <summary>
        /// Same points after AngularToPlainGOST, index for index with thePoints; every distance and
        /// polygon test uses these.
        /// </summary>
        public List<NavigatorPoint> theGaussPoints;

        /// <summary>
        /// If no area has the given element id, every field keeps its default, so Geometry is 0,
        /// both lists stay null, and Contains returns false.
        /// </summary>
        public AreaEnvironment(GlobeDataContext db, int AreaElementID)
        {
            // Only the first matching area is used, because the loop body ends with return.
            foreach (Area theArea in db.Areas.Where(a => a.Element_ID == AreaElementID))
            {
                Element_ID = theArea.Element_ID;
                ID = theArea.Area_ID;
                Code = theArea.Element.Element_Code;
                Name = theArea.Element.Element_Name;
                StatusCode = theArea.Element.ElementStatus.ElementStatus_Code;
                Info = theArea.Element.Element_Info;
                SCCode = theArea.SystemCoordinate.SystemCoordinate_Code;

                // A missing width becomes 10; Contains uses half of it as the allowed distance, so
                // 10 gives a radius or corridor of 5 plane units.
                Width = (theArea.Area_Width != null) ? (theArea.Area_Width.Value) : 10;
                // A missing geometry becomes 1, so the area is treated as a circle around its
                // first border point.
                Geometry = (theArea.Area_Geometry != null) ? (theArea.Area_Geometry.Value) : 1;

                thePoints = new List<NavigatorPoint>();
                theGaussPoints = new List<NavigatorPoint>();

                CoordinateProcessor theProcessor = new CoordinateProcessor();

                // Sorting by BorderPoint_Order fixes segment and polygon-edge order; without it
                // the polyline and polygon tests would join the wrong points.
                foreach (BorderPoint p in theArea.BorderPoints.OrderBy(p => p.BorderPoint_Order))
                {
                    // A null coordinate becomes 0 instead of skipping the point, so the two lists
                    // stay the same length.
                    NavigatorPoint newp = new NavigatorPoint { X = (p.BorderPoint_X != null) ? (p.BorderPoint_X.Value) : (0), Y = (p.BorderPoint_Y != null) ? (p.BorderPoint_Y.Value) : (0) };
                    thePoints.Add(newp);
                    // The AngularPoint takes Y first and X second, so X and Y here go to the
                    // converter in the reverse of their stored order.
                    PlainPoint gaussPoint = theProcessor.AngularToPlainGOST
                        (new AngularPoint(newp.Y, newp.X));
                    theGaussPoints.Add(new NavigatorPoint(gaussPoint.X, gaussPoint.Y));
                }
                // Leaves after the first area, so later matches for the same element id are
                // ignored.
                return;
            }
        }

        /// <summary>
        /// thePoint must already be in the same plane coordinates as theGaussPoints, since no
        /// conversion is done here.
        /// </summary>
        internal bool Contains(NavigatorPoint thePoint)
        {
            bool rslt = false;
            switch (Geometry)
            {
                case 1://круг
                    // The count is taken from thePoints but the centre comes from theGaussPoints;
                    // both lists are filled together, so their lengths match.
                    if (thePoints.Count > 0)
                    {
                        NavigatorPoint p = theGaussPoints[0];
                        if (p != null)
                        {
                            // Inside when the distance to the first plane point is at most Width /
                            // 2; with Width 10, a point 5 units away is inside and one 5.01 away
                            // is not.
                            rslt = (NavigatorUtilities.DistancePointToPoint(p, thePoint) <= (Width / 2)) ? (true) : (false);
                        }
                    }
                    break;
                case 2://полилиния
                    // Walks the consecutive pairs (0,1), (1,2) and so on; with fewer than two
                    // points the loop never runs and the result stays false.
                    for (int i = 1; i < theGaussPoints.Count; i++)
                    {
                        NavigatorSegment segment = new NavigatorSegment(theGaussPoints[i - 1], theGaussPoints[i]);
                        // Hits at the first segment within half the width; the break leaves only
                        // the for loop, and the case's own break then ends the switch.
                        if (NavigatorUtilities.DistancePointToSegment(thePoint, segment) <= (Width / 2))
                        {
                            rslt = true;
                            break;
                        }
                    }
                    break;
                case 3://полигон
                    // Tests against the polygon formed by the plane points in border order.
                    NavigatorPolygon thePolygon = new NavigatorPolygon(theGaussPoints);
                    if (thePolygon.IsPointInner(thePoint))
                    {
                        rslt = true;
                    }
                    break;
            }
            return (rslt);
        }
    }
    /// <summary>
    /// класс для параметров фильтрации сигнала на топливе по Методу 2
    /// </summary>
    public class ScanFuel2MeaningParamSet
    {
        /// <summary>
        /// Апертура медианного фильтра.
        /// </summary>
        public int ApertureSize { get; set; }

        /// <summary>
        /// Минимальный по площади заправочный отрезок.
        /// </summary>
        public decimal FillMinVolume { get; set; }

        /// <summary>
        /// Минимальный по площади разрядочный отрезок.
        /// </summary>
        public decimal DischargeMinVolume { get; set; }
    }


    /// <summary>
    /// класс для параметров фильтрации сигнала на топливе по Методу 1
    /// </summary>
    public class ScanFuel1MeaningParamSet
    {
        /// <summary>
        /// Параметры состояния "Заправка".
        /// </summary>
        public FillEventParamSet FillParams { get; set; }

        /// <summary>
        /// Параметры состояния "Разрядка".
        /// </summary>
        public DischargeEventParamSet DischargeParams { get; set; }

    }

    /// <summary>
    /// класс параметров режима "Заправка".
    /// </summary>
    public class FillEventParamSet
    {
        /// <summary>
        /// Минимальный по площади участок заправки.
        /// </summary>
        public decimal MinVolume { get; set; }

        /// <summary>
        /// Апертура медианного фильтра обработки сигнала.
        /// </summary>
        public int ApertureSize { get; set; }
    }

    /// <summary>
    /// класс параметров режима "Разрядка".
    /// </summary>
    public class DischargeEventParamSet
    {

        /// <summary>
        /// Апертура медианного фильтра обработки сигнала.
        /// </summary>
        public int ApertureSize { get; set; }

        /// <summary>
        /// Значение коэффициента для рассчета (вычисления) изменений уровня топлива.
        /// </summary>
        public decimal CoefValue { get; set; }

        /// <summary>
        /// Коэффициент, определяющий количество секунд для рассчета (вычисления) 
        /// изменений уровня топлива для разрядки.
        /// </summary>
        public int CoefTime { get; set; }

        /// <summary>
        /// Минимальный по объему участок разрядки.
        /// </summary>
        public decimal MinVolume { get; set; }

        /// <summary>
        /// Коэффициент для определения точности расчета движения топлива при разрядке.
        /// </summary>
        public decimal CoefPrec { get; set; }

    }

    /// <summary>
    /// Написание лога библиотеки
    /// </summary>
    public class NavigatorLogger
    {
        /// <summary>
        /// Shared switch checked by every method; setting it false silences all logging for the
        /// whole process.
        /// </summary>
        public static bool IsEnable = true;            //требуется ли запись лога
        /// <summary>
        /// Placed before the level tag in every message, for example "FuelHistory library.Warning:
        /// text".
        /// </summary>
        public static string Prefix = "FuelHistory library";

        public static void Add(string msg)
        {
            if (IsEnable)
            {
                // Debug.WriteLine is conditional on the DEBUG symbol, so in builds without it
                // these calls are removed and nothing is written even with IsEnable true.
                System.Diagnostics.Debug.WriteLine(Prefix + ": " + msg);
            }
        }

        public static void AddWarning(string msg)
        {
            if (IsEnable)
            {
                System.Diagnostics.Debug.WriteLine(Prefix + ".Warning: " + msg);
            }
        }
        public static void AddError(string msg)
        {
            if (IsEnable)
            {
                System.Diagnostics.Debug.WriteLine(Prefix + ".Error: " + msg);
            }
        }
        public static void AddCriticalError(string msg)
        {
            if (IsEnable)
            {
                System.Diagnostics.Debug.WriteLine(Prefix + ".CriticalError: " + msg);
            }
        }
        /// <summary>
        /// Appends the exception's string form, so the type, message and stack trace follow the
        /// text.
        /// </summary>
        public static void Add(Exception e, string msg)
        {
            if (IsEnable)
            {
                System.Diagnostics.Debug.WriteLine(Prefix + ".Exception: " + msg + " : " + e);
            }
        }

        /// <summary>
        /// Same as the exception overload but names the failing method instead of a free message.
        /// </summary>
        public static void MethodError(Exception e, string MethodName)
        {
            if (IsEnable)
            {
                System.Diagnostics.Debug.WriteLine(Prefix + ": Error in " + MethodName + ": " + e);
            }
        }
    }

    /// <summary>
    /// Median filter over the Volume of FuelLevelType points, used to suppress short spikes in the
    /// fuel signal.
    /// </summary>
    public class MediaFilter
    {
        public MediaFilter(){ 
        }

        /// <summary>
        /// Returns a list the same length as theSourceList; a null list throws on first use, and an
        /// empty list returns an empty result from the first branch.
        /// </summary>
        public List<FuelLevelType> DoFilter(List<FuelLevelType> theSourceList, int ApertureSize)
        {
            List<FuelLevelType> rslt = new List<FuelLevelType>();

            // An aperture of 2 or less cannot hold a point with neighbours on both sides, so the
            // input is returned unfiltered; the new list holds the same point objects, not copies.
            if (ApertureSize <= 2)
            {
                foreach (FuelLevelType source in theSourceList)
                {
                    rslt.Add(source);
                }
                return rslt;
            }

            // A series shorter than the aperture is also returned unfiltered, again sharing the
            // same point objects.
            if (theSourceList.Count < ApertureSize)
            {
                foreach (FuelLevelType source in theSourceList)
                {
                    rslt.Add(source);
                }
                return rslt;
            }
            
            // Neighbours taken on each side; an even aperture rounds down, so ApertureSize 4 gives
            // precind 1 and a window of 3 points.
            int precind = (ApertureSize - 1) / 2;

            // Every point is kept, so the result lines up index for index with the source.
            for (int i = 0; i < theSourceList.Count; i++)
            {
                // The window always has 2 * precind + 1 points, so GetMedia never gets an empty
                // list.
                List<FuelLevelType> theApertureLevels = new List<FuelLevelType>();
                // Positions before the start repeat the first point, so with aperture 5 at i = 0
                // the window is v0, v0, v0, v1, v2.
                for (int j = (i - precind); j < i; j++)
                    if (j < 0) theApertureLevels.Add(theSourceList[0]);
                    else theApertureLevels.Add(theSourceList[j]);

                theApertureLevels.Add(theSourceList[i]);

                // Positions past the end repeat the last point, mirroring the padding at the
                // start.
                for (int j = (i + 1); j <= (i + precind); j++)
                    if (j < theSourceList.Count) theApertureLevels.Add(theSourceList[j]);
                    else theApertureLevels.Add(theSourceList[theSourceList.Count - 1]);

                FuelLevelType newvalue = new FuelLevelType();
                // Only Volume is smoothed. For example, with aperture 5 and volumes 10, 50, 12,
                // 11, 13, the window at i = 1 is 10, 10, 50, 12, 11, which sorts to 10, 10, 11,
                // 12, 50, so the spike of 50 becomes 11.
                newvalue.Volume = GetMedia(theApertureLevels);
                newvalue.TimeEvent = theSourceList[i].TimeEvent;

                // All other fields come from the centre point, so time, position and area flags
                // stay tied to the original reading.
                newvalue.PointGUID = theSourceList[i].PointGUID;
                newvalue.Latitude = theSourceList[i].Latitude;
                newvalue.Longitude = theSourceList[i].Longitude;
                newvalue.Speed = theSourceList[i].Speed;
                newvalue.PowerLevel = theSourceList[i].PowerLevel;
                newvalue.IsCorrect = theSourceList[i].IsCorrect;
                newvalue.Distance = theSourceList[i].Distance;
                newvalue.IsPointInFuelChargeArea = theSourceList[i].IsPointInFuelChargeArea;
                newvalue.IsStopPointInFuelChargeArea = theSourceList[i].IsStopPointInFuelChargeArea;

                rslt.Add(newvalue);
            }

            return rslt;


        }

        /// <summary>
        /// Returns the middle Volume after sorting; for an even count the index (Count - 1) / 2
        /// picks the lower of the two middle values.
        /// </summary>
        private decimal GetMedia(List<FuelLevelType> Levels)
        {
            // An empty list would throw here on the index, but DoFilter never passes one.
            return Levels.OrderBy(l => l.Volume).ToList()[(Levels.Count - 1) / 2].Volume;
        }
    }



}
