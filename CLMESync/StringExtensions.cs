/*
 * Lenient string conversions: ToInt gives 0 for any text that does not parse ("12a" gives 0), and
 * ToBool is true only for "1" or "true" in any case.
 */
using System;

namespace CLMESync
{
    public static class StringExtensions
    {
        public static int ToInt(this string value)
        {
            int retVal = 0;
            if(Int32.TryParse(value, out retVal))
            {
                return retVal;
            }
            return 0;
        }

        public static bool ToBool(this string value)
        {
            if(value == "1" || value.ToLower() == "true")
            {
                return true;
            } else
            {
                return false;
            }
        }
    }
}
