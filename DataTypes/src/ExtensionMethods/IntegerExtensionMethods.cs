using System;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides extension methods for the integer type.
    /// </summary>
    /// <remarks>
    /// 	<para>Added: 03-01-2006</para>
    /// </remarks>
    public static class IntegerExtensionMethods {
        /// <summary>
        /// Executes the given action the number of times specified by the callee integer value.
        /// </summary>
        /// <param name="value">A greater that 0 value to loop on.</param>
        /// <param name="action">An Action delegate encapsulating a method taking an integer parameter and returning a void value.</param>
        /// <remarks>
        /// 	<para>Added: April 2011</para>
        /// </remarks>
        public static void Times(this int value, Action<int> action) {
            // A zero or negative count runs the action no times. The action receives the
            // zero-based iteration index.
            for (int j = 0; j < value; j++) {
                action(j);
            }
        }

        /// <summary>
        /// This method determines if the number is between the specified range.  The range values can be either positive to negative.  The method does not care which parameter is lower
        /// than the other.  It will determine which number is lower and which is higher while performing its check.
        /// </summary>
        /// <param name="num">An Int32</param>
        /// <param name="range1">An Int32  </param>
        /// <param name="range2">An Int32</param>
        /// <param name="inclusive">Whether or not to include the end points as part of the range.</param>
        /// <returns>Returns true if the value is between the given range.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static bool Between(this int num, int range1, int range2, bool inclusive = true) {
            // Excluding the end points narrows the range by one on each side. For example,
            // Between(5, 1, 5, false) checks 2..4 and returns false. Math.Min(range1, range2) + 1
            // overflows when the smaller bound is int.MaxValue.
            var min = Math.Min(range1, range2) + (inclusive ? 0 : 1);
            var max = Math.Max(range1, range2) - (inclusive ? 0 : 1);
            return num >= min && num <= max;
        }

        /// <summary>
        /// Returns the GCD of the two parameters.
        /// </summary>
        /// <param name="a">Integer value one.</param>
        /// <param name="b">Integer value two.</param>
        /// <returns>An integer value containing the GCD of the two parameters.</returns>
        /// <remarks>
        /// 	<para>Added: 03-02-1985</para>
        /// </remarks>
        public static int GreatestCommonDenominator(this int a, int b) {
            // The larger value is put in a so that the first modulo step works on ordered
            // operands. Euclid's algorithm would still converge without the swap.
            if (a < b) {
                var intTemp = a;
                a = b;
                b = intTemp;
            }

            // Example: (12, 18) swaps to (18, 12), then 18 % 12 = 6, then 12 % 6 = 0, so the
            // result is 6. A zero b throws DivideByZeroException.
            while (true) {
                var intModuloResult = a % b;
                if (intModuloResult == 0) {
                    return b;
                }

                a = b;
                b = intModuloResult;
            }
        }

        /// <summary>
        /// Returns the LCM of the two parameters.
        /// </summary>
        /// <param name="a">Integer value one.</param>
        /// <param name="b">Integer value two.</param>
        /// <returns>An integer value containing the LCM of the two parameters.</returns>
        /// <remarks>
        /// 	<para>Added: 03-02-1985</para>
        /// </remarks>
        public static int LeastCommonMultiple(this int a, int b) {
            // The product is computed before dividing, so large inputs can overflow int even when
            // the LCM itself fits. Example: 4 and 6 give 24 / 2 = 12.
            return a * b / GreatestCommonDenominator(a, b);
        }

        /// <summary>
        /// Returns true if the parameter is an odd number.
        /// </summary>
        /// <returns>Returns true if the value is odd; otherwise false.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static bool IsOdd(this int value) {
            // For negative odd numbers in two's complement the low bit is still 1. For example, -3
            // & 1 == 1, so the test works for negatives too.
            return (value & 1) == 1;
        }

        /// <summary>
        /// Returns a TimeSpan containing the hour mask of the integer value.
        /// </summary>
        /// <param name="value">An Integer representing the hour mask units.</param>
        /// <returns>A TimeSpan containing the hour mask.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static TimeSpan Hours(this int value) {
            return TimeSpan.FromHours(value);
        }

        /// <summary>
        /// Returns a TimeSpan containing the Minute mask of the integer value.
        /// </summary>
        /// <param name="value">An Integer representing the minute mask units.</param>
        /// <returns>A TimeSpan containing the minute mask.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static TimeSpan Minutes(this int value) {
            return TimeSpan.FromMinutes(value);
        }

        /// <summary>
        /// Returns a TimeSpan containing the Second mask of the integer value.
        /// </summary>
        /// <param name="value">An Integer representing the second mask units.</param>
        /// <returns>A TimeSpan containing the second mask.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static TimeSpan Seconds(this int value) {
            return TimeSpan.FromSeconds(value);
        }

        /// <summary>
        /// Returns the count of set bits in the integer number.
        /// </summary>
        /// <param name="number">An Integer value to count the set bits of.</param>
        /// <returns>An integer representing the count of set bits.</returns>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        public static int CountSetBits(this int number) {
            int count;
            // Each step clears the lowest set bit, so the loop runs once per set bit: 12 (1100)
            // takes two steps. Because of the number > 0 condition, negative input returns 0.
            for (count = 0; number > 0; number &= number - 1) {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Returns an integer as an odinalized string.
        /// </summary>
        /// <param name="value">An Integer value to Ordinal-ize.</param>
        /// <returns>An Oridinalized string representing the incoming integer.</returns>
        /// <example>
        /// 	<para>1.ToOridinalString ==> 1st</para>
        /// 	<para>2.ToOridinalString ==> 2nd</para>
        /// 	<para>3.ToOridinalString ==> 3rd</para>
        /// 	<para>4.ToOridinalString ==> 4th</para>
        /// 	<para>5.ToOridinalString ==> 5th</para>
        /// </example>
        /// <remarks>
        /// 	<para>Added: 03-01-2006</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "This is really just a huge switch block, so it shouldn't be an issue.")]
        public static string ToOridinalString(this int value) {
            // The 11, 12 and 13 endings take "th" despite their last digit, so 111 gives "111th".
            // Negative values have negative remainders and fall through to "th".
            var stTwoDigit = value % 100;

            switch (stTwoDigit) {
                case 11:
                case 12:
                case 13:
                    return string.Format(@"{0}th", value);
            }

            switch (value % 10) {
                case 1:
                    return string.Format(@"{0}st", value);
                case 2:
                    return string.Format(@"{0}nd", value);
                case 3:
                    return string.Format(@"{0}rd", value);
                default:
                    return string.Format(@"{0}th", value);
            }
        }
    }
}
