/*
 * Plain data holders for fuel events, in which ScanFuelItemType ties a begin point and an end
 * point to a level record, an event code and a duration. The glue passes in this namespace build
 * merged events from these types and set every field. The properties are simple stores with no
 * checks.
 */
using System;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class ScanFuelItemType
    {
        private EventPointType beginPoint;
        public EventPointType BeginPoint
        {
            get { return beginPoint; }
            set { beginPoint = value; }
        }

        private EventPointType endPoint;
        public EventPointType EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        private FactLevelType level;
        public FactLevelType Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// The glue passes set "FILL" or "DISCHARGE" on the events they create, and the setter
        /// accepts any string.
        /// </summary>
        private string eventCode;
        public string EventCode
        {
            get { return eventCode; }
            set { eventCode = value; }
        }

        /// <summary>
        /// When set by the glue passes, this is whole seconds from BeginPoint.TimeEvent to
        /// EndPoint.TimeEvent, truncated by an int cast.
        /// </summary>
        private int eventDuration;
        public int EventDuration
        {
            get { return eventDuration; }
            set { eventDuration = value; }
        }
    }

    /// <summary>
    /// A time-stamped position with PointGUID kept as a string and coordinates as decimals, so
    /// their digits are stored exactly.
    /// </summary>
    public class EventPointType
    {
        private string pointGUID;
        public string PointGUID
        {
            get { return pointGUID; }
            set { pointGUID = value; }
        }

        private DateTime timeEvent;
        public DateTime TimeEvent
        {
            get { return timeEvent; }
            set { timeEvent = value; }
        }

        private decimal longitude;
        public decimal Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        private decimal latitude;
        public decimal Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }
    }

    /// <summary>
    /// Level at the start and end of an event. Change is stored rather than derived, so it equals
    /// Finish minus Begin only when a caller sets it that way, as the glue passes do.
    /// </summary>
    public class FactLevelType
    {
        private decimal begin;
        public decimal Begin
        {
            get { return begin; }
            set { begin = value; }
        }

        private decimal change;
        public decimal Change
        {
            get { return change; }
            set { change = value; }
        }

        private decimal finish;
        public decimal Finish
        {
            get { return finish; }
            set { finish = value; }
        }
    }

    /// <summary>
    /// A level record that also carries a PositionSphere.
    /// </summary>
    public class FactLevelExtType : FactLevelType
    {
        private PositionSphere position;
        public PositionSphere Position
        {
            get { return position; }
            set { position = value; }
        }
    }

    /// <summary>
    /// Position with altitude, unlike EventPointType, which has only latitude and longitude.
    /// </summary>
    public class PositionSphere
    {
        private decimal longitude;
        public decimal Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        private decimal latitude;
        public decimal Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        private decimal altitude;
        public decimal Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        }
    }

}
