/*
 * Generic event argument classes that carry one or two values, each set once in the constructor
 * and exposed only through read-only properties.
 */
using System;
namespace Planet.Torvovel.TimeClock.Web.UI
{
    public class EventArgs<T> : EventArgs
    {
        private T _value;
        public EventArgs(T value)
        {
            _value = value;
        }
        public T Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Derives from the one-value form, so handlers that take EventArgs&lt;T&gt; also accept it.
    /// </summary>
    public class EventArgs<T, U> : EventArgs<T>
    {
        private U _value2;

        public EventArgs(T value, U value2)
            :base(value)
        {
            _value2 = value2;
        }

        public U Value2
        {
            get { return _value2; }
        }
    }
}
