using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.LabCore
{
    /// <summary>Helpers for enumerations.</summary>
    public static class EnumHelper
    {
        /// <summary>The values of the enumeration type, boxed.</summary>
        public static IEnumerable<object> GetValues(Type enumType)
        {
            Guard.ArgumentIsNotNull(enumType, () => enumType);
            return Enum.GetValues(enumType).Cast<object>();
        }
    }
}
