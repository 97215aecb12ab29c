/*
 * Describes a calendar month as a number plus a display name, compares instances by value, and
 * builds the months named by the current UI culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class MonthDescription
    {
        public string MonthName { get; set; }
        public int Month { get; set; }

        public override string ToString()
        {
            return MonthName;
        }

        public override int GetHashCode()
        {
            // Mixes the same two fields Equals compares, so equal instances hash alike.
            return ((MonthName != null ? MonthName.GetHashCode() : 0) * 397) ^ Month;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a derived instance never equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((MonthDescription) obj);
        }

        protected bool Equals(MonthDescription other)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(other, () => other);
            return string.Equals(MonthName, other.MonthName) && Month == other.Month;
        }

        public static IEnumerable<MonthDescription> GetAllMonths()
        {
            // TakeWhile stops at the first empty name, dropping an empty trailing entry. The
            // zero-based index plus one gives Month, so the first name gets 1. Select is lazy and
            // builds new objects on each enumeration.
            IEnumerable<MonthDescription> firstOrDefault = CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames.TakeWhile(m => !string.IsNullOrEmpty(m)).Select((m, i) =>
                new MonthDescription()
                {
                    Month = i+1,
                    MonthName = m
                });
            return firstOrDefault;
        }
    }
}
