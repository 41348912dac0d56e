/*
 * Generic event data wrapping one value of any type, set at construction and exposed read-only.
 */
using System;

namespace Dorvolor.DataTypes.EventArguments
{
    public class EventArgs<T> : EventArgs
    {
        T _value;

        public EventArgs(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
        }
    }
}
