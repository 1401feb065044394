/*
 * Keeps a list of detected discharge events and cleans it in two passes, each of which replaces
 * theDischarge with a new list. GlueDischarges joins events separated by less than five minutes
 * into one spanning event. DoDischargeFilter keeps only events whose LineRelation passes the
 * thresholds of the DischargeEventParamSet given to the constructor. Callers fill and read the
 * list through the public field.
 */
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class FuelHipotesa1
    {
        /// <summary>
        /// CoefValue, CoefTime and MinVolume are read straight from this set, with no separate fill
        /// part.
        /// </summary>
        public DischargeEventParamSet __Params;

        public List<ScanFuelItemType> theDischarge;

        public FuelHipotesa1(DischargeEventParamSet xParams)
        {
            __Params = xParams;
            theDischarge = new List<ScanFuelItemType>();
        }

        /// <summary>
        /// Assigns a new list, so a list taken from theDischarge beforehand keeps its items.
        /// </summary>
        public void Clear()
        {
            theDischarge = new List<ScanFuelItemType>();
        }

        /// <summary>
        /// Expects theDischarge in time order, since each item is compared only with the one before
        /// it. Example: D1 ends at minute 0, D2 runs from minute 3 to minute 6, and D3 starts at
        /// minute 20. D1 and D2 become one event from D1's begin to D2's end, and D3 follows
        /// unchanged.
        /// </summary>
        public void GlueDischarges()
        {
            List<ScanFuelItemType> result = new List<ScanFuelItemType>();
            if (theDischarge.Count > 1)
            {
                for (int i = 1; i < theDischarge.Count; i++)
                {
                    if ((theDischarge[i].BeginPoint.TimeEvent - theDischarge[i - 1].EndPoint.TimeEvent).TotalSeconds >= 5 * 60)
                    {
                        result.Add(theDischarge[i - 1]);
                        if (i == theDischarge.Count - 1)
                        {
                            result.Add(theDischarge[i]);
                        }
                    }
                    else
                    {
                        ScanFuelItemType itemType = new ScanFuelItemType();
                        itemType.BeginPoint = new EventPointType();
                        itemType.BeginPoint.PointGUID = theDischarge[i - 1].BeginPoint.PointGUID;
                        itemType.BeginPoint.TimeEvent = theDischarge[i - 1].BeginPoint.TimeEvent;
                        itemType.BeginPoint.Latitude = theDischarge[i - 1].BeginPoint.Latitude;
                        itemType.BeginPoint.Longitude = theDischarge[i - 1].BeginPoint.Longitude;
                        itemType.Level = new FactLevelType();
                        itemType.Level.Begin = theDischarge[i - 1].Level.Begin;
                        // Advances through the run. At the end of the list i becomes Count, so
                        // item i-1 is the last merged event and the for loop stops.
                        while ((theDischarge[i].BeginPoint.TimeEvent - theDischarge[i - 1].EndPoint.TimeEvent).TotalSeconds < 5 * 60)
                        {
                            i++;
                            if (i > theDischarge.Count - 1)
                            {
                                i = theDischarge.Count;
                                break;
                            }
                        }
                        // Level.Begin comes from the first event and Finish from the last, so
                        // Change is the net difference across the run. For example, Begin 80 and
                        // Finish 52 give -28.
                        itemType.Level.Finish = theDischarge[i - 1].Level.Finish;
                        itemType.Level.Change = itemType.Level.Finish - itemType.Level.Begin;
                        itemType.EndPoint = new EventPointType();
                        itemType.EndPoint.PointGUID = theDischarge[i - 1].EndPoint.PointGUID;
                        itemType.EndPoint.TimeEvent = theDischarge[i - 1].EndPoint.TimeEvent;
                        itemType.EndPoint.Latitude = theDischarge[i - 1].EndPoint.Latitude;
                        itemType.EndPoint.Longitude = theDischarge[i - 1].EndPoint.Longitude;
                        itemType.EventCode = "DISCHARGE";
                        itemType.EventDuration = (int)(itemType.EndPoint.TimeEvent - itemType.BeginPoint.TimeEvent).TotalSeconds;
                        result.Add(itemType);
                        // Adds the final item when the run ended right before it, since the for
                        // loop would otherwise stop without visiting it.
                        if (i == theDischarge.Count - 1)
                        {
                            result.Add(theDischarge[i]);
                        }
                    }
                }
                // Lists with fewer than two events are left untouched.
                theDischarge = result;
            }
        }

        /// <summary>
        /// Drops events whose EndPoint is not after BeginPoint. It then keeps those with Coef above
        /// CoefValue, deltaX at least CoefTime (as a decimal) and deltaY at least MinVolume. The
        /// level direction is not checked.
        /// </summary>
        public void DoDischargeFilter()
        {
            List<ScanFuelItemType> buferDischarge = new List<ScanFuelItemType>();
            bool fFilterResult;
            foreach (ScanFuelItemType f1 in theDischarge)
            {
                if (f1.EndPoint.TimeEvent > f1.BeginPoint.TimeEvent)
                {
                    fFilterResult = false;
                    LineRelation lineRel = new LineRelation(f1);
                    if (lineRel.Coef > __Params.CoefValue)
                    {
                        if (lineRel.deltaX >= new decimal(__Params.CoefTime))
                        {
                            if (lineRel.deltaY >= __Params.MinVolume)
                            {
                                fFilterResult = true;
                            }
                        }
                    }
                    if (fFilterResult)
                    {
                        buferDischarge.Add(f1);
                    }
                }
            }
            theDischarge = buferDischarge;
        }
    }

}
