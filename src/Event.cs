using System;
using System.Collections.Generic;

namespace SUP
{
    /// <summary>
    /// A scheduled event. Its sort order puts enabled events first, then groups them by type, then
    /// orders each group by time.
    /// </summary>
    public class Event : IComparable
    {
        //member variables used to store event fields
        bool enabled;
        string type;
        DateTime time;
        int action;
        bool local;

        //default constructor
        public Event()
        {
            enabled = false;
            type = "Time of Day";
            // The default event is set to midnight today, and only the hour and minute are used
            // when formatting and comparing.
            time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            action = 0;
            local = true;
        }
        
        public Event(bool enabled, string type, DateTime time, int action, bool local)
        {
            this.enabled = enabled;
            this.type = type;
            this.time = time;
            this.action = action;
            this.local = local;
        }
        
        //ToString overload returning a formatted string for output on Dataframe
        public string ToString(bool time12Hr, bool enableLocal)        
        {
            string result = "";

            //exit now if event not enabled
            if (!enabled)
            {
                // Disabled events format as null rather than as an empty string, so callers must
                // check for null.
                return null;
            }

            //if event is Day-Time type event, add hour minute and AM/PM if present
            if (type == "Time of Day")
            {
                if (time12Hr)
                {
                    result = time.ToString("h:mmtt");
                }
                else
                {
                    result = time.ToString("H:mm");
                }
            }

            //if event is Before Sunrise, show SR -
            else if (type == "Before Sunrise")
            {
                // For sunrise and sunset types the time is an offset and is always shown in
                // 24-hour form, e.g. 1:30 becomes "SR -1:30".
                result = "SR -" + time.ToString("H:mm");
            }

            //if event is After Sunrise, show SR + 
            else if (type == "After Sunrise")
            {
                result = "SR +" + time.ToString("H:mm");
            }

            //if event is Before Sunset, show SS -
            else if (type == "Before Sunset")
            {
                result = "SS -" + time.ToString("H:mm");
            }

            //if event is After Sunset, show SS +
            else if (type == "After Sunset")
            {
                result = "SS +" + time.ToString("H:mm");
            }

            //event is of unknown type
            else
            {
                result = time.ToString("H:mm");
            }
            
            //if enableLocal is true, add either :Local or :Remote
            if (enableLocal && local)
            {
                result += ": Local";
            }
            else if (enableLocal && (!local))
            {
                result += ": Remote";
            }
                       
            return result;
        }

        //Interface IComparable requires this function
        //Called by List.Sort, which we exploit to order Events
        public int CompareTo(object obj)
        {
            //returns 0 if equal, -1 if lower, and 1 if higher
            Event eve = (Event)obj;

            //we need to arrange events in a certain order in the dataframe:
            //1) enabled before disabled
            //2) Time-of-Day before (Before and After Sunrise/Sunset)
            //3) chronologically, from earliest to latest
            Dictionary<string, int> priority = new Dictionary<string, int>();
            priority.Add("Time of Day", 0);
            priority.Add("Before Sunrise", 1);
            priority.Add("After Sunrise", 2);
            priority.Add("Before Sunset", 3);
            priority.Add("After Sunset", 4);

            //if this event is enabled but 'eve' is disabled, this is lower
            if (enabled && (!eve.enabled))
                return -1;
            
            //if this event is disabled but 'eve' is enabled, this is higher
            else if ((!enabled) && eve.enabled)
                return 1;

            //if both events are disabled, they are the same
            else if ((!enabled) && (!eve.enabled))
                return 0;

            //both are enabled, so see what types of events they are, and compare
            else
            {
                //based on type, rank either higher or lower, ascending
                if (priority[type] < priority[eve.type])
                    return -1;
                else if (priority[type] > priority[eve.type])
                    return 1;

                //if they are the same type, rank the earlier one as lower
                else
                {
                    //the time comparison is reversed for Before events
                    int decreasing_comparison = 1;

                    if (type.Contains("Before"))
                    {
                        decreasing_comparison = -1;
                    }


                    if (time.Hour > eve.time.Hour)
                        return decreasing_comparison;
                    else if (time.Hour < eve.time.Hour)
                        return -decreasing_comparison;

                    //same hour, compare mins
                    else
                    {
                        if (time.Minute > eve.time.Minute)
                            return decreasing_comparison;
                        else if (time.Minute < eve.time.Minute)
                            return -decreasing_comparison;
                        else
                            return 0;
                    }
                }
            }
        }

        #region
        public bool Enabled
        {
            get { return enabled; }
        }

        public string Type
        {
            get { return type; }
        }

        public DateTime Time
        {
            get { return time; }
        }

        public int Action
        {
            get { return action; }
        }

        public bool Local
        {
            get { return local; }
        }

        #endregion
    }
}
