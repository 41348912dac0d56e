/*
 * Statistics and range helpers over lists and numbers, used by the filters for Clamp. The Mean and
 * Variance helpers return 0 for an empty list, and Variance also does so for null. Median sorts
 * the list it is given.
 */
using System;
using System.Collections.Generic;

namespace ImagingLibrary {
    public static class MathHelper {   
        /// <summary>
        /// Accumulates in double so large int lists do not overflow the sum; a null list throws on
        /// Values.Count.
        /// </summary>
        public static double Mean(List<int> Values) {
            try {
                if (Values.Count == 0)
                    return 0.0;

                double Sum = 0.0;
                for (int i = 0 ; i < Values.Count ; i++)
                    Sum += Values[i];

                return Sum / Values.Count;
            }
            catch {
                throw;
            }
        }

        public static double Mean(List<double> Values) {
            try {
                if (Values.Count == 0)
                    return 0.0;

                double Sum = 0.0;
                for (int i = 0 ; i < Values.Count ; i++)
                    Sum += Values[i];

                return Sum / Values.Count;
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Sorts the caller's list in place with the default comparer, then takes index Count / 2,
        /// so an even count gives the upper middle: [4, 1, 3, 2] becomes [1, 2, 3, 4] and returns
        /// 3.
        /// </summary>
        public static T Median<T>(List<T> Values) {
            try {
                if (Values.Count == 0)
                    return default(T);

                Values.Sort();

                return Values[Values.Count / 2];
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Population variance: divides by Count, not Count - 1. Example: 2 and 4 have mean 3 and
        /// variance (1 + 1) / 2 = 1.
        /// </summary>
        public static double Variance(List<double> Values) {
            try {
                if (Values == null || Values.Count == 0)
                    return 0;

                double Mean = MathHelper.Mean(Values);
                double SumOfSquared = 0;

                for (int i = 0 ; i < Values.Count ; i++)
                    SumOfSquared += Math.Pow(Values[i] - Mean, 2);

                return SumOfSquared / Values.Count;
            }
            catch {
                throw;
            }
        }

        public static double StandardDeviation(List<double> Values) {
            try {
                return Math.Sqrt(MathHelper.Variance(Values));
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// The argument order is value, maximum, minimum. Clamp(300, 255, 0) gives 255 and
        /// Clamp(-5, 255, 0) gives 0; the minimum is applied last, so it wins if it exceeds the
        /// maximum.
        /// </summary>
        public static int Clamp(int Value, int Max, int Min) {
            try {
                Value = (Value > Max) ? Max : Value;
                Value = (Value < Min) ? Min : Value;
                return Value;
            }
            catch {
                throw;
            }
        }

        public static double Clamp(double Value, double Max, double Min) {
            try {
                Value = (Value > Max) ? Max : Value;
                Value = (Value < Min) ? Min : Value;
                return Value;
            }
            catch {
                throw;
            }
        }

        public static float Clamp(float Value, float Max, float Min) {
            try {
                Value = (Value > Max) ? Max : Value;
                Value = (Value < Min) ? Min : Value;
                return Value;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Multiplies 2 through Input; any Input of 1 or less returns 1, and 5 returns 120.
        /// </summary>
        public static int Factorial(int Input) {
            int retval = 1;
            for (int i = 2 ; i <= Input ; i++)
                retval *= i;

            return retval;
        }
    }
}
