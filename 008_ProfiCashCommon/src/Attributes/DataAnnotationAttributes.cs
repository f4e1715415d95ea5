namespace ProfiCash.Common.Attributes
{
    using System;
    using System.Linq;

    // Range
    /// <summary>
    /// The range attribute.
    /// </summary>
    public class RangeAttribute : System.ComponentModel.DataAnnotations.RangeAttribute
    {
        /// <summary>
        /// Gets or sets the allow null input.
        /// </summary>
        public bool AllowNullInput { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeAttribute"/> class.
        /// </summary>
        /// <param name="minimum">
        /// The minimum.
        /// </param>
        /// <param name="maximum">
        /// The maximum.
        /// </param>
        public RangeAttribute(int minimum, int maximum)
            : base(minimum, maximum)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeAttribute"/> class.
        /// </summary>
        /// <param name="minimum">
        /// The minimum.
        /// </param>
        /// <param name="maximum">
        /// The maximum.
        /// </param>
        public RangeAttribute(double minimum, double maximum)
            : base(minimum, maximum)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeAttribute"/> class.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="minimum">
        /// The minimum.
        /// </param>
        /// <param name="maximum">
        /// The maximum.
        /// </param>
        public RangeAttribute(Type type, String minimum, String maximum)
            : base(type, minimum, maximum)
        {
        }

        /// <summary>
        /// The is valid.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool IsValid(object value)
        {
            if (this.AllowNullInput)
            {
                // With AllowNullInput set, null and the empty string pass before any range check.
                // Without it, both go to the base check.
                if (value == null || value is String && string.IsNullOrEmpty(value as String))
                {
                    return true;
                }
            }

            return base.IsValid(value);
        }

        /// <summary>
        /// The format error message.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string FormatErrorMessage(String name)
        {
            // Every failure shows one fixed message whatever the field name or bounds, so name is
            // not used.
            return "Ungültiger Feldinhalt, bitte korrigieren!";
        }
    }

    // Required

    /// <summary>
    /// The required attribute.
    /// </summary>
    public class RequiredAttribute : System.ComponentModel.DataAnnotations.RequiredAttribute
    {
        /// <summary>
        /// The format error message.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string FormatErrorMessage(String name)
        {
            // The same fixed message as the other validation attributes, so the UI shows one text
            // for all of them.
            return "Ungültiger Feldinhalt, bitte korrigieren!";
        }
    }

    // MaxLength
    /// <summary>
    /// The maximum length attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MaxLengthAttribute : System.ComponentModel.DataAnnotations.MaxLengthAttribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MaxLengthAttribute"/> class.
        /// </summary>
        /// <param name="length">
        /// The length.
        /// </param>
        /// <param name="decimals">decimals</param>
        public MaxLengthAttribute(int length, int decimals = 0) : base(length)
        {
            this.Decimals = decimals;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// gets the Decimals
        /// </summary>
        public int Decimals { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Whether or not a value is correct in accordance to the configuration.
        /// </summary>
        /// <returns>
        /// true if the character length of that value does not exceed the specified maximum length and/or
        ///   if the number of after-comma-decimals does not exceed.
        /// </returns>
        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            // The match is on the simple type name, so a type from any namespace named like one of
            // these cases takes that branch.
            switch (value.GetType().Name)
            {
                case "Int16":
                case "Int32":
                case "Int64":
                case "UInt16":
                case "UInt32":
                case "UInt64":
                    // Only digit characters count toward the limit, so a sign is not counted.
                    // Example: -1234 gives 4 digits, which passes with length 4.
                    return base.IsValid(this.GetNumbersCharArray(value));
                case "Single":
                case "Double":
                case "Decimal":
                    // Splitting on both '.' and ',' handles either decimal separator from the
                    // current culture. Example: 12,345 gives "12" and "345".
                    var arr = value.ToString().Split('.', ',');
                    // The integer part is checked against the length and the fraction digits
                    // against Decimals. Example: with length 5 and Decimals 2, 123.45 passes and
                    // 1.234 fails on 3 decimals. With no separator, arr has one element and only
                    // the integer part is checked.
                    return base.IsValid(this.GetNumbersCharArray(arr[0]))
                           && ((arr.Length == 1) || (this.GetNumbersCharArray(arr[1]).Length <= this.Decimals));
                case "DateTime":
                    // A date is measured as its 8-character ddMMyyyy text, so any length below 8
                    // rejects every date.
                    return base.IsValid($"{value:ddMMyyyy}");
                default:
                    // Other types are measured by the base attribute, which counts characters for
                    // strings and elements for arrays.
                    return base.IsValid(value);
            }
        }

        /// <summary>
        /// Gets the format error message. 
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            return "Ungültiger Feldinhalt, bitte korrigieren!";
        }
        #endregion

        #region Methods

        /// <summary>
        /// gets array with all numbers, that are parsed from a string.
        /// </summary>
        protected char[] GetNumbersCharArray(object value)
        {
            // Keeps only the characters 0 to 9, so a sign, separators and spaces are dropped
            // before the length is counted.
            return (from c in value.ToString().ToCharArray() where numbers.Contains(c) select c).ToArray();
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// The numbers.
        /// </summary>
        protected static readonly char[] numbers = { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
        #endregion
    }

    // Pattern
    /// <summary>
    /// The regular expression attribute.
    /// </summary>
    public class RegularExpressionAttribute : System.ComponentModel.DataAnnotations.RegularExpressionAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegularExpressionAttribute"/> class.
        /// </summary>
        /// <param name="pattern">
        /// The pattern.
        /// </param>
        public RegularExpressionAttribute(string pattern)
            : base(pattern)
        {
        }

        /// <summary>
        /// The format error message.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string FormatErrorMessage(String name)
        {
            // The same fixed message as the other validation attributes. The pattern is not named
            // in it.
            return "Ungültiger Feldinhalt, bitte korrigieren!";
        }
    }
}
