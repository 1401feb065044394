/*
 * A plain summary record for a scanned period, holding first and last times, fill and discharge
 * counts, volumes and the two event lists. Nothing is computed inside the class.
 */
using System;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class ScanFuelType
    {
        private DateTime firstMeanTime;
        public DateTime FirstMeanTime
        {
            get { return firstMeanTime; }
            set { firstMeanTime = value; }
        }

        private DateTime lastMeanTime;
        public DateTime LastMeanTime
        {
            get { return lastMeanTime; }
            set { lastMeanTime = value; }
        }

        /// <summary>
        /// Counts are stored apart from the event lists, so nothing here keeps FillCount equal to
        /// FillEvents.Count or DischargeCount equal to DischargeEvents.Count.
        /// </summary>
        private int fillCount;
        public int FillCount
        {
            get { return fillCount; }
            set { fillCount = value; }
        }

        private int dischargeCount;
        public int DischargeCount
        {
            get { return dischargeCount; }
            set { dischargeCount = value; }
        }

        /// <summary>
        /// Volumes are plain decimals, and no unit or relation among them is enforced here.
        /// </summary>
        private decimal beginVolume;
        public decimal BeginVolume
        {
            get { return beginVolume; }
            set { beginVolume = value; }
        }

        private decimal fillVolume;
        public decimal FillVolume
        {
            get { return fillVolume; }
            set { fillVolume = value; }
        }

        private decimal dischargeVolume;
        public decimal DischargeVolume
        {
            get { return dischargeVolume; }
            set { dischargeVolume = value; }
        }

        private decimal useVolume;
        public decimal UseVolume
        {
            get { return useVolume; }
            set { useVolume = value; }
        }

        private decimal endVolume;
        public decimal EndVolume
        {
            get { return endVolume; }
            set { endVolume = value; }
        }

        /// <summary>
        /// Both event lists are null until assigned. They hold ScanFuelItemType records, the type
        /// that the glue and filter passes in this namespace work on.
        /// </summary>
        private List<ScanFuelItemType> fillEvents;
        public List<ScanFuelItemType> FillEvents
        {
            get { return fillEvents; }
            set { fillEvents = value; }
        }

        private List<ScanFuelItemType> dischargeEvents;
        public List<ScanFuelItemType> DischargeEvents
        {
            get { return dischargeEvents; }
            set { dischargeEvents = value; }
        }
    }
}
