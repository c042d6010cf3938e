/*
 * Turns a string, or any object's ToString text, into a value of enum type T, matching names
 * case-sensitively.
 */
using System;

namespace Planet.Torvovel.TimeClock.Common
{
    public static class Enum<T> where T: struct
    {
        public static T Parse(object value)
        {
            return Parse(value.ToString());
        }

        public static T Parse(string value)
        {
            return (T)Enum.Parse(typeof(T), value, false);
        }
    }
}
