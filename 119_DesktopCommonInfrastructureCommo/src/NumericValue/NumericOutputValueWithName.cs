using System.Windows;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.Commons.NumericValue
{
    /// <summary>
    /// Represents a name number pair volatile class to simplify some object structures
    /// </summary>
    public sealed class NumericOutputValueWithName
    {
        #region Construction/Deconstruction

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValueWithName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fixUnitId">The unit id.</param>
        /// <param name="isBold">if set to <c>true</c> [is bold].</param>
        public NumericOutputValueWithName(
                                          string name,
                                          double? domainValue,
                                          UnitGroupId unitGroupId,
                                          UnitId fixUnitId,
                                          bool isBold)
        {
            Name = name;
            // A null value resets the unit group to NotDefined. With a null fallback, the row then
            // shows an empty value and the not-available unit.
            Value = new NumericOutputValue(domainValue, unitGroupId, null, fixUnitId);

            // The bold flag maps directly to the WPF font weight used for display.
            FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValueWithName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fixUnitId">The unit id.</param>
        /// <param name="isBold">if set to <c>true</c> [is bold].</param>
        /// <param name="infoTooltip">The info tooltip.</param>
        public NumericOutputValueWithName(
                                          string name,
                                          double? domainValue,
                                          UnitGroupId unitGroupId,
                                          UnitId fixUnitId,
                                          bool isBold,
                                          string infoTooltip)
                                          : this(name, domainValue, unitGroupId, fixUnitId, isBold)
        {
            // Only this constructor sets InfoTooltip. The others leave it null.
            InfoTooltip = infoTooltip;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValueWithName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isBold">Property value be in bold if this be true</param>
        public NumericOutputValueWithName(string name, bool isBold)
        {
            Name = name;
            // An empty-string fallback with no unit group takes the fallback branch of ToString,
            // so the row shows blank text instead of the not-available unit.
            Value = new NumericOutputValue(default(double?), UnitGroupId.NotDefined, "");

            FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValueWithName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fixUnitId">The unit id.</param>
        /// <param name="fixDecimalPlaces">The fixamount of decimal places</param>
        /// <param name="isBold">if set to <c>true</c> [is bold].</param>
        public NumericOutputValueWithName(
                                          string name,
                                          double? domainValue,
                                          UnitGroupId unitGroupId,
                                          UnitId fixUnitId,
                                          long fixDecimalPlaces,
                                          bool isBold)
        {
            Name = name;
            // Fixed decimal places apply here. A null value gives an empty value with
            // "ID_NotAvailable" as the unit.
            Value = new NumericOutputValue(domainValue, fixDecimalPlaces, unitGroupId, null, fixUnitId);

            FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
        }

        #endregion Construction/Deconstruction

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; }

        /// <summary>
        /// Optional text that should be shown for the name object as tooltip
        /// </summary>
        public string InfoTooltip { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public NumericOutputValue Value { get; }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        /// <value>
        /// The font weight.
        /// </value>
        public FontWeight FontWeight { get; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Create an Instance for cable-length with default unitGroupID, decimalPlaces and unitId.
        /// </summary>
        /// <returns>A <see cref="NumericOutputValueWithName"/>.</returns>
        public static NumericOutputValueWithName CreateInstanceForCableLength(string name, double? value, bool isBold)
        {
            // These are the same defaults as NumericOutputValue.CreateInstanceForCableLength:
            // length group, centimetres and 2 decimal places.
            return new NumericOutputValueWithName(name, value, UnitGroupId.Length, UnitId.Cmeters, 2, isBold);
        }
        #endregion
    }
}
