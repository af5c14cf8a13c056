/*
 * Holds one scenario's name, status, money and time figures as a plain data record, with text
 * forms of the times for display. The Pretty properties build their text from the stored fields on
 * each read and throw away anything assigned to them. RealTimeUsed passes the real-time span in
 * and out as a string.
 */
namespace ZenneNexPCommon.Application.Core
{
    using System;

    using ZenneNexPCommon.Application.Context;

    public class ScenarioDetails
    {
        private string _name;
        private TimeSpan _scenarioTimeUsed;
        private TimeSpan _realTimeUsed;
        private DateTime _realTimeStarted;
        private int _scenarioMoneyUsed;
        private ScenarioTracker.ScenarioState _scenarioStatus;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public TimeSpan ScenarioTimeUsed
        {
            get { return _scenarioTimeUsed; }
            set { _scenarioTimeUsed = value; }
        }

        public string ScenarioTimeUsedPretty
        {
            get
            {
                try
                {
                    // Hours come from TotalHours cut to an int, so spans over a day keep counting
                    // hours: 1 day 2h 5m 3s gives "26h 5m 3s". Minutes and Seconds are parts of
                    // the span, so milliseconds are dropped.
                    return string.Format("{0}h {1}m {2}s", (int)_scenarioTimeUsed.TotalHours, _scenarioTimeUsed.Minutes, _scenarioTimeUsed.Seconds);
                }
                catch
                {
                    return string.Empty;
                }
            }
            // Assignments are discarded; the value always comes from ScenarioTimeUsed.
            set { }
        }

        public string RealTimeUsed
        {
            // Uses the TimeSpan default format, which the setter's TimeSpan.Parse reads back.
            get { return _realTimeUsed.ToString(); }
            set
            {
                try
                {
                    // If the text cannot be parsed, including null, the exception is swallowed and
                    // the previous span stays.
                    _realTimeUsed = TimeSpan.Parse(value);
                }
                catch
                { }
            }
        }

        public string RealTimeUsedPretty
        {
            get
            {
                try
                {
                    return string.Format("{0}h {1}m {2}s", (int)_realTimeUsed.TotalHours, _realTimeUsed.Minutes, _realTimeUsed.Seconds);
                }
                catch
                {
                    return string.Empty;
                }
            }
            set { }
        }

        public DateTime RealTimeStarted
        {
            get { return _realTimeStarted; }
            set { _realTimeStarted = value; }
        }

        public string RealTimeStartedPretty
        {
            get
            {
                try
                {
                    // Day and month have no leading zeros and the hour is on a 12-hour clock. The
                    // "/" and ":" separators and the AM/PM marker follow the current culture.
                    return _realTimeStarted.ToString("d/M/yyyy h:mm:ss tt");
                }
                catch
                {
                    return string.Empty;
                }
            }
            set { }
        }

        public int ScenarioMoneyUsed
        {
            get { return _scenarioMoneyUsed; }
            set { _scenarioMoneyUsed = value; }
        }

        public ScenarioTracker.ScenarioState ScenarioStatus
        {
            get { return _scenarioStatus; }
            set { _scenarioStatus = value; }
        }
    }
}
