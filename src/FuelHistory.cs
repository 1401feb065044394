/*
 * Builds a vehicle's fuel-level history from two databases and scans it for fill and discharge
 * events. ConnectToDataBases has to run first, since it creates both data contexts and the
 * fuel-station objects that the area checks read. GetFuelHistory resolves the vehicle, reads up to
 * two sensor ports, converts each reading through a FuelFunction built by GetFunction, merges the
 * ports by timestamp, adds running distance and returns a time-ordered list. The GetFuelEvents
 * overloads then work on such a list: one derives rise and fall runs from level differences, the
 * others flag points where the vehicle stood inside a fuel-station area and compare levels around
 * those stops.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using Navigator.Brivetia.Library.Calculator;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// Keeps connection state and station areas for one vehicle, named by GarageNumber and
    /// UserName; methods read these fields rather than taking them as arguments.
    /// </summary>
    public class FuelHistory : IFuelFunctions
    {
        private HozObjectEnvironments _FuelStations;
        public string GarageNumber = "";
        public string UserName = "";
        /// <summary>
        /// A point with Speed at or below this value counts as standing when FillStopFlag narrows
        /// in-area windows.
        /// </summary>
        public int MinimumSpeed = 3;
        /// <summary>
        /// Both contexts stay null until ConnectToDataBases; GetFuelHistory throws while either is
        /// null.
        /// </summary>
        public GlobeDataContext GlobeDB = null;
        public UniversalDataContext UniversalDB = null;
        public FuelHistory()
        {

        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="garageNumber"></param>
        /// <param name="userName"></param>
        public FuelHistory(string garageNumber, string userName)
        {
            GarageNumber = garageNumber;
            UserName = userName;
        }

        /// <summary>
        /// Энвайроменты объектов хозяйства
        /// </summary>
        public HozObjectEnvironments FuelStations
        {
            set
            {
                _FuelStations = value;
            }
            get
            {
                return _FuelStations;
            }
        }

        /// <summary>
        /// Список энваройментов всех зон быгазовок
        /// </summary>
        public List<AreaEnvironment> FuelStationAreas
        {
            get
            {
                List<AreaEnvironment> Result = new List<AreaEnvironment>();
                // The list is rebuilt from FuelStations on every read, so callers inside a loop
                // rebuild it each time; FuelStations is null until ConnectToDataBases succeeds,
                // and a read before then fails in this foreach.
                foreach (HozObjectEnvironment HO in FuelStations.theHozObjects)
                {
                    foreach (AreaEnvironment AE in HO.theAreas.Values)
                    {
                        Result.Add(AE);
                    }
                }
                return Result;
            }
        }

        /// <summary>
        /// Коннект к базам глоб и юьивёрсал
        /// </summary>
        /// <param name="GlobeDB_ConnectionString"></param>
        /// <param name="UniversalDB_ConnectionString"></param>
        public bool ConnectToDataBases(string GlobeDB_ConnectionString, string UniversalDB_ConnectionString)
        {
            var Result = true;
            try
            {
                GlobeDB = new GlobeDataContext(GlobeDB_ConnectionString);
                UniversalDB = new UniversalDataContext(UniversalDB_ConnectionString);
                // CommandTimeout is in seconds, so each UniversalDB query may run up to 1800 s.
                UniversalDB.CommandTimeout = 1800;
                // UserName is read here once; changing it later does not reload the stations.
                FuelStations = new HozObjectEnvironments(GlobeDB, UserName);
            }
            catch (Exception xException)
            {
                // Any failure is logged and reported as false; fields assigned before the failing
                // step keep their new values.
                NavigatorLogger.MethodError(xException, "");
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Получает историю уровня топлива
        /// </summary>
        /// <param name="From"></param>
        /// <param name="To"></param>
        /// <returns></returns>
        public List<FuelLevelType> GetFuelHistory(DateTime From, DateTime To)
        {
            var Function = "GetFuelHistory";
            var Result = new List<FuelLevelType>();
            if (GlobeDB == null || UniversalDB == null)
            {
                throw new Exception("Нет подключения к базам данных Globe и(или) Universal!");
            }
            try
            {
                // Both lookups use GarageNumber; if either yields no value the method returns an
                // empty list without an error.
                var nSN = GlobeDB.Car_GetSourceByGarageNumberExt(GarageNumber, UserName);      // это SOURCE_SERIALNUMBER
                var ElementID = GlobeDB.Car_GetElementIDByGarageNumber(GarageNumber);
                if (nSN.HasValue && ElementID.HasValue)
                {
                    // Port codes are trimmed and upper-cased to match the case labels in
                    // GetFunction and GetMeans; an empty code makes MeanFuel skip that port.
                    var sPortCode1 = NavigatorUtilities.TestNull(GlobeDB.GetPropertyValue(ElementID, "PROPCAR.SENSOR.FUEL.LEVEL.PORT.1")).Trim().ToUpper();
                    var sPortCode2 = NavigatorUtilities.TestNull(GlobeDB.GetPropertyValue(ElementID, "PROPCAR.SENSOR.FUEL.LEVEL.PORT.2")).Trim().ToUpper();

                    Result = MeanFuel(nSN.Value, sPortCode1, sPortCode2, new PeriodTime { BeginPeriod = From, EndPeriod = To }, GlobeDB, UniversalDB);
                    // 250 is the speed cap passed to FillDistance; points reached faster than that
                    // are snapped back rather than counted.
                    FillDistance(Result, 250);
                }
            }
            catch (Exception e)
            {
                NavigatorLogger.MethodError(e, Function);
                throw;
            }

            FuelLevelComparer FC = new FuelLevelComparer();
            // Sorting happens here because MeanFuel and GetMeans return points in insertion or
            // dictionary order; Distinct then drops items that FuelLevelComparer treats as equal.
            var theResultList = Result.OrderBy(l => l.TimeEvent).Distinct(FC).ToList();
            return theResultList;
        }

        /// <summary>
        /// Выполняет медианную фильтрацию истории уровня топлива
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="ApertureSize"></param>
        /// <returns></returns>
        public List<FuelLevelType> DoMediaFilter(List<FuelLevelType> FuelHistory, int ApertureSize)
        {
            var theResultList = new List<FuelLevelType>();
            // A null list, or one no longer than ApertureSize, is returned as the same reference
            // without filtering, so the caller may receive its own list back.
            if (FuelHistory != null && FuelHistory.Count > ApertureSize)
            {
                var mf = new MediaFilter();                                             // медианная фильтрация
                theResultList = mf.DoFilter(FuelHistory, ApertureSize);
            }
            else
            {
                theResultList = FuelHistory;
            }
            return theResultList;
        }

        /// <summary>
        /// удаляет нулевые значения уровня топлива
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <returns></returns>
        public List<FuelLevelType> DoZeroFilter(List<FuelLevelType> FuelHistory)
        {
            List<FuelLevelType> theResultList = new List<FuelLevelType>();
            // Keeps only strictly positive volumes; the input must be non-null, and an empty input
            // yields a new empty list.
            if (FuelHistory.Count > 0)
            {
                theResultList = FuelHistory.Where(l => l.Volume > 0).ToList();
            }
            return theResultList;
        }
        /// <summary>
        /// Выполняет разбор истории уровня топлива на события - заправки и сливы
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <param name="SpeedLimit"></param>
        /// <returns></returns>
        public ScanFuelType GetFuelEvents(List<FuelLevelType> FuelHistory, FuelMeaningParamSet Params, int SpeedLimit)
        {
            ScanFuelType Result = null;
            // Fewer than three points yields null rather than an empty summary.
            if (FuelHistory != null && FuelHistory.Count > 2)
            {
                FuelHipotesa0 h = new FuelHipotesa0(Params);                                // собираем заправки и сливы в "сыром виде"
                // SetLevelState produces one state per neighbouring pair, so the state list is one
                // entry shorter than the history.
                var FuelStateHistory = SetLevelState(FuelHistory, Params.CoefPrec);         // получаем тренды изменения уровня топлива между соседними точками
                DoAnalize(h, FuelStateHistory);                                             // анализ уровня топлива - первичный  

                foreach (var item in h.theFills)
                {
                    Debug.WriteLine("FuelHistory 1 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");

                // Gluing and filtering run inside FuelHipotesa0 on its own lists; the required
                // order is analyse, glue, filter, then the stop check below.
                h.GlueScanFuelItems();

                foreach (var item in h.theFills)
                {
                    Debug.WriteLine("FuelHistory 2 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent + " " + item.Level.Change);
                }
                Debug.WriteLine("FuelHistory");

                h.DoFilter();                                                               // отфильтруем события, в которых незначительное изменение топлива 

                foreach (var item in h.theFills)
                {
                    Debug.WriteLine("FuelHistory 3 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");

                var theFillList1 = new List<ScanFuelItemType>();                                // стоянки при заправках
                foreach (var item in h.theFills)
                {
                    // IsStop checks the unfiltered history points between each event's begin and
                    // end times, using SpeedLimit as the standing threshold.
                    if (IsStop(item, FuelHistory, SpeedLimit))
                    {
                        theFillList1.Add(item);
                    }
                }

                foreach (var item in theFillList1)
                {
                    Debug.WriteLine("FuelHistory 4 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");

                var theDischargeList1 = new List<ScanFuelItemType>();                       // стоянки при сливах
                foreach (var item in h.theDischarge)
                {
                    if (IsStop(item, FuelHistory, SpeedLimit))
                    {
                        theDischargeList1.Add(item);
                    }
                }

                Result = new ScanFuelType();
                Result.BeginVolume = FuelHistory[0].Volume;
                Result.EndVolume = FuelHistory[FuelHistory.Count - 1].Volume;
                Result.FirstMeanTime = FuelHistory[0].TimeEvent;
                Result.LastMeanTime = FuelHistory[FuelHistory.Count - 1].TimeEvent;
                Result.FillCount = theFillList1.Count;
                Result.DischargeCount = theDischargeList1.Count;
                // Discharge items carry Finish minus Begin as Change, which is negative for a
                // fall, so DischargeVolume is zero or negative.
                Result.DischargeVolume = SumFactVolume(theDischargeList1);
                Result.FillVolume = SumFactVolume(theFillList1);
                // Example: begin 80, fills 50, end 60 give UseVolume 70; discharge volume is not
                // part of this sum.
                Result.UseVolume = Result.BeginVolume + Result.FillVolume - Result.EndVolume;
                Result.DischargeEvents = theDischargeList1;
                Result.FillEvents = theFillList1;
            }
            return Result;

        }
        /// <summary>
        /// Выполняет разбор истории уровня топлива на события - заправки и сливы
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <param name="SpeedLimit"></param>
        /// <returns></returns>
        public ScanFuelType GetFuelEvents(List<FuelLevelType> theFuelHistory, ScanFuel1MeaningParamSet Params, int SpeedLimit)
        {
            // Both flag passes change the caller's items in place and run before the null test
            // below, so a null list fails here.
            FillPointInFuelChargeAreaFlag(theFuelHistory);
            Debug.WriteLine("FuelHistory PointInFuelChargeArea Count =  " + theFuelHistory.Where(f => f.IsPointInFuelChargeArea).Count());

            FillStopFlag(theFuelHistory);
            Debug.WriteLine("FuelHistory StopPoint Count =  " + theFuelHistory.Where(f => f.IsStopPointInFuelChargeArea).Count());

            ScanFuelType Result = null;
            Debug.WriteLine("FuelHistory theFuelHistory.Count =  " + theFuelHistory.Count());

            if (theFuelHistory != null && theFuelHistory.Count > 2)
            {
                try
                {
                    // Fills and discharges each get their own median filtering: fills read a list
                    // filtered with the fill aperture, while theFuelHistory is replaced by the
                    // discharge-filtered list, which also supplies the totals below.
                    var theFillList = GetFuelFills(DoMediaFilter(theFuelHistory, Params.FillParams.ApertureSize), Params.FillParams);       // заправки
                    theFuelHistory = DoMediaFilter(theFuelHistory, Params.DischargeParams.ApertureSize);
                    var theDischargeList = GetFuelDischarges(theFuelHistory, Params.DischargeParams, SpeedLimit);   // сливы

                    Result = new ScanFuelType();
                    // Begin and end volumes are three-point averages, which needs at least three
                    // points; example 40, 41, 42 gives 41.000.
                    Result.BeginVolume = GetAverageFuelLevel(theFuelHistory[0].Volume, theFuelHistory[1].Volume, theFuelHistory[2].Volume);
                    Result.EndVolume = GetAverageFuelLevel(theFuelHistory[theFuelHistory.Count - 3].Volume, theFuelHistory[theFuelHistory.Count - 2].Volume, theFuelHistory[theFuelHistory.Count - 1].Volume);
                    Result.FirstMeanTime = theFuelHistory[0].TimeEvent;
                    Result.LastMeanTime = theFuelHistory[theFuelHistory.Count - 1].TimeEvent;
                    Result.FillCount = theFillList.Count;
                    Result.DischargeCount = theDischargeList.Count;
                    Result.DischargeVolume = SumFactVolume(theDischargeList);
                    Result.FillVolume = SumFactVolume(theFillList);
                    Result.UseVolume = Result.BeginVolume + Result.FillVolume - Result.EndVolume;
                    Result.DischargeEvents = theDischargeList;
                    Result.FillEvents = theFillList;
                }
                catch (Exception exx)
                {
                    Debug.WriteLine("FuelHistory 111 " + exx.ToString());
                    throw;
                }
            }
            return Result;
        }

        /// <summary>
        /// Получает сводки по сливам
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <param name="SpeedLimit"></param>
        /// <returns></returns>
        public List<ScanFuelItemType> GetFuelDischarges(List<FuelLevelType> FuelHistory, DischargeEventParamSet Params, int SpeedLimit)
        {
            List<ScanFuelItemType> theResultList = new List<ScanFuelItemType>();
            if (FuelHistory != null && FuelHistory.Count > 2)
            {
                // Discharge-only counterpart of the first GetFuelEvents: DoDischargeAnalize never
                // collects rising runs, and only falls that IsStop accepts are returned.
                FuelHipotesa1 h = new FuelHipotesa1(Params);                                // собираем заправки и сливы в "сыром виде"
                var FuelStateHistory = SetLevelState(FuelHistory, Params.CoefPrec);         // получаем тренды изменения уровня топлива между соседними точками
                DoDischargeAnalize(h, FuelStateHistory);                                             // анализ уровня топлива - первичный  

                foreach (var item in h.theDischarge)
                {
                    Debug.WriteLine("FuelHistory 1 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");

                // Same fixed order as in GetFuelEvents: analyse, glue, filter, then check
                // standing.
                h.GlueDischarges();

                foreach (var item in h.theDischarge)
                {
                    Debug.WriteLine("FuelHistory 2 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent + " " + item.Level.Change);
                }
                Debug.WriteLine("FuelHistory");

                h.DoDischargeFilter();                                                               // отфильтруем события, в которых незначительное изменение топлива 

                foreach (var item in h.theDischarge)
                {
                    Debug.WriteLine("FuelHistory 3 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");


                // IsStop looks up each event's begin and end by exact time in FuelHistory, the
                // list the states were derived from, so the times are found there.
                foreach (var item in h.theDischarge)
                {
                    if (IsStop(item, FuelHistory, SpeedLimit))
                    {
                        theResultList.Add(item);
                    }
                }
                foreach (var item in theResultList)
                {
                    Debug.WriteLine("FuelHistory 4 " + item.BeginPoint.TimeEvent + " - " + item.EndPoint.TimeEvent);
                }
                Debug.WriteLine("FuelHistory");

            }
            return theResultList;
        }

        /// <summary>
        /// Получает сводки по заправкам
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <returns></returns>
        public List<ScanFuelItemType> GetFuelFills(List<FuelLevelType> FuelHistory, FillEventParamSet Params)
        {
            List<ScanFuelItemType> theResultList = new List<ScanFuelItemType>();
            if (FuelHistory != null && FuelHistory.Count > 2)
            {
                // Each run of consecutive stop-in-area points is one candidate fill; the for
                // loop's own increment then skips the point that ended the run, which is not a
                // stop point.
                for (int iPointIndex = 0; iPointIndex < FuelHistory.Count; iPointIndex++)
                {
                    if (!FuelHistory[iPointIndex].IsStopPointInFuelChargeArea)
                    {
                        continue;
                    }

                    FuelLevelType theFillLevelBefore1 = null;
                    FuelLevelType theFillLevelBefore2 = null;
                    FuelLevelType theFillLevelBefore3 = null;
                    FuelLevelType theFillTimeLevelBegin = null;
                    // Up to three points before the run form the before-level; near the list start
                    // the earliest available point is repeated: a run at index 0 uses point 0
                    // itself three times, at index 1 point 0 three times, at index 2 points 0, 0
                    // and 1.
                    if (iPointIndex == 0)
                    {
                        theFillLevelBefore1 = FuelHistory[iPointIndex];
                        theFillLevelBefore2 = FuelHistory[iPointIndex];
                        theFillLevelBefore3 = FuelHistory[iPointIndex];
                        theFillTimeLevelBegin = FuelHistory[iPointIndex];
                    }
                    else if (iPointIndex == 1)
                    {
                        theFillLevelBefore1 = FuelHistory[iPointIndex - 1];
                        theFillLevelBefore2 = FuelHistory[iPointIndex - 1];
                        theFillLevelBefore3 = FuelHistory[iPointIndex - 1];
                        theFillTimeLevelBegin = FuelHistory[iPointIndex];
                    }
                    else if (iPointIndex == 2)
                    {
                        theFillLevelBefore1 = FuelHistory[iPointIndex - 2];
                        theFillLevelBefore2 = FuelHistory[iPointIndex - 2];
                        theFillLevelBefore3 = FuelHistory[iPointIndex - 1];
                        theFillTimeLevelBegin = FuelHistory[iPointIndex];
                    }
                    else if (iPointIndex >= 3)
                    {
                        theFillLevelBefore1 = FuelHistory[iPointIndex - 3];
                        theFillLevelBefore2 = FuelHistory[iPointIndex - 2];
                        theFillLevelBefore3 = FuelHistory[iPointIndex - 1];
                        theFillTimeLevelBegin = FuelHistory[iPointIndex];
                    }
                    // After this loop iPointIndex is the first point after the run, or Count when
                    // the run reaches the end of the list.
                    while (FuelHistory[iPointIndex].IsStopPointInFuelChargeArea)
                    {
                        iPointIndex++;
                        if (iPointIndex > FuelHistory.Count - 1)
                        {
                            break;
                        }
                    }

                    FuelLevelType theFillLevelAfter1 = null;
                    FuelLevelType theFillLevelAfter2 = null;
                    FuelLevelType theFillLevelAfter3 = null;
                    FuelLevelType theFillTimeLevelFinish = null;
                    // Normally the after-level averages the first three points after the run, and
                    // After1, the run's last point, gives the end time and place; with one or two
                    // points after the run the last point is repeated, and when the run reaches
                    // the end every after-value is the last point.
                    if (iPointIndex == FuelHistory.Count - 1)
                    {
                        theFillLevelAfter1 = FuelHistory[iPointIndex];
                        theFillLevelAfter2 = FuelHistory[iPointIndex];
                        theFillLevelAfter3 = FuelHistory[iPointIndex];
                        theFillTimeLevelFinish = FuelHistory[iPointIndex];
                    }
                    else if (iPointIndex == FuelHistory.Count - 1 - 1)
                    {
                        theFillLevelAfter1 = FuelHistory[iPointIndex - 1];
                        theFillLevelAfter2 = FuelHistory[iPointIndex];
                        theFillLevelAfter3 = FuelHistory[iPointIndex + 1];
                        theFillTimeLevelFinish = FuelHistory[iPointIndex + 1];
                    }
                    else if (iPointIndex <= FuelHistory.Count - 1 - 2)
                    {
                        theFillLevelAfter1 = FuelHistory[iPointIndex - 1];
                        theFillLevelAfter2 = FuelHistory[iPointIndex];
                        theFillLevelAfter3 = FuelHistory[iPointIndex + 1];
                        theFillTimeLevelFinish = FuelHistory[iPointIndex + 2];
                    }
                    else if (iPointIndex > FuelHistory.Count - 1)
                    {
                        theFillLevelAfter1 = FuelHistory[FuelHistory.Count - 1];
                        theFillLevelAfter2 = FuelHistory[FuelHistory.Count - 1];
                        theFillLevelAfter3 = FuelHistory[FuelHistory.Count - 1];
                        theFillTimeLevelFinish = FuelHistory[FuelHistory.Count - 1];
                    }

                    // Example: 50, 51, 52 before and 100, 101, 102 after give 51 and 101; the
                    // change of 50 becomes a FILL when MinVolume is 50 or less.
                    decimal LevelColumn1 = GetAverageFuelLevel(theFillLevelBefore1.Volume, theFillLevelBefore2.Volume, theFillLevelBefore3.Volume);
                    decimal LevelColumn2 = GetAverageFuelLevel(theFillLevelAfter2.Volume, theFillLevelAfter3.Volume, theFillTimeLevelFinish.Volume);
                    if ((LevelColumn2 - LevelColumn1) >= Params.MinVolume)
                    {
                        ScanFuelItemType theItem = new ScanFuelItemType();
                        theItem.BeginPoint = new EventPointType { Latitude = theFillTimeLevelBegin.Latitude, Longitude = theFillTimeLevelBegin.Longitude, PointGUID = theFillTimeLevelBegin.PointGUID, TimeEvent = theFillTimeLevelBegin.TimeEvent };
                        theItem.EndPoint = new EventPointType { Latitude = theFillLevelAfter1.Latitude, Longitude = theFillLevelAfter1.Longitude, PointGUID = theFillLevelAfter1.PointGUID, TimeEvent = theFillLevelAfter1.TimeEvent };
                        theItem.EventCode = "FILL";
                        // Duration runs from the run's first point to After1, and the cast drops
                        // fractional seconds.
                        theItem.EventDuration = (int)((theFillLevelAfter1.TimeEvent - theFillTimeLevelBegin.TimeEvent).TotalSeconds);
                        theItem.Level = new FactLevelType { Begin = LevelColumn1, Finish = LevelColumn2, Change = (LevelColumn2 - LevelColumn1) };
                        theResultList.Add(theItem);
                    }

                }
            }
            return theResultList;
        }

        /// <summary>
        /// получает события сливов
        /// </summary>
        /// <param name="theHipotesa"></param>
        /// <param name="FuelStateHistory"></param>
        private void DoDischargeAnalize(FuelHipotesa1 theHipotesa, List<FuelLevelStateType> FuelStateHistory)
        {
            // Fewer than two states gives nothing; state 0 never starts a run itself, it only
            // supplies the begin level for a run starting at index 1.
            if (FuelStateHistory.Count < 2) return;

            for (int i = 1; i < FuelStateHistory.Count; i++)
            {
                // Example with CoefPrec 2 and volumes 100, 100, 95, 90, 90: states 1, 0, 0, 1; the
                // run at indexes 1 and 2 begins at state 0's level 100 and ends at 90, giving a
                // DISCHARGE with Change -10.
                var CurrCode = FuelStateHistory[i].State;
                if (CurrCode == 1) // стабильный уровень топлива, попускаем
                {
                    continue;
                }

                // достаем всех позиции с одинаковым кодом события

                FuelLevelStateType TimeEventBegin = FuelStateHistory[i - 1];
                FuelLevelStateType TimeEventFinish = FuelStateHistory[i];

                // A run ends at the first change of state. i is stepped back after the run, so
                // the for loop's i++ starts the next run at the state that ended this one.
                while (FuelStateHistory[i].State == CurrCode)
                {
                    TimeEventFinish = FuelStateHistory[i];
                    i++;
                    if (i > FuelStateHistory.Count - 1)
                    {
                        i = FuelStateHistory.Count;
                        break;
                    }
                }
                i--;

                ScanFuelItemType theItem = new ScanFuelItemType();
                theItem.BeginPoint = new EventPointType();
                theItem.BeginPoint.PointGUID = TimeEventBegin.FuelLevel.PointGUID;
                theItem.BeginPoint.TimeEvent = TimeEventBegin.FuelLevel.TimeEvent;
                theItem.BeginPoint.Longitude = TimeEventBegin.FuelLevel.Longitude;
                theItem.BeginPoint.Latitude = TimeEventBegin.FuelLevel.Latitude;

                theItem.EndPoint = new EventPointType();
                theItem.EndPoint.PointGUID = TimeEventFinish.FuelLevel.PointGUID;
                theItem.EndPoint.TimeEvent = TimeEventFinish.FuelLevel.TimeEvent;
                theItem.EndPoint.Longitude = TimeEventFinish.FuelLevel.Longitude;
                theItem.EndPoint.Latitude = TimeEventFinish.FuelLevel.Latitude;

                // Every non-stable run builds an item, but only a falling run (state 0) is kept;
                // rising runs are built and dropped.
                theItem.EventCode = "FILL";
                theItem.EventDuration = Convert.ToInt32(TimeEventFinish.FuelLevel.TimeEvent.Subtract(TimeEventBegin.FuelLevel.TimeEvent).TotalSeconds);
                theItem.Level = new FactLevelType();
                theItem.Level.Begin = Math.Round(TimeEventBegin.FuelLevel.Volume, 3);
                theItem.Level.Finish = Math.Round(TimeEventFinish.FuelLevel.Volume, 3);
                theItem.Level.Change = Math.Round(TimeEventFinish.FuelLevel.Volume - TimeEventBegin.FuelLevel.Volume, 3);

                if (TimeEventFinish.State == 0)
                {
                    theItem.EventCode = "DISCHARGE";
                    theHipotesa.theDischarge.Add(theItem);
                }
            }
        }

        /// <summary>
        /// Получает среднее значение
        /// </summary>
        /// <param name="Volume1"></param>
        /// <param name="Volume2"></param>
        /// <param name="Volume3"></param>
        /// <returns></returns>
        private decimal GetAverageFuelLevel(decimal Volume1, decimal Volume2, decimal Volume3)
        {
            // Example: 10, 11 and 12.5 sum to 33.5, a third of which is 11.1666…, rounded to
            // 11.167.
            return Math.Round((Volume1 + Volume2 + Volume3) / 3, 3);
        }

        /// <summary>
        /// Заполняет флаг точки внутри области заправки
        /// </summary>
        /// <param name="theResultList"></param>
        private void FillPointInFuelChargeAreaFlag(List<FuelLevelType> theResultList)
        {
            // A list of one point is left unflagged; the flag is only ever set, never cleared, so
            // a point flagged by an earlier pass stays true.
            if (theResultList.Count > 1)
            {
                var theProcessor = new CoordinateProcessor();
                PlainPoint thePlainPoint;
                foreach (var item in theResultList)
                {
                    // Containment is tested on the plane X/Y from the projection, not on raw
                    // longitude and latitude, and the first area that contains the point ends the
                    // search.
                    thePlainPoint = theProcessor.AngularToPlainGOST(new AngularPoint(item.Longitude, item.Latitude));
                    foreach (var aitem in FuelStationAreas)
                    {
                        if (aitem.Contains(new NavigatorPoint(thePlainPoint.X, thePlainPoint.Y)))
                        {
                            item.IsPointInFuelChargeArea = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Заполняет флаг точки стоянок
        /// </summary>
        /// <param name="theResultList"></param>
        private bool FillStopFlag(List<FuelLevelType> FuelHistory)
        {
            var Result = false;
            if (FuelHistory.Count > 1)
            {
                // First pass: each window runs from the first point of a run of consecutive
                // in-area points to the last one before the run breaks.
                var AreaPeriodList = new List<Tuple<DateTime, DateTime>>(); // пары дат, окружающие каждую стоянку 
                DateTime theBeginPeriod = DateTime.MinValue, theFinishPeriod = DateTime.MinValue;
                // заполняем интервалы времени, когда стояли там
                for (int iPointIndex = 0; iPointIndex < FuelHistory.Count; iPointIndex++)
                {
                    if (!FuelHistory[iPointIndex].IsPointInFuelChargeArea)
                    {
                        continue;
                    }

                    theBeginPeriod = FuelHistory[iPointIndex].TimeEvent;
                    while (FuelHistory[iPointIndex].IsPointInFuelChargeArea)
                    {
                        iPointIndex++;
                        if (iPointIndex > FuelHistory.Count - 1)
                        {
                            break;
                        }
                    }
                    // iPointIndex is past the run here, so the run's last point is at iPointIndex
                    // - 1; the outer loop's increment then skips the non-area point that ended it.
                    theFinishPeriod = FuelHistory[iPointIndex - 1].TimeEvent;

                    AreaPeriodList.Add(new Tuple<DateTime, DateTime>(theBeginPeriod, theFinishPeriod));
                }

                Debug.WriteLine("FuelHistory stop periods count = " + AreaPeriodList.Count());

                // укорачиваем интеравлы, используя флаг скорости
                foreach (var StopPeriod in AreaPeriodList)
                {
                    Debug.WriteLine("FuelHistory stop period from " + StopPeriod.Item1 + " to " + StopPeriod.Item2);
                    // Second pass narrows each window to the span from its first to its last slow
                    // point and flags every history point in that time span. Example: window
                    // 10:00–10:20 with slow points at 10:05 and 10:15 flags only 10:05 to 10:15.
                    var FuelHistoryStops = FuelHistory.Where(l => l.TimeEvent >= StopPeriod.Item1 && l.TimeEvent <= StopPeriod.Item2 && l.Speed <= MinimumSpeed).OrderBy(l => l.TimeEvent).ToList();

                    if (FuelHistoryStops.Count() > 0)
                    {
                        // The return value only tells whether at least one window contained a slow
                        // point.
                        Result = true;
                        foreach (var theHistoryItem in FuelHistory.Where(l => l.TimeEvent >= FuelHistoryStops[0].TimeEvent && l.TimeEvent <= FuelHistoryStops[FuelHistoryStops.Count() - 1].TimeEvent))
                        {
                            theHistoryItem.IsStopPointInFuelChargeArea = true;
                        }
                    }
                }

            }
            return Result;
        }

        /// <summary>
        /// Выполняет разбор истории уровня топлива на события - заправки и сливы
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <param name="SpeedLimit"></param>
        /// <returns></returns>
        public ScanFuelType GetFuelEvents(List<FuelLevelType> theFuelHistory, ScanFuel2MeaningParamSet Params, int SpeedLimit, int StopDuration)
        {
            // Points are flagged before the Count check, so the list must be non-null; the flags
            // are what GetEvents reads.
            FillPointInFuelChargeAreaFlag(theFuelHistory);
            Debug.WriteLine("FuelHistory PointInFuelChargeArea Count =  " + theFuelHistory.Where(f => f.IsPointInFuelChargeArea).Count());

            FillStopFlag(theFuelHistory);
            Debug.WriteLine("FuelHistory StopPoint Count =  " + theFuelHistory.Where(f => f.IsStopPointInFuelChargeArea).Count());

            ScanFuelType Result = null;
            Debug.WriteLine("FuelHistory theFuelHistory.Count =  " + theFuelHistory.Count());

            if (theFuelHistory != null && theFuelHistory.Count > 2)
            {
                try
                {
                    // A single aperture filters the history for every event type; GetEvents
                    // classifies, and the result is split by EventCode.
                    theFuelHistory = DoMediaFilter(theFuelHistory, Params.ApertureSize);

                    var theEventList = GetEvents(theFuelHistory, Params, new List<Tuple<DateTime, DateTime>>());

                    var theDischargeList = theEventList.Where(e => e.EventCode == "DISCHARGE").ToList();
                    var theFillList = theEventList.Where(e => e.EventCode == "FILL").ToList();

                    Result = new ScanFuelType();
                    // Begin and end volumes are averages of the first three and the last three
                    // filtered points.
                    Result.BeginVolume = GetAverageFuelLevel(theFuelHistory[0].Volume, theFuelHistory[1].Volume, theFuelHistory[2].Volume);
                    Result.EndVolume = GetAverageFuelLevel(theFuelHistory[theFuelHistory.Count - 3].Volume, theFuelHistory[theFuelHistory.Count - 2].Volume, theFuelHistory[theFuelHistory.Count - 1].Volume);
                    Result.FirstMeanTime = theFuelHistory[0].TimeEvent;
                    Result.LastMeanTime = theFuelHistory[theFuelHistory.Count - 1].TimeEvent;
                    Result.FillCount = theFillList.Count;
                    Result.DischargeCount = theDischargeList.Count;
                    Result.DischargeVolume = SumFactVolume(theDischargeList);
                    Result.FillVolume = SumFactVolume(theFillList);
                    Result.UseVolume = Result.BeginVolume + Result.FillVolume - Result.EndVolume;
                    Result.DischargeEvents = theDischargeList;
                    Result.FillEvents = theFillList;
                }
                catch (Exception exx)
                {
                    Debug.WriteLine("FuelHistory 111 " + exx.ToString());
                    throw;
                }
            }
            return Result;
        }
        /// <summary>
        /// Получает список событий - вторая версия
        /// </summary>
        /// <param name="FuelHistory"></param>
        /// <param name="Params"></param>
        /// <returns></returns>
        public List<ScanFuelItemType> GetEvents(List<FuelLevelType> FuelHistory, ScanFuel2MeaningParamSet Params, List<Tuple<DateTime, DateTime>> StopList)
        {
            var theResultList = new List<ScanFuelItemType>();
            if (FuelHistory != null && FuelHistory.Count > 2)
            {
                // Each run of stop-in-area points is judged end against start: the run's first
                // point against the first point after it, or the last point when the run reaches
                // the end. Example: 40 at the run start and 95 after it give a change of 55, a
                // FILL if FillMinVolume is 55 or less.
                for (int iPointIndex = 0; iPointIndex < FuelHistory.Count; iPointIndex++)
                {
                    if (!FuelHistory[iPointIndex].IsStopPointInFuelChargeArea)
                    {
                        continue;
                    }

                    FuelLevelType theFillLevelBegin = FuelHistory[iPointIndex];
                    while (FuelHistory[iPointIndex].IsStopPointInFuelChargeArea)
                    {
                        iPointIndex++;
                        if (iPointIndex > FuelHistory.Count - 1)
                        {
                            break;
                        }
                    }

                    FuelLevelType theFillLevelFinish = null;
                    if (iPointIndex > FuelHistory.Count - 1)
                    {
                        theFillLevelFinish = FuelHistory[FuelHistory.Count - 1];
                    }
                    else
                    {
                        theFillLevelFinish = FuelHistory[iPointIndex];
                    }

                    // Only rises count; a fall across the stop produces no item here.
                    if ((theFillLevelFinish.Volume - theFillLevelBegin.Volume) >= Params.FillMinVolume)
                    {
                        ScanFuelItemType theItem = new ScanFuelItemType();
                        theItem.BeginPoint = new EventPointType { Latitude = theFillLevelBegin.Latitude, Longitude = theFillLevelBegin.Longitude, PointGUID = theFillLevelBegin.PointGUID, TimeEvent = theFillLevelBegin.TimeEvent };
                        theItem.EndPoint = new EventPointType { Latitude = theFillLevelFinish.Latitude, Longitude = theFillLevelFinish.Longitude, PointGUID = theFillLevelFinish.PointGUID, TimeEvent = theFillLevelFinish.TimeEvent };
                        theItem.EventCode = "FILL";
                        theItem.EventDuration = (int)((theFillLevelFinish.TimeEvent - theFillLevelBegin.TimeEvent).TotalSeconds);
                        theItem.Level = new FactLevelType { Begin = theFillLevelBegin.Volume, Finish = theFillLevelFinish.Volume, Change = (theFillLevelFinish.Volume - theFillLevelBegin.Volume) };
                        theResultList.Add(theItem);
                    }
                }
            }
            return theResultList;
        }

        /// <summary>
        /// Пытаемся определить количество проделанного пути используя историю  уровня топлива
        /// </summary>
        /// <param name="listFuelLevels"></param>
        public void FillDistance(List<FuelLevelType> listFuelLevels, int MaxSpeed)
        {
            // Distance is cumulative from the first point, whose own Distance is kept as given;
            // GetMeans sets it to 0.
            if (listFuelLevels.Count > 1)
            {
                int i = 1;
                while (i <= listFuelLevels.Count - 1)
                {
                    // A pair with an incorrect position flag or any zero coordinate adds nothing:
                    // the point copies the previous Distance.
                    if (!listFuelLevels[i - 1].IsCorrect ||
                        !listFuelLevels[i].IsCorrect ||
                        listFuelLevels[i - 1].Longitude == 0 || listFuelLevels[i - 1].Latitude == 0 ||
                        listFuelLevels[i].Longitude == 0 || listFuelLevels[i].Latitude == 0)
                    {
                        listFuelLevels[i].Distance = listFuelLevels[i - 1].Distance;
                    }
                    else
                    {
                        // SegmentLength's result is multiplied by 1000 and speed is d/tm; a tm of
                        // zero or less leaves speed 0, so such pairs never trigger the scan ahead.
                        var d = (double)NavigatorUtilities.SegmentLength(listFuelLevels[i - 1].Longitude,
                        listFuelLevels[i - 1].Latitude, listFuelLevels[i].Longitude, listFuelLevels[i].Latitude) * 1000;
                        var tm = (listFuelLevels[i].TimeEvent - listFuelLevels[i - 1].TimeEvent).TotalSeconds;
                        var Speed = 0.0;
                        if (tm > 0)
                        {
                            Speed = d / tm;
                        }

                        // Threshold example: MaxSpeed 250 gives 250/3.6 ≈ 69.44; 1000 over 10 s
                        // gives 100, which exceeds it and starts the scan ahead.
                        if (Speed > MaxSpeed / 3.6)
                        {
                            // From point i on, each point is measured from point i-1; the first
                            // one under the threshold gets i-1's Distance plus that length, while
                            // every point passed over before it takes i-1's Distance and
                            // coordinates, changing the caller's items in place.
                            var j = i;
                            for (; j < listFuelLevels.Count; j++)
                            {
                                d = (double)NavigatorUtilities.SegmentLength(listFuelLevels[i - 1].Longitude,
                                    listFuelLevels[i - 1].Latitude, listFuelLevels[j].Longitude, listFuelLevels[j].Latitude) * 1000;
                                tm = (listFuelLevels[j].TimeEvent - listFuelLevels[i - 1].TimeEvent).TotalSeconds;
                                Speed = 0.0;
                                if (tm > 0)
                                {
                                    Speed = d / tm;
                                }

                                if (Speed <= MaxSpeed / 3.6)
                                {
                                    listFuelLevels[j].Distance = listFuelLevels[i - 1].Distance + d;
                                    // Setting i to j lets the i++ below continue with the point
                                    // after j; if no point qualifies, all remaining points have
                                    // been snapped and the loop simply moves on.
                                    i = j;
                                    break;
                                }
                                else
                                {
                                    listFuelLevels[j].Distance = listFuelLevels[i - 1].Distance;
                                    listFuelLevels[j].Latitude = listFuelLevels[i - 1].Latitude;
                                    listFuelLevels[j].Longitude = listFuelLevels[i - 1].Longitude;
                                }
                            }
                        }
                        else
                        {
                            listFuelLevels[i].Distance = listFuelLevels[i - 1].Distance + d;
                        }
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Определяем, действительно ли это стоянка
        /// </summary>
        /// <param name="theItem"></param>
        /// <param name="FuelHistory"></param>
        /// <returns></returns>
        private bool IsStop(ScanFuelItemType theItem, List<FuelLevelType> FuelHistory, int SpeedLimit)
        {
            var Result = true;

            // Event ends are matched by exact time to the first history point with that time; if
            // either end is not found the event counts as a stop.
            var theBeginPoint = FuelHistory.FirstOrDefault(f => f.TimeEvent == theItem.BeginPoint.TimeEvent);
            var theEndPoint = FuelHistory.FirstOrDefault(f => f.TimeEvent == theItem.EndPoint.TimeEvent);

            if (theBeginPoint != null && theEndPoint != null)
            {
                var iBeginPoint = FuelHistory.IndexOf(theBeginPoint);
                var iEndPoint = FuelHistory.IndexOf(theEndPoint);
                // The range holds end - begin + 1 points, one fewer when that would cover the
                // whole list; example: 10 points, begin 0, end 9 gives 9. An end before the begin
                // gives a negative count and GetRange throws.
                var Count = (((iEndPoint - iBeginPoint) + 1) < FuelHistory.Count) ? ((iEndPoint - iBeginPoint) + 1) : (iEndPoint - iBeginPoint);

                var theItems = FuelHistory.GetRange(iBeginPoint, Count);

                Debug.WriteLine("FuelHistory theItems.Count=" + theItems.Count);
                Debug.WriteLine("FuelHistory SpeedLimit=" + SpeedLimit);
                // Short ranges need few slow points: 0 or 1 point never passes; 2 to 4 need one
                // point at or under SpeedLimit, 5 need 2, 6 need 3, 7 need 4, 8 need 5; from 9
                // points the slow share must exceed 0.6, so 6 of 10 fails and 7 of 10 passes.
                switch (theItems.Count)
                {
                    case 0: Result = false; break;
                    case 1: Result = false; break;
                    case 2: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() == 0) { Result = false; }; break;
                    case 3: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() == 0) { Result = false; }; break;
                    case 4: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() == 0) { Result = false; }; break;
                    case 5: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() <= 1) { Result = false; }; break;
                    case 6: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() <= 2) { Result = false; }; break;
                    case 7: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() <= 3) { Result = false; }; break;
                    case 8: if (theItems.Where(p => p.Speed <= SpeedLimit).Count() <= 4) { Result = false; }; break;
                    default:
                        {
                            Debug.WriteLine("FuelHistory koef=" + ((double)theItems.Where(i => i.Speed <= SpeedLimit).Count() / (double)theItems.Count()));
                            if ((double)theItems.Where(i => i.Speed <= SpeedLimit).Count() / (double)theItems.Count() <= 0.6) { Result = false; }; break;
                        }
                }
            }

            return Result;
        }

        /// <summary>
        /// Среднее значение уровня топлива
        /// для одного датчика
        /// </summary>
        /// <param name="xQueryPeriod"></param>
        /// <param name="globedata"></param>
        /// <param name="universaldata"></param>
        /// <returns></returns>
        private List<FuelLevelType> MeanFuel(Int32 nSourceNumber, string PortCode_1, string PortCode_2, PeriodTime xQueryPeriod, GlobeDataContext globeDB, UniversalDataContext universalDB)
        {
            List<FuelLevelType> theResultList = new List<FuelLevelType>();
            // theDict maps each time to the item already in theResultList, so a port 2 reading at
            // a port 1 time adds its Volume into that item instead of adding a row; example: 40
            // and 35 at the same second give one point of 75.
            Dictionary<DateTime, FuelLevelType> theDict = new Dictionary<DateTime, FuelLevelType>();
            if (PortCode_1.Length > 0)
            {
                var theMeanList = MeanSimpleSensor(nSourceNumber, PortCode_1, xQueryPeriod.BeginPeriod, xQueryPeriod.EndPeriod, globeDB, universalDB);
                foreach (var item in theMeanList)
                {
                    theResultList.Add(item);
                    theDict[item.TimeEvent] = item;
                }
            }

            // Unmatched port 2 points are appended after all port 1 points, so the list is not in
            // time order until GetFuelHistory sorts it.
            if (PortCode_2.Length > 0)
            {
                var theMeanList = MeanSimpleSensor(nSourceNumber, PortCode_2, xQueryPeriod.BeginPeriod, xQueryPeriod.EndPeriod, globeDB, universalDB);
                foreach (var item in theMeanList)
                {
                    if (theDict.ContainsKey(item.TimeEvent))
                    {
                        theDict[item.TimeEvent].Volume = theDict[item.TimeEvent].Volume + item.Volume;
                    }
                    else
                    {
                        theResultList.Add(item);
                        theDict[item.TimeEvent] = item;
                    }
                }
            }
            theDict.Clear();
            return theResultList;
        }

        /// <summary>
        /// Среднее значение уровня топлива
        /// для одного датчика
        /// </summary>
        /// <param name="xQueryPeriod"></param>
        /// <param name="globedata"></param>
        /// <param name="universaldata"></param>
        /// <returns></returns>
        private List<FuelLevelType> MeanSimpleSensor(Int32 nSourceNumber, string PortCode, DateTime BeginPeriod, DateTime FinishPeriod, GlobeDataContext globeDB, UniversalDataContext universalDB)
        {
            var ElementID = globeDB.Car_GetElementIDBySourceNumber(nSourceNumber);
            // A source with no element ID yields an empty list, not an error.
            if (ElementID == null)
            {
                return new List<FuelLevelType>();
            }

            var theFunction = GetFunction(nSourceNumber, ElementID.Value, PortCode, globeDB);

            var theResultList = GetMeans(theFunction, nSourceNumber, PortCode, BeginPeriod, FinishPeriod, universalDB);
            return theResultList;
        }

        /// <summary>
        /// Получает функцию перевода значений литра в объем топлива
        /// </summary>
        /// <returns></returns>
        private FuelFunction GetFunction(Int32 nSourceNumber, int ElementID, string PortCode, GlobeDataContext globeDB)
        {
            FuelFunction Result = new FuelFunction();
            int FuncCounter = 0;
            // Only LLS1 and LLS2 load a digital table; any other code is treated as analog, and a
            // code outside the four A/INP cases then gets no readings in GetMeans.
            if (PortCode == "LLS1" || PortCode == "LLS2")
            {
                FuncCounter = 0;
                Result.IsDigital = true;
                // Points are ordered by Volume, so Prepare's IsDirect then tells whether the
                // sensor key rises or falls as fuel volume grows.
                var theSensorFuelLLSSet = globeDB.SensorFuelLLS
                    .Where(r => r.FuelSensor.FuelController.FuelController_SerialNumber == nSourceNumber)
                    .OrderBy(r => r.SensorFuelLLS_Fuel);

                    foreach (var xFunctionItem in theSensorFuelLLSSet)
                    {
                        FuncCounter++;
                        // OrderNo starts at 1 and follows the Volume order.
                        Result.theFunctionItems.Add(new FuelFunctionMeanType(FuncCounter, xFunctionItem));
                    }
            }
            else
            {
                FuncCounter = 0;
                Result.IsDigital = false;
                var theSensorFuelADUTSet = globeDB.SensorFuelADUTs
                    .Where(r => r.FuelSensor.FuelSensor_PortCode == PortCode &&
                    r.FuelSensor.FuelSensor_SerialNumber == nSourceNumber.ToString())
                    .OrderBy(r => r.SensorFuelADUT_Fuel);

                    foreach (var xFunctionItem in theSensorFuelADUTSet)
                    {
                        FuncCounter++;
                        Result.theFunctionItems.Add(new FuelFunctionMeanType(FuncCounter, xFunctionItem));
                    }

                    // Only the first matching sensor row sets IsStabilized; with no matching row
                    // it keeps the constructor's true.
                    var theFuelSensorSet = from s in globeDB.FuelSensors
                                           where s.FuelSensor_PortCode == PortCode &&
                                           s.FuelSensor_SerialNumber == nSourceNumber.ToString()
                                           select s;
                    foreach (var xSensorItem in theFuelSensorSet)
                    {
                        if (xSensorItem.FuelSensorType.FuelSensorType_Code == "FUELSENSORTYPE.STABILIZED")
                        {
                            Result.IsStabilized = true;
                        }
                        else
                        {
                            Result.IsStabilized = false;
                        }

                        break;
                    }
            }

            // Prepare runs last, once points and flags are set, to compute IsDirect and build the
            // segments every lookup relies on.
            Result.Prepare();
            return Result;
        }

        /// <summary>
        /// Получение средних значений уровня топлива
        /// </summary>
        /// <param name="xFunction"></param>
        /// <param name="nSourceNumber"></param>
        /// <param name="PortCode"></param>
        /// <param name="BeginPeriod"></param>
        /// <param name="FinishPeriod"></param>
        /// <param name="universalDB"></param>
        /// <returns></returns>
        private List<FuelLevelType> GetMeans(FuelFunction xFunction, Int32 nSourceNumber, string PortCode,
            DateTime BeginPeriod, DateTime FinishPeriod, UniversalDataContext universalDB)
        {
            decimal thePower = 0;
            decimal PrevPower = 0;
            var theMeanDict = new Dictionary<DateTime, FuelLevelType>();

            // SourceID stays 0 when no source has this serial number, and the queries below then
            // filter by 0.
            var SourceID = 0;
            var item = universalDB.Sources.FirstOrDefault(s => s.Source_SerialNumber == nSourceNumber);
            if (item != null)
            {
                SourceID = item.Source_ID;
            }

            switch (PortCode)
            {
                // Each case reads one view and one column: LLS1 and LLS2 the KDUT history, A/INP1
                // to A/INP4 the ADUT history's DAC1 to DAC4.
                case "LLS1":
                    {
                        var theMeanSet = universalDB.ViewKDUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.KDutMeasure_DateTime >= BeginPeriod &&
                            r.KDutMeasure_DateTime <= FinishPeriod)
                            .OrderBy(r => r.KDutMeasure_DateTime);

                        foreach (var sitem in theMeanSet)
                        {
                            var Mean = xFunction.CalcDigitalVolume(
                                sitem.KDutMeasure_DateTime,
                                sitem.KDutMeasure_LLS1);
                            Mean.PowerLevel = 0;
                            Mean.Distance = 0;
                            // Only the first reading for a timestamp is kept; later rows with the
                            // same time are ignored.
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                        }
                    }
                    break;
                case "LLS2":
                    {
                        var theMeanSet = universalDB.ViewKDUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.KDutMeasure_DateTime >= BeginPeriod &&
                            r.KDutMeasure_DateTime <= FinishPeriod)
                            .OrderBy(r => r.KDutMeasure_DateTime);

                        foreach (var sitem in theMeanSet)
                        {
                            var Mean = xFunction.CalcDigitalVolume(
                                sitem.KDutMeasure_DateTime,
                                sitem.KDutMeasure_LLS2);
                            Mean.PowerLevel = 0;
                            Mean.Distance = 0;
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                        }

                    }
                    break;
                case "A/INP1":
                    {
                        var theMeanSet = universalDB.ViewADUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.BaseMeasure_EventTime >= BeginPeriod &&
                            r.BaseMeasure_EventTime <= FinishPeriod)
                            .OrderBy(r => r.BaseMeasure_EventTime);

                        foreach (var sitem in theMeanSet)
                        {
                            // The supply count is scaled by the same divisor as the signal; a
                            // result above 300 is replaced by the previous accepted value, and a
                            // bad first value becomes 0.
                            thePower = Decimal.Divide(new decimal(sitem.BaseMeasure_DACPower),
                                32.6531m);

                            thePower = thePower <= 300 ? thePower : PrevPower;

                            var Mean = xFunction.CalcAnalogVolume(
                                sitem,
                                sitem.BaseMeasure_DAC1);
                            // This PowerLevel is only stored on the point; the volume lookup in
                            // CalcAnalogVolume works from the row's raw DAC supply count.
                            Mean.PowerLevel = thePower;
                            Mean.Distance = 0;
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                            PrevPower = thePower;

                        }
                    }
                    break;
                case "A/INP2":
                    {
                        var theMeanSet = universalDB.ViewADUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.BaseMeasure_EventTime >= BeginPeriod &&
                            r.BaseMeasure_EventTime <= FinishPeriod)
                            .OrderBy(r => r.BaseMeasure_EventTime);

                        foreach (var sitem in theMeanSet)
                        {
                            thePower = Decimal.Divide(new decimal(sitem.BaseMeasure_DACPower),
                                32.6531m);

                            thePower = thePower <= 300 ? thePower : PrevPower;

                            var Mean = xFunction.CalcAnalogVolume(
                                sitem,
                                sitem.BaseMeasure_DAC2);
                            Mean.PowerLevel = thePower;
                            Mean.Distance = 0;
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                            PrevPower = thePower;

                        }
                    }
                    break;
                case "A/INP3":
                    {
                        var theMeanSet = universalDB.ViewADUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.BaseMeasure_EventTime >= BeginPeriod &&
                            r.BaseMeasure_EventTime <= FinishPeriod)
                            .OrderBy(r => r.BaseMeasure_EventTime);

                        foreach (var sitem in theMeanSet)
                        {
                            thePower = Decimal.Divide(new decimal(sitem.BaseMeasure_DACPower),
                                32.6531m);

                            thePower = thePower <= 300 ? thePower : PrevPower;

                            var Mean = xFunction.CalcAnalogVolume(
                                sitem,
                                sitem.BaseMeasure_DAC3);
                            Mean.PowerLevel = thePower;
                            Mean.Distance = 0;
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                            PrevPower = thePower;

                        }

                    }
                    break;
                case "A/INP4":
                    {
                        var theMeanSet = universalDB.ViewADUTFuelHistories
                            .Where(r => r.Source_ID == SourceID &&
                            r.BaseMeasure_EventTime >= BeginPeriod &&
                            r.BaseMeasure_EventTime <= FinishPeriod)
                            .OrderBy(r => r.BaseMeasure_EventTime);

                        foreach (var sitem in theMeanSet)
                        {
                            thePower = Decimal.Divide(new decimal(sitem.BaseMeasure_DACPower),
                                32.6531m);

                            thePower = thePower <= 300 ? thePower : PrevPower;

                            var Mean = xFunction.CalcAnalogVolume(
                                sitem,
                                sitem.BaseMeasure_DAC4);
                            Mean.PowerLevel = thePower;
                            Mean.Distance = 0;
                            if (!theMeanDict.ContainsKey(Mean.TimeEvent))
                            {
                                theMeanDict.Add(Mean.TimeEvent, Mean);
                            }
                            PrevPower = thePower;

                        }
                    }
                    break;
            }

            // Analog readings already took their position from their own row; only digital
            // readings need the separate position query.
            if (PortCode == "LLS1" || PortCode == "LLS2")
            {
                // The position records are loaded once into memory in time order, so each
                // reading's search below runs over that list.
                var theBaseMeasureSet = universalDB.Positions
                            .Where(p => p.Source.Source_SerialNumber == nSourceNumber &&
                            p.Position_DateTime >= BeginPeriod && p.Position_DateTime <= FinishPeriod)
                            .OrderBy(p => p.Position_DateTime).ToList();

                foreach (var theMean in theMeanDict.Values)
                {
                    // A digital reading takes the position of the last fix at or before its own
                    // time, so a fix sent in the same snapshot counts; a reading with no such fix in
                    // the period keeps its default coordinates, speed and correctness flag.
                    var address = theBaseMeasureSet.LastOrDefault(p => p.Position_DateTime <= theMean.TimeEvent);
                    if (address != null)
                    {
                        theMean.Latitude = address.Position_Latitude;
                        theMean.Longitude = address.Position_Longitude;
                        // A fix counts as correct only when bits 0 and 1 of the GPS status are set and
                        // bit 7 is clear: status 3 or 7 passes, 131 or 2 does not.
                        theMean.IsCorrect = ((address.Position_GPSStatus & 0x83) == 3);
                        theMean.Speed = address.Position_Speed;
                    }
                }
            }

            // Dictionary values come back in no defined order; GetFuelHistory sorts them by time.
            var theResultList = theMeanDict.Values.ToList();

            return theResultList;
        }

        /// <summary>
        /// Получает объем заправки/слива
        /// </summary>
        /// <param name="theList"></param>
        /// <returns></returns>
        private decimal SumFactVolume(List<ScanFuelItemType> theList)
        {
            // Sums signed changes; an empty list gives 0, and since discharge changes are negative
            // their sum is too.
            decimal Result = 0;

            foreach (var item in theList)
            {
                Result = Result + item.Level.Change;
            }

            return Result;
        }

        /// <summary>
        /// Получение трендов уровня топлива между точками записей уровня топлива
        /// </summary>
        /// <param name="theSourceList"></param>
        /// <param name="theResultList"></param>
        private List<FuelLevelStateType> SetLevelState(List<FuelLevelType> theSourceList, decimal CoefPrec)
        {
            List<FuelLevelStateType> theResultList = new List<FuelLevelStateType>();
            if (theSourceList.Count < 2)
            {
                return theResultList;
            }

            // Entry k pairs point k+1 with the state of the change from point k, so the result has
            // Count - 1 entries; example with CoefPrec 2: volumes 50, 53, 53 give states 2 then 1.
            for (int i = 1; i < theSourceList.Count; i++)
            {
                theResultList.Add(new FuelLevelStateType { FuelLevel = theSourceList[i], State = GetStateCode(theSourceList[i - 1], theSourceList[i], CoefPrec) });
            }
            return theResultList;
        }

        /// <summary>
        /// получает события заправок и сливов
        /// </summary>
        /// <param name="theHipotesa"></param>
        /// <param name="FuelStateHistory"></param>
        private void DoAnalize(FuelHipotesa0 theHipotesa, List<FuelLevelStateType> FuelStateHistory)
        {
            // Same run detection as DoDischargeAnalize, but rising runs are kept too. Example with
            // CoefPrec 2 and volumes 60, 60, 65, 72, 72: states 1, 2, 2, 1; the run at indexes 1
            // and 2 begins at 60 and ends at 72, a FILL with Change 12.
            if (FuelStateHistory.Count < 2) return;

            for (int i = 1; i < FuelStateHistory.Count; i++)
            {
                var CurrCode = FuelStateHistory[i].State;
                if (CurrCode == 1) // стабильный уровень топлива, попускаем
                {
                    continue;
                }

                // достаем всех позиции с одинаковым кодом события

                FuelLevelStateType TimeEventBegin = FuelStateHistory[i - 1];
                FuelLevelStateType TimeEventFinish = FuelStateHistory[i];

                // The run ends at the first different state or at the list end; the i-- below
                // makes the outer i++ land on that different state, so it can start the next run.
                while (FuelStateHistory[i].State == CurrCode)
                {
                    TimeEventFinish = FuelStateHistory[i];
                    i++;
                    if (i > FuelStateHistory.Count - 1)
                    {
                        i = FuelStateHistory.Count;
                        break;
                    }
                }
                i--;

                ScanFuelItemType theItem = new ScanFuelItemType();
                theItem.BeginPoint = new EventPointType();
                theItem.BeginPoint.PointGUID = TimeEventBegin.FuelLevel.PointGUID;
                theItem.BeginPoint.TimeEvent = TimeEventBegin.FuelLevel.TimeEvent;
                theItem.BeginPoint.Longitude = TimeEventBegin.FuelLevel.Longitude;
                theItem.BeginPoint.Latitude = TimeEventBegin.FuelLevel.Latitude;

                theItem.EndPoint = new EventPointType();
                theItem.EndPoint.PointGUID = TimeEventFinish.FuelLevel.PointGUID;
                theItem.EndPoint.TimeEvent = TimeEventFinish.FuelLevel.TimeEvent;
                theItem.EndPoint.Longitude = TimeEventFinish.FuelLevel.Longitude;
                theItem.EndPoint.Latitude = TimeEventFinish.FuelLevel.Latitude;

                theItem.EventCode = "FILL";
                theItem.EventDuration = Convert.ToInt32(TimeEventFinish.FuelLevel.TimeEvent.Subtract(TimeEventBegin.FuelLevel.TimeEvent).TotalSeconds);
                theItem.Level = new FactLevelType();
                theItem.Level.Begin = Math.Round(TimeEventBegin.FuelLevel.Volume, 3);
                theItem.Level.Finish = Math.Round(TimeEventFinish.FuelLevel.Volume, 3);
                theItem.Level.Change = Math.Round(TimeEventFinish.FuelLevel.Volume - TimeEventBegin.FuelLevel.Volume, 3);

                if (TimeEventFinish.State == 0)
                {
                    theItem.EventCode = "DISCHARGE";
                    theHipotesa.theDischarge.Add(theItem);
                }

                if (TimeEventFinish.State == 2)
                {
                    theItem.EventCode = "FILL";
                    theHipotesa.theFills.Add(theItem);
                }
            }
        }

        /// <summary>
        /// Получение кода состояния уровня топлива
        /// </summary>
        /// <param name="xPrev"></param>
        /// <param name="xCurr"></param>
        /// <param name="CoefPrec"></param>
        /// <returns></returns>
        private int GetStateCode(FuelLevelType xPrev, FuelLevelType xCurr, decimal CoefPrec)
        {
            var code = 1;
            // Example with CoefPrec 2: 50 to 53 gives 2, 50 to 47 gives 0, and 50 to 52 gives 1,
            // because a change equal to CoefPrec still counts as stable.
            if (Math.Abs(xCurr.Volume - xPrev.Volume) > CoefPrec)
            {
                if (xCurr.Volume > xPrev.Volume)
                {
                    code = 2;
                }
                else
                {
                    code = 0;
                }
            }
            return code;
        }
    }
}
