using System;
using System.ComponentModel;


namespace Dorvolor.DataTypes
{
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Money structure represents a decimal amount with 2 decimal places.
    /// </summary>
    [DataContract,
    Serializable,
    KnownType(typeof(GregorianCalendar)),
    TypeConverter(typeof(MoneyTypeConverter))]
    public struct Money : IComparable, IEquatable<Money>, IComparable<Money>, IConvertible
    {
        #region Private Fields

        /// <summary>
        /// The amount is a whole count of the currency's smallest unit. With 2 currency decimal
        /// digits, 12.34 is stored as 1234.
        /// </summary>
        long _amount;
        /// <summary>
        /// This is copied from the culture's CurrencyDecimalDigits and must change whenever the
        /// culture changes, because it fixes how _amount is scaled to and from Amount.
        /// </summary>
        int _decimalPlaces;
        /// <summary>
        /// This is null in default(Money). The Culture getter then falls back to CurrentUICulture.
        /// </summary>
        CultureInfo _culture;

        #endregion
      
        #region Constructors

        /// <summary>
        /// The constructor for the Money structure.
        /// </summary>
        /// <param name="culture">The CultureInfo structure.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if CultureInfo is null.
        /// </exception>
        public Money(CultureInfo culture)
            : this((decimal)0, culture)
        {
        }

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">The amount for this currency.</param>
        public Money(decimal amount) : this(amount, CultureInfo.CurrentUICulture) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">the amount for this currency.</param>
        public Money(double amount) : this((decimal) amount) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">The amount for this currency.</param>
        /// <param name="culture">
        /// The CultureInfo structure that indicates the currency culture.
        /// </param>
        public Money(double amount, CultureInfo culture) : this((decimal) amount, culture) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">The amount for this currency.</param>
        public Money(long amount) : this((decimal) amount) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">The amount for this currency.</param>
        /// <param name="culture">
        /// The CultureInfo structure that indicates the currency culture.
        /// </param>
        public Money(long amount, CultureInfo culture) : this((decimal) amount, culture) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">
        /// The amount for this currency as a string. This is parsable for
        /// currency using the Culture object.
        /// </param>
        public Money(string amount) : this(amount, CultureInfo.CurrentUICulture) {}

        /// <summary>
        /// A constructor for the Money structure.
        /// </summary>
        /// <param name="amount">
        /// The amount for this currency as a string. This is parsable for
        /// currency using the Culture object.
        /// </param>
        /// <param name="culture">
        /// The CultureInfo structure that indicates the currency culture.
        /// </param>
        public Money(string amount, CultureInfo culture)
        {
            // This check runs before any field is assigned, so a null culture never yields a
            // half-built value.
            if (culture == null)
                throw new ArgumentNullException();

            _culture = culture;
            _decimalPlaces = _culture.NumberFormat.CurrencyDecimalDigits;
            _amount = 0;

            // A null, empty or whitespace-only string gives a zero amount that still carries the
            // given culture.
            if (String.IsNullOrWhiteSpace(amount))
                return;

            // Spaces are stripped first, so "1 234.50" is read as "1234.50". NumberStyles.Currency
            // accepts a currency symbol, group separators, a decimal point, parentheses and a
            // sign. The given culture is passed as the format provider, so symbols and separators
            // are read with that culture's format. Unparsable text throws FormatException.
            var largeAmount = decimal.Parse(amount.Replace(" ", ""), NumberStyles.Currency, _culture);

            // Convert.ToInt64 rounds halves to even. With 2 digits, 12.345 becomes 1234.5 and then
            // 1234, and 12.355 becomes 1235.5 and then 1236. A result outside the long range
            // throws OverflowException.
            _amount = Convert.ToInt64(largeAmount * (decimal) Math.Pow(10, _decimalPlaces));
        }

