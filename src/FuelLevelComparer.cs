/*
 * Treats two fuel readings as equal when their TimeEvent values match, whatever their other data.
 */
using System;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class FuelLevelComparer : IEqualityComparer<FuelLevelType>
    {
        #region IEqualityComparer<FuelLevelType> Members

        public bool Equals(FuelLevelType x, FuelLevelType y)
        {
            if (x.TimeEvent.Equals(y.TimeEvent))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the comparer's own hash rather than one taken from obj, so every reading hashes
        /// alike and hash sets decide by Equals alone.
        /// </summary>
        public int GetHashCode(FuelLevelType obj)
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
