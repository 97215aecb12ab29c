/*
 * Keeps a date and a time of day as separate nullable parts and raises Changed only when an
 * assignment alters a stored part. Every date assigned through Date, SetDateTime or DateTime is
 * cut to its day, so the stored date is always at midnight. The DateTime getter joins the two
 * parts back together.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    internal struct UpdatableDateTime
    {
        public DateTime? Date
        {
            get { return date; }
            set
            {
                // Only the day is kept and the time of the assigned value is discarded, so a value
                // at 14:30 stores midnight of that day and leaves time as it was.
                DateTime? updatedDate = ExtractDate(value);
                if (date != updatedDate)
                {
                    date = updatedDate;
                    OnChanged();
                }
            }
        }

        public TimeSpan? Time
        {
            get { return time; }
            set
            {
                if (time != value)
                {
                    time = value;
                    OnChanged();
                }
            }
        }

        public void SetDateTime(DateTime? newDate, TimeSpan? newTime)
        {
            DateTime? updatedDateTime = ExtractDate(newDate);
            // Both parts are replaced together, so Changed fires once rather than twice.
            if (date != updatedDateTime || time != newTime)
            {
                date = updatedDateTime;
                time = newTime;
                OnChanged();
            }
        }

        public DateTimeKind? Kind
        {
            // The kind comes only from the date part, so this is null when only a time is set.
            get { return date != null ? date.Value.Kind : (DateTimeKind?) null; }
        }

        public DateTime? DateTime
        {
            get
            {
                if (date == null && time == null)
                    return null;

                // A missing part becomes the default, so a lone time of 08:00 yields the earliest
                // DateTime plus eight hours.
                DateTime updatedDate = Date ?? new DateTime();
                TimeSpan updatedTime = Time ?? new TimeSpan();

                return updatedDate + updatedTime;
            }
            set
            {
                DateTime? updatedDate = ExtractDate(value);
                // Splits the value into its day and its time of day, and null clears both parts.
                TimeSpan? updatedTime = ExtractTime(value);
                if (date != updatedDate || time != updatedTime)
                {
                    date = updatedDate;
                    time = updatedTime;
                    OnChanged();
                }
            }
        }

        private static DateTime? ExtractDate(DateTime? value)
        {
            return value == null ? (DateTime?) null : value.Value.Date;
        }

        private static TimeSpan? ExtractTime(DateTime? value)
        {
            return value == null ? (TimeSpan?) null : value.Value.TimeOfDay;
        }

        #region Changed event

        public event EventHandler Changed;

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Fields

        private DateTime? date;
        private TimeSpan? time;

        #endregion
    }
}