        /// <summary>
        /// The constructor for the Money structure that is used by all
        /// other constructors.
        /// </summary>
        /// <param name="amount">The amount for this currency.</param>
        /// <param name="culture">
        /// The CultureInfo structure that should indicate the same currency as
        /// the amount.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the culture is null.
        /// </exception>
        public Money(decimal amount, CultureInfo culture)
        {
            if (culture == null)
                throw new ArgumentNullException();

            _culture = culture;
            _decimalPlaces = _culture.NumberFormat.
                CurrencyDecimalDigits;
            // Scaling and rounding work as for the string constructor. With 0 currency digits the
            // factor is 1, so 5.6 is stored as 6.
            _amount = Convert.ToInt64(amount *
                (decimal) Math.Pow(10, _decimalPlaces));
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// For data binding.
        /// </summary>
        [DataMember]
        public decimal Amount
        {
            // The division runs in double, and Convert.ToDecimal(double) keeps at most 15
            // significant digits. For example, 1234 with 2 digits reads back as 12.34, but raw
            // values with more digits come back rounded.
            get { return Convert.ToDecimal(_amount / Math.Pow(10, _decimalPlaces)); }
            set
            {
                try
                {
                    // This scales by the digits of Culture, which a default Money takes from the
                    // getter's fallback, so if the culture is also changing, set it before Amount.
                    // A data contract without Order sets members alphabetically, which puts Amount
                    // before AmountBaseCurrency, so the raw value set afterwards is what remains.
                    _decimalPlaces = Culture.NumberFormat.CurrencyDecimalDigits;
                    _amount = Convert.ToInt64(value * (decimal) Math.Pow(10, _decimalPlaces));
                }
                catch
                {
                    // Overflow or any other conversion failure is reported as ArgumentException,
                    // and the original exception is not kept.
                    throw new ArgumentException();
                }
            }
        }

        /// <summary>
        /// For data binding.
        /// </summary>
        [DataMember]
        public CultureInfo Culture
        {
            get
            {
                // _decimalPlaces is not touched here, so a default instance keeps scaling by 10^0
                // until Culture or Amount is set.
                if (_culture == null)
                    _culture = CultureInfo.CurrentUICulture;

                return _culture;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                //  if Culture is neutral then use the invariant Culture currency information
                if (value.IsNeutralCulture == true)
                    _culture = CultureInfo.InvariantCulture;
                else
                    _culture = value;

                //  update money culture info. 
                _decimalPlaces = _culture.NumberFormat.CurrencyDecimalDigits;
            }
        }

        /// <summary>
        /// For data binding.
        /// </summary>
        [DataMember]
        public long AmountBaseCurrency
        {
            // This is the raw count of smallest units, with no scaling or rounding. With 2 digits,
            // 1234 means 12.34.
            get { return _amount; }
            set 
            {
                try
                {
                    _amount = Convert.ToInt64(value);
                }
                catch
                {
                    throw new ArgumentException();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a string representation of the currency object.
        /// </summary>
        /// <returns>
        /// the string representation of this currency object.
        /// </returns>
        public override string ToString()
        {
            // The "C" format rounds to the culture's currency digits and uses its currency symbol
            // and negative pattern.
            return Amount.ToString("C", _culture);
        }


        /// <summary>
        /// Override Object.Equals
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (!(obj is Money)) return false;
            Money money = (Money) obj;
            // Equality needs both the same raw units and equal CultureInfo. So 10.00 under "en-GB"
            // and 10.00 under "en-US" are not equal.
            return Culture.Equals(money.Culture) &&
                AmountBaseCurrency == money.AmountBaseCurrency;
        }

        /// <summary>
        /// Override Object.GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // The hash combines the same two parts that Equals(object) compares.
            return _amount.GetHashCode() ^ _culture.GetHashCode();
        }

        /// <summary>
        /// Override operator +
        /// </summary>
        public static Money operator +(Money money, decimal value)
        {
            NullArgumentCheck(money);

            // The sum is rebuilt through the decimal constructor, so it is rounded to the
            // culture's digits. For example, 10.00 + 0.005 gives 1000.5 units, which rounds to
            // 1000.
            return new Money(money.Amount + value, money.Culture);
        }

        /// <summary>
        /// Override operator +
        /// </summary>
        public static Money operator +(Money money, double value)
        {
            return money + (decimal) value;
        }

        /// <summary>
        /// Override operator +
        /// </summary>
        public static Money operator +(Money money, long value)
        {
            return money + (decimal) value;
        }

        /// <summary>
        /// Override operator +
        /// </summary>
        public static Money operator +(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            // The result always takes money1's culture.
            return new Money(money1.Amount + money2.Amount, money1.Culture);
        }

        /// <summary>
        /// Adds the amount specified in base currency to the existing amount.
        /// </summary>
        /// <param name="amount">the amount in base currency to be added</param>
        public void AddBaseCurrency(long amount)
        {
            // This adds raw units, so 1050 + 25 gives 1075, or 10.50 + 0.25 with 2 digits.
            // Overflow wraps unless the code is compiled as checked.
            _amount += amount;
        }

        /// <summary>
        /// Adds another Money structure to this one after checking their currency.
        /// </summary>
        public void Add(Money money)
        {
            NullArgumentCheck(money);

            CompareCurrencyCulture(this, money);

            // Raw units are added directly, so no rounding occurs.
            _amount += money._amount;
        }

        /// <summary>
        /// Override operator -
        /// </summary>
        public static Money operator -(Money money, decimal amount)
        {
            NullArgumentCheck(money);

            return new Money(money.Amount - amount,
                money.Culture);
        }

        /// <summary>
        /// Override operator -
        /// </summary>
        public static Money operator -(Money money, long amount)
        {
            NullArgumentCheck(money);

            return money - (decimal) amount;
        }

        /// <summary>
        /// Override operator -
        /// </summary>
        public static Money operator -(Money money, double amount)
        {
            NullArgumentCheck(money);

            return money - (decimal) amount;
        }

        /// <summary>
        /// Override operator -
        /// </summary>
        public static Money operator -(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            return new Money(money1.Amount - money2.Amount, money1.Culture);
        }

        /// <summary>
        /// Subtracts the amount specified in base currency from the existing amount.
        /// </summary>
        /// <param name="amount">the amount in base currency to be subtracted</param>
        public void SubtractBaseCurrency(long amount)
        {
            // Raw units are subtracted, with the same wrapping on overflow as AddBaseCurrency.
            _amount -= amount;
        }

        /// <summary>
        /// Subtracts another Money structure from this one after
        /// checking their currency.
        /// </summary>
        public void Subtract(Money money)
        {
            NullArgumentCheck(money);

            CompareCurrencyCulture(this, money);

            _amount -= money._amount;
        }

        /// <summary>
        /// Override operator *
        /// </summary>
        public static Money operator *(Money money, long value)
        {
            return money * (decimal) value;
        }

        /// <summary>
        /// Override operator *
        /// </summary>
        public static Money operator *(Money money, double value)
        {
            return money * (decimal) value;
        }

        /// <summary>
        /// Override operator *
        /// </summary>
        public static Money operator *(Money money, decimal value)
        {
            NullArgumentCheck(money);

            // The product is rounded to the culture's digits. For example, 10.00 * 0.333 gives
            // 3.33.
            return new Money(money.Amount * value, money.Culture);
        }

        /// <summary>
        /// Override operator *. Arguments can be merely used to compare cultures. 
        /// </summary>
        public static Money operator *(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

			CompareCurrencyCulture(money1, money2);

			// The decimal amounts are multiplied, not the raw units. For example, 2.50 * 3.00
			// gives 7.50, not 75000 units.
			return new Money(money1.Amount * money2.Amount, money1.Culture);
        }

        /// <summary>
        /// Multiplies by another Money object after checking the currency.
        /// </summary>
        public void Multiply(Money money)
        {
            // Like the other mutating methods, this changes only the Money it is called on.
            // Calling it on a copy, such as a value read from a list indexer, leaves the stored
            // value unchanged.
            _amount = (this * money)._amount;
        }

        /// <summary>
        /// Mutiplies by the amount provided in base currency (e.g. Cents or Pence).
        /// </summary>
        /// <remarks>
        /// The amount is multiplied by the Money value, not Money.AmountBaseCurrency. 
        /// </remarks>
        /// <param name="amount">The value the money amount should be multiplied by to return an amount.</param>
        public void MultiplyBaseCurrency(long amount)
        {
            // The long is read as smallest units of this culture. With 2 digits, 250 means 2.50,
            // so 4.00 multiplied by 250 gives 10.00.
            _amount = (this * MoneyFromBaseCurrency(amount, Culture))._amount;
        }

        /// <summary>
        /// Override operator /
        /// </summary>
        /// <exception cref="System.DivideByZeroException">
        /// Thrown when amount provided is zero.
        /// </exception>
        public static Money operator /(Money money, long amount)
        {

            return money / (decimal) amount;

        }

        /// <summary>
        /// Override operator /
        /// </summary>
        /// <exception cref="System.DivideByZeroException">
        /// Thrown when amount provided is zero.
        /// </exception>
        public static Money operator /(Money money, double amount)
        {
            return money / (decimal) amount;
        }

        /// <summary>
        /// Override operator /
        /// </summary>
        /// <exception cref="System.DivideByZeroException">
        /// Thrown when amount provided is zero.
        /// </exception>
        public static Money operator /(Money money, decimal amount)
        {
            NullArgumentCheck(money);

            if (amount == (decimal)0)
                throw new DivideByZeroException(
                    "Money Divide - Amount cannot be zero");

            // The quotient is rounded to the culture's digits. For example, 10.00 / 3 gives 333
            // units, which is 3.33.
            return new Money(money.Amount / amount,
                money.Culture);
        }

        /// <summary>
        /// Override operator /
        /// </summary>
        /// <exception cref="System.DivideByZeroException">
        /// Thrown when money accessed is zero.
        /// </exception>
        public static Money operator /(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            if (money2.Amount == (decimal)0)
                throw new DivideByZeroException(
                    "Money Divide - Amount cannot be zero");

            // The amounts are divided, so 10.00 / 2.50 gives 4, which is stored as 4.00 in
            // money1's culture.
            return new Money(money1.Amount / money2.Amount, money1.Culture);
        }

        /// <summary>
        /// Divides by another Money object after checking the currency.
        /// </summary>
        public void Divide(Money money)
        {
            _amount = (this / money)._amount;
        }

        /// <summary>
        /// Divides by the amount provided in base currenycy.
        /// </summary>
        /// <exception cref="System.DivideByZeroException">
        /// Thrown when amount is zero.
        /// </exception>
        public void DivideBaseCurrency(long amount)
        {
            // The raw count is checked before the divisor is built, so zero never reaches the
            // division.
            if (amount == 0)
                throw new DivideByZeroException(
                    "Money Divide - Amount cannot be zero");

            // The divisor is built with this instance's digits. With 2 digits, 250 means 2.50,
            // and 10.00 divided by it gives 4.00.
            _amount = (this / MoneyFromBaseCurrency(amount, Culture))._amount;
        }

        /// <summary>
        /// Override operator ==
        /// </summary>
        public static bool operator ==(Money money1, Money money2)
        {
            if (ReferenceEquals(money1, null) &&
                ReferenceEquals(money2, null))
                return true;

            if(ReferenceEquals(money1, null) ||
                ReferenceEquals(money2, null))
                return false;

            return money1.Equals(money2);
        }

        /// <summary>
        /// Override operator !=
        /// </summary>
        public static bool operator !=(Money money1, Money money2)
        {
            return !(money1 == money2);
        }

        /// <summary>
        /// Override operator <
        /// </summary>
        public static bool operator <(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            // Raw units are compared directly, with no conversion to decimal and no rounding.
            return money1._amount < money2._amount;
        }

        /// <summary>
        /// Override operator <=
        /// </summary>
        public static bool operator <=(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            return money1._amount <= money2._amount;
        }

        /// <summary>
        /// Override operator >
        /// </summary>
        public static bool operator >(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            return money1._amount > money2._amount;
        }

        /// <summary>
        /// Override operator >=
        /// </summary>
        public static bool operator >=(Money money1, Money money2)
        {
            NullArgumentCheckOr(money1, money2);

            CompareCurrencyCulture(money1, money2);

            return money1._amount >= money2._amount;
        }

        /// <summary>
        /// Creates a Money structure from an amount given in the base currency.
        /// </summary>
        public static Money MoneyFromBaseCurrency(long amount)
        {
            // The constructor runs first and sets the culture and digit count. The initializer
            // then overwrites _amount with the raw count, skipping the scaling. For example, 1234
            // becomes 12.34 with 2 digits.
            return new Money(0L, CultureInfo.CurrentUICulture) {_amount = amount};
        }

        /// <summary>
        /// Creates a Money structure from an amount given in the
        /// specified currency's base currency.
        /// </summary>
        public static Money MoneyFromBaseCurrency(long amount, CultureInfo culture)
        {
            // This works the same way with the given culture. A null culture throws
            // ArgumentNullException from the constructor.
            return new Money(0L, culture) {_amount = amount};
        }

        #region Cast Operators

        /// <summary>
        /// Override implicit convert long to Money
        /// </summary>
        public static implicit operator Money(long amount)
        {
            // Implicit conversions always use CurrentUICulture, so a literal's scaling and
            // currency follow the thread's UI culture.
            return new Money(amount);
        }

        /// <summary>
        /// Override implicit convert double to Money
        /// </summary>
        public static implicit operator Money(double amount)
        {
            // Casting double to decimal keeps at most 15 significant digits before scaling and
            // rounding.
            return new Money(amount);
        }

        /// <summary>
        /// Override implicit convert decimal to Money
        /// </summary>
        public static implicit operator Money(decimal amount)
        {
            return new Money(amount);
        }

        /// <summary>
        /// Override implicit convert string to Money
        /// </summary>
        public static implicit operator Money(string amountString)
        {
            // A null or blank string gives zero. Unparsable text throws FormatException from what
            // looks like a plain assignment.
            return new Money(amountString);
        }

        #endregion

        #region Interface Methods

        #region IEquatable<Money> Members

        /// <summary>
        /// Overides the standard Equals implementation for increased performance
        /// </summary>
        /// <param name="money">The object for comparison with this Money object</param>
        /// <returns>A boolean indicator of the equality of the two objects</returns>
        public bool Equals(Money money)
        {
            // This compares the scaled decimal Amount, while Equals(object) compares raw units.
            if (Amount == money.Amount &&
                Culture.Equals(money.Culture))
                return true;
            else
                return false;
        }

        #endregion

        #region IComparable Members
        
        /// <summary>
        /// This Method implements the IComparable interface for a standard Money type.
        /// </summary>
        /// <param name="obj">
        /// The first argument in the comparison, of type Object.
        /// </param>
        /// <returns>
        /// An integer indicating the result of the comparison. 
        /// </returns>
        public int CompareTo(Object obj)
        {
            // Only an exact Money is accepted, and it is unboxed and compared by amount. Any other
            // type throws ArgumentException.
            if (obj.GetType().Equals(this.GetType()))
                return this.CompareTo((Money) obj);
            else
                throw new ArgumentException("Money Compare - Compared object not of type Money");
        }

        #endregion

        #region IComparable<Money> Members

        /// <summary>
        /// This method overload sorts sorts two instances of Money floats and
        /// compares their value using the generic CompareTo method.
        /// </summary>
        /// <param name="money">Money object to be compared to this object.</param>
        /// <returns>
        /// An integer where:
        /// <list type="number">
        ///      <listheader>
        ///       <term>Value</term>
        ///       <description>Meaning</description>
        ///      </listheader>
        ///      <item>
        ///       <description>1</description>
        ///       <description>This Object is greater than obj.</description>
        ///      </item>
        ///      <item>
        ///       <description>0</description>
        ///       <description>This Object is equal to obj.</description>
        ///      </item>
        ///      <item>
        ///       <description>-1</description>
        ///       <description>This object is less than obj.</description>
        ///      </item>
        /// </list>
        /// </returns>
        public int CompareTo(Money money)
        {
            CompareCurrencyCulture(this, money);

            // The result is always exactly -1, 0 or 1.
            if (this.Amount < money.Amount)
                return -1;
            else if(this.Amount == money.Amount)
                return 0;
            else
                return 1;
        }

        #endregion

        #endregion

        #endregion

        #region HelperMethods

        private static void CompareCurrencyCulture(Money money1, Money money2)
        {
            if (money1.Culture != null)
                if (money2.Culture != null)
                    return;
        }

        private static void NullArgumentCheck(Money money)
        {
            if (ReferenceEquals(money, null))
                throw new ArgumentNullException();
        }

        private static void NullArgumentCheckOr(Money money1, Money money2)
        {
            if (ReferenceEquals(money1, null))
                throw new ArgumentNullException();
            if (ReferenceEquals(money2, null))
                throw new ArgumentNullException();
        }

        #endregion

        #region IConvertible

        public TypeCode GetTypeCode()
        {
            // The IConvertible members below convert from Amount, the scaled decimal, never from
            // the raw unit count.
            return TypeCode.Object;
        }

        public Boolean ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public Byte ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public Char ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public Decimal ToDecimal(IFormatProvider provider)
        {
            return Amount;
        }

        public Double ToDouble(IFormatProvider provider)
        {
            return (Double)Amount;
        }

        public Int16 ToInt16(IFormatProvider provider)
        {
            // Decimal-to-integer casts drop the fraction and throw OverflowException when out of
            // range. For example, 12.99 becomes 12, while -1.50 cast to an unsigned type throws.
            return (Int16)Amount;
        }

        public Int32 ToInt32(IFormatProvider provider)
        {
            return (Int32)Amount;
        }

        public Int64 ToInt64(IFormatProvider provider)
        {
            return (Int64)Amount;
        }

        public SByte ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public Single ToSingle(IFormatProvider provider)
        {
            return (Single)Amount;
        }

        public String ToString(IFormatProvider provider)
        {
            // The provider is ignored, and the text is always formatted with this value's own
            // culture.
            return ToString();
        }

        public Object ToType(Type conversionType, IFormatProvider provider)
        {
            throw new InvalidCastException(); // Invalid cast.
        }

        public UInt16 ToUInt16(IFormatProvider provider)
        {
            return (UInt16)Amount;
        }

        public UInt32 ToUInt32(IFormatProvider provider)
        {
            return (UInt32)Amount;
        }

        public UInt64 ToUInt64(IFormatProvider provider)
        {
            return (UInt64)Amount;
        }

        #endregion
    }
}
