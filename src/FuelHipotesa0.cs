/*
 * Holds lists of detected fuel fill and discharge events and cleans them in two passes, each of
 * which replaces a list instead of editing it. GlueScanFuelItems joins neighbouring events
 * separated by less than five minutes into one event running from the first to the last. DoFilter
 * keeps only events whose LineRelation measures pass the thresholds in the FillParams or
 * DischargeParams of the shared FuelMeaningParamSet. No method here adds input, so callers fill
 * and read theFills and theDischarge through the public fields. Running the glue before the filter
 * makes the filter judge the merged spans.
 */
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class FuelHipotesa0
    {
        /// <summary>
        /// Threshold set read by DoFilter, with FillParams for theFills and DischargeParams for
        /// theDischarge. It is stored as passed, with no null check.
        /// </summary>
        public FuelMeaningParamSet __Params;

        /// <summary>
        /// Both lists should be in time order, because GlueScanFuelItems compares each item only
        /// with the one before it.
        /// </summary>
        public List<ScanFuelItemType> theDischarge;
        public List<ScanFuelItemType> theFills;

        /// <summary>
        /// Starts with empty lists, so either pass can run before any events are added and simply
        /// leaves them empty.
        /// </summary>
        public FuelHipotesa0(FuelMeaningParamSet xParams)
        {
            __Params = xParams;
            theDischarge = new List<ScanFuelItemType>();
            theFills = new List<ScanFuelItemType>();
        }

        /// <summary>
        /// Assigns fresh lists rather than emptying the old ones, so a list taken earlier from
        /// theFills or theDischarge keeps its items.
        /// </summary>
        public void Clear()
        {
            theDischarge = new List<ScanFuelItemType>();
            theFills = new List<ScanFuelItemType>();
        }

        /// <summary>
        /// Merges runs of events in which the gap (next BeginPoint minus previous EndPoint) is
        /// under 300 seconds. Overlapping events give a negative gap and merge too. Example: with
        /// fills A, B, C, where B starts 2 minutes after A ends and C starts 10 minutes after B
        /// ends, A and B become one new event from A's begin to B's end, followed by C unchanged.
        /// Lists of zero or one item are left as they are.
        /// </summary>
        public void GlueScanFuelItems()
        {
            List<ScanFuelItemType> result;

            if (theFills.Count > 1)
            {
                result = new List<ScanFuelItemType>();
                // Starts at 1 because each step compares item i with item i-1. When the inner
                // while stops at an item, the for step moves on, and that item is then handled as
                // the previous event of the next comparison.
                for (int i = 1; i < theFills.Count; i++)
                {
                    // A gap of five minutes or more keeps the previous event as the same object.
                    // When i is the last index, the last item is added too, since no later step
                    // would add it.
                    if ((theFills[i].BeginPoint.TimeEvent - theFills[i - 1].EndPoint.TimeEvent).TotalSeconds >= 5 * 60)
                    {
                        result.Add(theFills[i - 1]);
                        if (i == theFills.Count - 1)
                        {
                            result.Add(theFills[i]);
                        }
                    }
                    else
                    {
                        // The merged event is a new object that copies BeginPoint and Level.Begin
                        // from the first event of the run. The points and levels of the events in
                        // between are not carried over.
                        ScanFuelItemType itemType = new ScanFuelItemType();
                        itemType.BeginPoint = new EventPointType();
                        itemType.BeginPoint.PointGUID = theFills[i - 1].BeginPoint.PointGUID;
                        itemType.BeginPoint.TimeEvent = theFills[i - 1].BeginPoint.TimeEvent;
                        itemType.BeginPoint.Latitude = theFills[i - 1].BeginPoint.Latitude;
                        itemType.BeginPoint.Longitude = theFills[i - 1].BeginPoint.Longitude;
                        itemType.Level = new FactLevelType();
                        itemType.Level.Begin = theFills[i - 1].Level.Begin;
                        // Walks forward while each event starts less than five minutes after the
                        // previous one ends. On running out of items, i becomes Count, so i-1
                        // still names the last event and the for loop ends.
                        while ((theFills[i].BeginPoint.TimeEvent - theFills[i - 1].EndPoint.TimeEvent).TotalSeconds < 5 * 60)
                        {
                            i++;
                            if (i > theFills.Count - 1)
                            {
                                i = theFills.Count;
                                break;
                            }
                        }
                        // Finish and EndPoint come from item i-1, the last event inside the run,
                        // and Change is recomputed. For example, Begin 40.5 and Finish 95.0 give a
                        // Change of 54.5.
                        itemType.Level.Finish = theFills[i - 1].Level.Finish;
                        itemType.Level.Change = itemType.Level.Finish - itemType.Level.Begin;
                        itemType.EndPoint = new EventPointType();
                        itemType.EndPoint.PointGUID = theFills[i - 1].EndPoint.PointGUID;
                        itemType.EndPoint.TimeEvent = theFills[i - 1].EndPoint.TimeEvent;
                        itemType.EndPoint.Latitude = theFills[i - 1].EndPoint.Latitude;
                        itemType.EndPoint.Longitude = theFills[i - 1].EndPoint.Longitude;
                        itemType.EventCode = "FILL";
                        // Whole seconds between the merged begin and end, with any fraction cut
                        // off by the int cast.
                        itemType.EventDuration = (int)(itemType.EndPoint.TimeEvent - itemType.BeginPoint.TimeEvent).TotalSeconds;
                        result.Add(itemType);
                        // If the run stopped just before the last item, that item is separated by
                        // five minutes or more and is added alone, because the for loop ends
                        // before visiting it again.
                        if (i == theFills.Count - 1)
                        {
                            result.Add(theFills[i]);
                        }
                    }
                }
                // Only reached with two or more fills. A single fill or an empty list stays as it
                // was.
                theFills = result;
            }
            // The discharge pass mirrors the fill pass with EventCode "DISCHARGE". Resetting
            // result here keeps fill items out of the discharge list.
            result = new List<ScanFuelItemType>();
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
                        while ((theDischarge[i].BeginPoint.TimeEvent - theDischarge[i - 1].EndPoint.TimeEvent).TotalSeconds < 5 * 60)
                        {
                            i++;
                            if (i > theDischarge.Count - 1)
                            {
                                i = theDischarge.Count;
                                break;
                            }
                        }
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
                        if (i == theDischarge.Count - 1)
                        {
                            result.Add(theDischarge[i]);
                        }
                    }
                }
                theDischarge = result;
            }
        }

        /// <summary>
        /// Drops events whose EndPoint is not after BeginPoint, then applies three LineRelation
        /// tests in order: Coef strictly above CoefValue, deltaX at least CoefTime, and deltaY at
        /// least MinVolume. Each list is replaced by the events that pass.
        /// </summary>
        public void DoFilter()
        {
            List<ScanFuelItemType> buferFill = new List<ScanFuelItemType>();
            bool fFilterResult;
            foreach (ScanFuelItemType f0 in theFills)
            {
                if (f0.EndPoint.TimeEvent > f0.BeginPoint.TimeEvent)
                {
                    fFilterResult = false;
                    LineRelation lineRel = new LineRelation(f0);
                    // Fills must also rise: a fill whose Level.Finish is equal to or below
                    // Level.Begin is dropped, even if the LineRelation tests would pass.
                    if (f0.Level.Begin < f0.Level.Finish)
                    {
                        if (lineRel.Coef > __Params.FillParams.CoefValue)
                        {
                            // CoefTime is converted to decimal so it can be compared with deltaX.
                            // With CoefTime 120, a deltaX of 119.9 fails and 120 passes.
                            if (lineRel.deltaX >= new decimal(__Params.FillParams.CoefTime))
                            {
                                if (lineRel.deltaY >= __Params.FillParams.MinVolume)
                                {
                                    fFilterResult = true;
                                }
                            }
                        }
                        if (fFilterResult)
                        {
                            buferFill.Add(f0);
                        }
                    }
                }
            }
            theFills = buferFill;

            List<ScanFuelItemType> buferDischarge = new List<ScanFuelItemType>();
            // Discharges use DischargeParams and, unlike fills, have no check on whether the level
            // falls or rises.
            foreach (ScanFuelItemType f1 in theDischarge)
            {
                if (f1.EndPoint.TimeEvent > f1.BeginPoint.TimeEvent)
                {
                    fFilterResult = false;
                    LineRelation lineRel = new LineRelation(f1);
                    if (lineRel.Coef > __Params.DischargeParams.CoefValue)
                    {
                        if (lineRel.deltaX >= new decimal(__Params.DischargeParams.CoefTime))
                        {
                            if (lineRel.deltaY >= __Params.DischargeParams.MinVolume)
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
