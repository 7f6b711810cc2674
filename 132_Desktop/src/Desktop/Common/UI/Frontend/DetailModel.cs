/*
 * Holds one labelled numeric result row for display: a name, a main value and an optional second
 * value, an optional image, a pending flag and display switches. The three constructors differ in
 * which of these they fill. Properties a constructor skips keep their defaults, so ShowAtSign
 * stays false and InfoIcon stays null unless the last constructor is used.
 */
using System.Windows.Media;

using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Common.UI.Frontend
{
    public class DetailModel
    {
        public string Name { get; set; }
        public NumericOutputValue Value { get; set; }
        public NumericOutputValue AdditionalValue { get; set; }
        public ImageSource ImageSourcePath { get; set; }
        public bool IsPending { get; set; }
        public bool ShowAtSign { get; set; }

        public InfoTooltip InfoIcon { get; set; }

        /// <summary>
        /// Determines whether to display a red border around the GroupBox-header, which informs the user that the
        /// current item is not configured correctly.
        /// </summary>
        public bool ShowHighlightBorder { get; set; }

        public DetailModel(string name, NumericOutputValue value, ImageSource imageSourcePath, bool isPending)
        {
            Name = name;
            Value = value;
            AdditionalValue = null;
            ImageSourcePath = imageSourcePath;
            IsPending = isPending;
        }
   
        public DetailModel(string name, NumericOutputValue value, bool isPending)
        {
            Name = name;
            Value = value;
            AdditionalValue = null;
            ImageSourcePath = null;
            IsPending = isPending;
        }

        /// <summary>
        /// The only constructor that sets ShowAtSign and InfoIcon. A null info is replaced by an
        /// InfoTooltip built from false and two nulls, so InfoIcon is never null after this
        /// constructor.
        /// </summary>
        public DetailModel(string name, NumericOutputValue value, NumericOutputValue additionalValue, bool isPending, bool showAtSign = false, InfoTooltip info = null)
        {
            Name = name;
            Value = value;
            AdditionalValue = additionalValue;
            ImageSourcePath = null;
            IsPending = isPending;
            ShowAtSign = showAtSign;
            InfoIcon = info ?? new InfoTooltip(false, null, null);
        }
    }
}
