/*
 * Tests whether a value counts as missing: isDBNull treats a null reference and DBNull.Value
 * alike, and isDBNullOrEmpty also treats an empty string as missing.
 */
using System;

namespace TorneVel.ExportRollHistory.Common
{
    internal static class NullUtil
    {

        public static bool isDBNullOrEmpty(object value)
        {
            if (isDBNull(value))
            {
                return true;
            }

            // A whitespace-only string, or any non-string object such as the number 0, counts as
            // present.
            var str = value as string;

            if (str != null && string.IsNullOrEmpty(str))
            {
                return true;
            }

            return false;
        }

        public static bool isDBNull(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (DBNull.Value.Equals(value))
            {
                return true;
            }

            return false;
        }
    }
}
