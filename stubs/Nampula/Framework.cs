// Stand-in for Nampula.Framework, the general helpers of the Nampula framework for SAP Business One
// add-ons: only the extension methods LicenseControlLib calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nampula.Framework
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts a value to T. Null (or DBNull) gives default(T).
        /// </summary>
        public static T To<T>(this object value)
        {
            if (value == null || value is DBNull)
            {
                return default(T);
            }

            if (value is T typed)
            {
                return typed;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the sequence is null or has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> values)
        {
            return values == null || !values.Any();
        }
    }
}
