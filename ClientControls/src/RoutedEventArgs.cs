using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Routed event arguments carrying the raiser's values; handlers read them back in the order
    /// the Raise method took them.
    /// </summary>
    public class RoutedEventArgs<T1> : RoutedEventArgs
    {
        public RoutedEventArgs(T1 value1)
        {
            Value1 = value1;
        }

        public T1 Value1 { get; private set; }
    }

    public class RoutedEventArgs<T1, T2> : RoutedEventArgs<T1>
    {
        public RoutedEventArgs(T1 value1, T2 value2)
            : base(value1)
        {
            Value2 = value2;
        }

        public T2 Value2 { get; private set; }
    }

    public class RoutedEventArgs<T1, T2, T3> : RoutedEventArgs<T1, T2>
    {
        public RoutedEventArgs(T1 value1, T2 value2, T3 value3)
            : base(value1, value2)
        {
            Value3 = value3;
        }

        public T3 Value3 { get; private set; }
    }
}
