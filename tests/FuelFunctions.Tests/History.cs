/*
 * Builds in-memory fuel histories for the trend tests: Point makes one reading at a minute offset
 * from T0, with a correct fix at a fixed place and speed 0 by default. Of turns a list of volumes
 * into one such point a minute, and Trend builds a parameter set whose fill and discharge
 * thresholds are the same.
 */
using System;
using System.Collections.Generic;
using Navigator.Brivetia.Services.FuelFunctions;

namespace FuelFunctions.Tests
{
    /// <summary>Builds fuel histories one point a minute.</summary>
    static class History
    {
        public static readonly DateTime T0 = new DateTime(2026, 12, 2, 8, 0, 0);

        /// <summary>
        /// PointGUID is "p" plus the minute, unique as long as each minute is used once in a list.
        /// </summary>
        public static FuelLevelType Point(int minute, decimal volume, int speed = 0, decimal lat = 55.75m, decimal lon = 37.60m)
        {
            return new FuelLevelType
            {
                PointGUID = "p" + minute, TimeEvent = T0.AddMinutes(minute), Volume = volume,
                Speed = speed, Latitude = lat, Longitude = lon, IsCorrect = true
            };
        }

        public static List<FuelLevelType> Of(params decimal[] volumes)
        {
            var list = new List<FuelLevelType>();
            for (int i = 0; i < volumes.Length; i++) list.Add(Point(i, volumes[i]));
            return list;
        }

        /// <summary>
        /// Only coefPrec has no default. With the others at zero, only the precision limits which
        /// runs count.
        /// </summary>
        public static FuelMeaningParamSet Trend(decimal coefPrec, decimal coefValue = 0, int coefTime = 0, decimal minVolume = 0)
        {
            return new FuelMeaningParamSet
            {
                CoefPrec = coefPrec,
                FillParams = new FuelEventParamSet { CoefValue = coefValue, CoefTime = coefTime, MinVolume = minVolume },
                DischargeParams = new FuelEventParamSet { CoefValue = coefValue, CoefTime = coefTime, MinVolume = minVolume }
            };
        }
    }
}
