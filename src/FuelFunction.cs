/*
 * Converts raw fuel-sensor readings into fuel volumes using a per-port calibration table. The
 * loader fills theFunctionItems and sets IsDigital and IsStabilized. Prepare then sets IsCorrect,
 * IsPoint and IsDirect, and attaches to each point a segment object reaching its right-hand
 * neighbour. The public Calc methods build one FuelLevelType per reading and choose the lookup by
 * sensor kind. Digital readings are compared with MeanValue; analog readings are scaled and
 * compared with PowerOutput, optionally rescaled by measured supply voltage. FuelMeaningParamSet
 * and FuelEventParamSet only store settings for the event analysis.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// Holds one sensor port's calibration points and the flags that steer every lookup; the
    /// constructor's defaults stay in force until the loader or Prepare changes them.
    /// </summary>
    class FuelFunction
    {
        //--------------------------------------------------
        //  Характеристики функции
        //--------------------------------------------------
        public bool IsDigital;
        /// <summary>
        /// True when the key of the first point is smaller than that of the last; Prepare sets it,
        /// and each lookup branches on it to pick the search direction and which end clamps.
        /// </summary>
        public bool IsDirect;
        /// <summary>
        /// Prepare sets this false for an empty table and true otherwise; the Calc methods do not
        /// read it, and the IsCorrect they set on results comes from GPS status instead.
        /// </summary>
        public bool IsCorrect;
        /// <summary>
        /// Set by Prepare when there is exactly one point; lookups do not read it, and
        /// __CalcDigital handles the one-point case by counting items.
        /// </summary>
        public bool IsPoint;

        /// <summary>
        /// Points in the order the loader adds them; lookups assume keys move one way from first to
        /// last, and after Prepare each point's xRelation spans to the next point.
        /// </summary>
        public List<FuelFunctionMeanType> theFunctionItems;

        /// <summary>
        /// Only read on the analog path: true picks the one-argument analog lookup, false the one
        /// that also rescales by the measured supply count.
        /// </summary>
        public bool IsStabilized;

        //--------------------------------------------------
        public FuelFunction()
        {
            IsDigital = true;
            IsDirect = true;
            IsCorrect = true;
            IsPoint = false;
            theFunctionItems = new List<FuelFunctionMeanType>();
            IsStabilized = true;
        }

        //--------------------------------------------------
        //  Подготовка обработки
        //--------------------------------------------------
        public void Prepare()
        {
            // Если вообще не заданы параметры функции - контроль недоступен
            int intIndexMax = theFunctionItems.Count - 1;
            // An empty table returns before IsPoint or IsDirect are touched and before any segment
            // is built.
            if (intIndexMax < 0)
            {
                IsCorrect = false;
                return;
            }

            // Параметры функции корректны
            IsCorrect = true;

            // Если заданный параметр один - функция считается вырожденной в точку
            if (intIndexMax == 0)
            {
                // With one point no segment is built and IsDirect keeps whatever value it had.
                IsPoint = true;
                return;
            }

            // Разрешаем точку неопределенности однозначно
            //  если значения у двух точек равны - берем последнюю пару
            IsPoint = false;

            // Despite the names these hold the first and the last key, not the smallest and
            // largest; only their order matters, for IsDirect below.
            decimal decValueMin;
            decimal decValueMax;
            if (IsDigital)
            {
                // Цифровые датчики
                //
                decValueMin = theFunctionItems[0].MeanValue;
                decValueMax = theFunctionItems[intIndexMax].MeanValue;

                // A segment is attached to point i-1 only when its key differs from point i; for
                // an equal pair xRelation is not reassigned, and the lookups then return point
                // i-1's Volume instead of evaluating a segment.
                for (int i = 1; i <= intIndexMax; i++)
                {
                    if (theFunctionItems[i - 1].MeanValue != theFunctionItems[i].MeanValue)
                    {
                        theFunctionItems[i - 1].xRelation = new LineRelation(
                            theFunctionItems[i - 1].MeanValue, theFunctionItems[i - 1].Volume,
                            theFunctionItems[i].MeanValue, theFunctionItems[i].Volume);
                    }
                }
            }
            else
            {
                // Аналоговые датчики
                //
                decValueMin = theFunctionItems[0].PowerOutput;
                decValueMax = theFunctionItems[intIndexMax].PowerOutput;

                for (int i = 1; i <= intIndexMax; i++)
                {
                    // Analog segments are built from the two point objects themselves, with the
                    // same equal-key rule applied to PowerOutput.
                    if (theFunctionItems[i - 1].PowerOutput != theFunctionItems[i].PowerOutput)
                    {
                        theFunctionItems[i - 1].xRelation = new LineRelation(
                            theFunctionItems[i - 1], theFunctionItems[i]);
                    }
                }
            }

            // Example: first key 120 and last 4000 give IsDirect true; first 3.9 and last 0.4 give
            // false; equal first and last keys also give false.
            if (decValueMin < decValueMax)
            {
                IsDirect = true;
            }
            else
            {
                IsDirect = false;
            }
        }

        //--------------------------------------------------
        //  Вычисление объема топлива
        //--------------------------------------------------
        public FuelLevelType CalcVolume(Fuel_SelectHistoryResult xRow)
        {
            // Each call returns a new object; PointGUID is left empty and Distance and PowerLevel
            // are left for the caller to set.
            FuelLevelType xResult = new FuelLevelType();
            xResult.PointGUID = string.Empty;
            xResult.TimeEvent = xRow.EventTime;
            xResult.Latitude = xRow.Position_Latitude;
            xResult.Longitude = xRow.Position_Longitude;
            // The cast truncates toward zero: a row Speed of 10 gives 18.53 and is stored as 18.
            xResult.Speed = (int)(xRow.Speed * 1.853M);
            // Only the masked bits count: the two lowest must be set and bit 7 clear, so status 11
            // passes (11 & 0x83 is 3) while 130 fails (0x82).
            xResult.IsCorrect = ((xRow.Position_GPSStatus & 0x83) == 3);
            // The path is chosen by the function's own flag, not by the row, and the same
            // MeanValue column feeds both the digital and the analog lookup.
            if (IsDigital)
            {
                xResult.Volume = this.__CalcDigital(xRow.MeanValue);
            }
            else
            {
                if (IsStabilized)
                {
                    xResult.Volume = this.__CalcAnalog(xRow.MeanValue);
                }
                else
                {
                    // Unstabilized analog sensors also pass the row's PowerLevel so each
                    // calibration point can rescale the reading by its own supply level.
                    xResult.Volume = this.__CalcAnalog(xRow.MeanValue, xRow.PowerLevel);
                }
            }
            return xResult;
        }

        //--------------------------------------------------
        private decimal __CalcAnalog(int intMeanValue)
        {
            // The raw count is divided by 32.6531 before any comparison with PowerOutput; for
            // example 3265 becomes about 99.99.
            decimal decPower1 = Decimal.Divide(intMeanValue, 32.6531M);
            decimal xResult = 0M;

            int intCountMax = theFunctionItems.Count - 1;

            // Tables with fewer than two points return 0 here, unlike __CalcDigital, which returns
            // the single point's Volume.
            if (intCountMax > 0)
            {
                if (IsDirect)
                {
                    // Direct table: a value at or above the last PowerOutput yields the last
                    // Volume; any lower value, including one below the first point, goes through
                    // the segment search.
                    if (Decimal.Compare(decPower1, theFunctionItems[intCountMax].PowerOutput) < 0)
                    {
                        // The search stops at the first point whose PowerOutput exceeds the value
                        // and evaluates the segment of the point before it; an exact match records
                        // that point's Volume but does not stop, so a later segment can overwrite
                        // it. Example: outputs 0.5, 2, 4 with value 3 stop at i=2 and evaluate
                        // point 1's segment at 3.
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decPowerI = theFunctionItems[i].PowerOutput;
                            if (Decimal.Compare(decPower1, decPowerI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decPower1, decPowerI) < 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decPower1);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        xResult = theFunctionItems[intCountMax].Volume;
                    }
                }
                else
                {
                    // Inverse table: the mirror of the direct branch; a value at or below the last
                    // PowerOutput yields the last Volume, and the search stops at the first point
                    // whose output is below the value.
                    if (Decimal.Compare(decPower1, theFunctionItems[intCountMax].PowerOutput) > 0)
                    {
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decPowerI = theFunctionItems[i].PowerOutput;
                            if (Decimal.Compare(decPower1, decPowerI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decPower1, decPowerI) > 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decPower1);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        xResult = theFunctionItems[intCountMax].Volume;
                    }
                }
            }

            // Any negative result is clamped to 0, so the method never returns a negative volume.
            return xResult > 0M ? xResult : 0M;
        }

        //--------------------------------------------------
        private decimal __CalcAnalog(int intMeanValue, int intPowerLevel)
        {
            // Signal and measured supply are scaled by the same divisor, so their ratio is
            // unchanged by it.
            decimal decPower1 = Decimal.Divide(intMeanValue, 32.6531M);
            decimal decPower2 = Decimal.Divide(intPowerLevel, 32.6531M);
            decimal decCoef;
            decimal xResult = 0M;

            int intCountMax = theFunctionItems.Count - 1;

            if (intCountMax > 0)
            {
                if (IsDirect)
                {
                    // decCoef is the point's recorded PowerLevel divided by the measured supply,
                    // and the scaled reading is compared with PowerOutput. Example: PowerLevel 12,
                    // measured supply 6 and value 1.5 give 3.0; if either supply is 0 the factor
                    // stays 1.
                    decCoef = 1M;
                    if (decPower2 > 0M && theFunctionItems[intCountMax].PowerLevel > 0M)
                        decCoef = theFunctionItems[intCountMax].PowerLevel / decPower2;
                    if (Decimal.Compare(decPower1 * decCoef, theFunctionItems[intCountMax].PowerOutput) < 0)
                    {
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decPowerI = theFunctionItems[i].PowerOutput;
                            // The factor is recomputed for every point from that point's own
                            // PowerLevel, so one reading can be scaled differently against
                            // different points; the segment of point i-1 is evaluated at the
                            // reading scaled for point i.
                            decCoef = 1M;
                            if (decPower2 > 0M && theFunctionItems[i].PowerLevel > 0M)
                                decCoef = theFunctionItems[i].PowerLevel / decPower2;
                            if (Decimal.Compare(decPower1 * decCoef, decPowerI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decPower1 * decCoef, decPowerI) < 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decPower1 * decCoef);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        xResult = theFunctionItems[intCountMax].Volume;
                    }
                }
                else
                {
                    // Inverse table with the same per-point scaling; comparisons are flipped, and
                    // a scaled value at or below the last output yields the last Volume.
                    decCoef = 1M;
                    if (decPower2 > 0M && theFunctionItems[intCountMax].PowerLevel > 0M)
                        decCoef = theFunctionItems[intCountMax].PowerLevel / decPower2;
                    if (Decimal.Compare(decPower1 * decCoef, theFunctionItems[intCountMax].PowerOutput) > 0)
                    {
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decPowerI = theFunctionItems[i].PowerOutput;
                            decCoef = 1M;
                            if (decPower2 > 0M && theFunctionItems[i].PowerLevel > 0M)
                                decCoef = theFunctionItems[i].PowerLevel / decPower2;
                            if (Decimal.Compare(decPower1 * decCoef, decPowerI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decPower1 * decCoef, decPowerI) > 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decPower1 * decCoef);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        xResult = theFunctionItems[intCountMax].Volume;
                    }
                }
            }

            return xResult > 0M ? xResult : 0M;
        }

        //--------------------------------------------------
        private decimal __CalcDigital(int intMeanValue)
        {
            // Empty table gives 0; a single point gives its Volume for any reading, without
            // consulting IsDirect.
            if (theFunctionItems.Count < 1)
                return 0M;

            if (theFunctionItems.Count == 1)
                return theFunctionItems[0].Volume;

            decimal decMeanValue = new decimal(intMeanValue);
            decimal xResult = 0M;

            int intCountMax = theFunctionItems.Count - 1;

            decimal decVal1 = theFunctionItems[0].MeanValue;
            decimal decVal2 = theFunctionItems[intCountMax].MeanValue;

            if (IsDirect)
            {
                // Direct table: readings at or below the first key clamp to the first Volume and
                // at or above the last key to the last Volume; only values strictly between are
                // searched. Example: keys 100, 200, 300 with volumes 0, 50, 100 map 80 to 0, 350
                // to 100, and 150 to point 0's segment evaluated at 150.
                if (Decimal.Compare(decMeanValue, decVal1) <= 0)
                {
                    xResult = theFunctionItems[0].Volume;
                }
                else
                {
                    if (Decimal.Compare(decVal2, decMeanValue) <= 0)
                    {
                        xResult = theFunctionItems[intCountMax].Volume;
                    }
                    else
                    {
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decValueI = theFunctionItems[i].MeanValue;
                            // An exact key match stores that point's Volume but the loop
                            // continues, so the next point with a larger key then evaluates the
                            // segment that starts at the matched point.
                            if (Decimal.Compare(decMeanValue, decValueI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decMeanValue, decValueI) < 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decMeanValue);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Inverse table: readings at or below the last key give the last Volume, at or
                // above the first key the first Volume; between them the search stops at the first
                // point whose key is below the reading.
                if (Decimal.Compare(decMeanValue, decVal2) <= 0)
                {
                    xResult = theFunctionItems[intCountMax].Volume;
                }
                else
                {
                    if (Decimal.Compare(decVal1, decMeanValue) <= 0)
                    {
                        xResult = theFunctionItems[0].Volume;
                    }
                    else
                    {
                        for (int i = 1; i <= intCountMax; i++)
                        {
                            decimal decValueI = theFunctionItems[i].MeanValue;
                            if (Decimal.Compare(decMeanValue, decValueI) == 0)
                            {
                                xResult = theFunctionItems[i].Volume;
                            }
                            else
                            {
                                if (Decimal.Compare(decMeanValue, decValueI) > 0)
                                {
                                    if (theFunctionItems[i - 1].xRelation != null)
                                        xResult = theFunctionItems[i - 1].xRelation.GetY(decMeanValue);
                                    else
                                        xResult = theFunctionItems[i - 1].Volume;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return xResult > 0M ? xResult : 0M;
        }

        //--------------------------------------------------
        public FuelLevelType CalcAnalogVolume(ViewADUTFuelHistory xRow, int MeanValue)
        {
            // Same result shape as CalcVolume but for an analog history row; the signal value is
            // passed separately so one row can serve whichever DAC channel the port uses.
            FuelLevelType xResult = new FuelLevelType();
            xResult.PointGUID = string.Empty;
            // Reading .Value on the nullable event time throws InvalidOperationException when the
            // row carries no time.
            xResult.TimeEvent = xRow.BaseMeasure_EventTime.Value;
            xResult.Latitude = xRow.Position_Latitude;
            xResult.Longitude = xRow.Position_Longitude;
            xResult.Speed = (int)(xRow.Position_Speed * 1.853M);
            xResult.IsCorrect = ((xRow.Position_GPSStatus & 0x83) == 3);
            if(IsStabilized)
            {
                xResult.Volume = this.__CalcAnalog(MeanValue);
            }
            else
            {
                // The unstabilized path rescales by the row's DAC supply count, not by any stored
                // PowerLevel.
                xResult.Volume = this.__CalcAnalog(MeanValue, xRow.BaseMeasure_DACPower);
            }
            return xResult;
        }

        //--------------------------------------------------
        public FuelLevelType CalcDigitalVolume(DateTime EventTime, int MeanValue)
        {
            // Digital readings carry no position here: coordinates and speed are zero and
            // IsCorrect is not set; GetMeans fills these from position records afterwards.
            FuelLevelType xResult = new FuelLevelType();
            xResult.PointGUID = string.Empty;
            xResult.TimeEvent = EventTime;
            xResult.Latitude = 0;
            xResult.Longitude = 0;
            xResult.Speed = 0;
            xResult.Volume = this.__CalcDigital(MeanValue);
            return xResult;
        }
    }

    //======================================================

    class FuelFunctionMeanType
    {
        //--------------------------------------------------
        //  Свойства элемента
        //--------------------------------------------------
        public int OrderNo;
        public bool IsDigital;                  // Тип датчика

        public decimal Volume;                  // Объем (Цифровой и аналоговый)
        public decimal PowerInput;              // Входное напряжение (Аналоговый)
        public decimal PowerOutput;             // Выходное напряжение (Аналоговый)
        public decimal PowerLevel;              // Напряжение питания (Аналоговый)
        public decimal MeanValue;               // Среднее значение (Цифровой)
        /// <summary>
        /// Segment from this point to the next, set by FuelFunction.Prepare; it stays null for the
        /// last point and for pairs with equal keys, where lookups return this point's Volume.
        /// </summary>
        public LineRelation xRelation;

        //--------------------------------------------------
        public FuelFunctionMeanType()
        {
            OrderNo = 0;
            IsDigital = true;                   // Тип датчика

            Volume = 0M;                        // Объем (Цифровой)
            PowerInput = 0M;                    // Входное напряжение (Аналоговый)
            PowerOutput = 0M;                   // Выходное напряжение (Аналоговый)
            PowerLevel = 0M;                    // Напряжение питания (Аналоговый)
            MeanValue = 0M;                     // Среднее значение (Цифровой)
        }

        //--------------------------------------------------
        public FuelFunctionMeanType(int ordno, SensorFuelLLS xRow)
        {
            // OrderNo is the 1-based position the loader assigns while walking the calibration
            // rows.
            OrderNo = ordno;
            IsDigital = true;                   // Тип датчика

            Volume = xRow.SensorFuelLLS_Fuel;   // Объем (Цифровой)
            PowerInput = 0M;                    // Входное напряжение (Аналоговый)
            PowerOutput = 0M;                   // Выходное напряжение (Аналоговый)
            PowerLevel = 0M;                    // Напряжение питания (Аналоговый)
            MeanValue = xRow.SensorFuelLLS_Value; // Среднее значение (Цифровой)
        }

        //--------------------------------------------------
        public FuelFunctionMeanType(int ordno, SensorFuelADUT xRow)
        {
            OrderNo = ordno;
            IsDigital = false;                  // Тип датчика

            Volume = xRow.SensorFuelADUT_Fuel;  // Объем (Аналоговый)
            PowerInput = xRow.SensorFuelADUT_Input; // Входное напряжение (Аналоговый)
            PowerOutput = xRow.SensorFuelADUT_Output; // Выходное напряжение (Аналоговый)
            PowerLevel = xRow.SensorFuelADUT_Power;   // Напряжение питания (Аналоговый)
            MeanValue = 0M;                     // Среднее значение (Цифровой)
        }

        //--------------------------------------------------
        public FuelFunctionMeanType(FuelFunctionMeanType xOriginal)
        {
            // Every value field is copied but xRelation is not, so the copy has no segment until
            // Prepare runs on the list that holds it.
            OrderNo = xOriginal.OrderNo;
            IsDigital = xOriginal.IsDigital;    // Тип датчика

            Volume = xOriginal.Volume;          // Объем (Цифровой и аналоговый)
            PowerInput = xOriginal.PowerInput;  // Входное напряжение (Аналоговый)
            PowerOutput = xOriginal.PowerOutput; // Выходное напряжение (Аналоговый)
            PowerLevel = xOriginal.PowerLevel;  // Напряжение питания (Аналоговый)
            MeanValue = xOriginal.MeanValue;    // Среднее значение (Цифровой)
        }
    }
    //======================================================

    //======================================================
    public class FuelMeaningParamSet
    {
        //--------------------------------------------------
        FuelEventParamSet _FillParams;

        /// <summary>
        /// The whole set is handed to the event analyser; FuelHistory itself reads only CoefPrec
        /// from it.
        /// </summary>
        public FuelEventParamSet FillParams
        {
            get { return _FillParams; }
            set { _FillParams = value; }
        }

        //--------------------------------------------------
        FuelEventParamSet _DischargeParams;

        public FuelEventParamSet DischargeParams
        {
            get { return _DischargeParams; }
            set { _DischargeParams = value; }
        }

        //--------------------------------------------------
        decimal _CoefPrec;

        /// <summary>
        /// Threshold used by SetLevelState through GetStateCode: neighbouring volumes that differ
        /// by no more than this count as a stable level.
        /// </summary>
        public decimal CoefPrec
        {
            get { return _CoefPrec; }
            set { _CoefPrec = value; }
        }
    } // Class FuelMeaningParamSet

    //======================================================
    public class FuelEventParamSet
    {
        //--------------------------------------------------
        decimal _CoefValue;

        public decimal CoefValue
        {
            get { return _CoefValue; }
            set { _CoefValue = value; }
        }

        //--------------------------------------------------
        int _CoefTime;

        public int CoefTime
        {
            get { return _CoefTime; }
            set { _CoefTime = value; }
        }

        //--------------------------------------------------
        decimal _FactValue;

        public decimal FactValue
        {
            get { return _FactValue; }
            set { _FactValue = value; }
        }

        //--------------------------------------------------
        int _FactTime;

        public int FactTime
        {
            get { return _FactTime; }
            set { _FactTime = value; }
        }

        //--------------------------------------------------
        decimal _MinVolume;

        public decimal MinVolume
        {
            get { return _MinVolume; }
            set { _MinVolume = value; }
        }
    } // Class FuelEventParamSet
}
