/*
 * Carries a time range as two settable DateTime values without ordering checks.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;




namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class PeriodTime
    {
        public DateTime BeginPeriod { get; set; }
        public DateTime EndPeriod { get; set; }
    }
}
