/*
 * Get-only view model for the details panel of one connection check. All values are set once in
 * the constructor, and the computed flags tell the view which parts to show. Details appear only
 * after a check has finished without error. An optional value sits above the status line, and a
 * separator is shown when the lower value list has entries. A parameterless constructor fills
 * sample data for the designer.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using System.Collections.Generic;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public sealed class ConnectionCheckDetailsViewModel : BindableBase
    {
        #region Constructor

        public ConnectionCheckDetailsViewModel(bool isPending, bool errorOccurred, string errorText, NumericOutputValueWithName valueAboveTheTitle, ImageWithNumericOutputAndText titleWithStatus, List<NumericOutputValueWithName> valueListAboveTheLine, List<NumericOutputValueWithName> valueListBelowTheLine)
        {
            IsPending = isPending;
            ErrorOccurred = errorOccurred;
            ErrorText = errorText;
            ValueAboveTheStatusLine = valueAboveTheTitle;
            TitleWithStatus = titleWithStatus;
            ValueListAboveTheLine = valueListAboveTheLine;
            ValueListBelowTheLine = valueListBelowTheLine;
        }

        #endregion Constructor

        #region Properties

        public bool IsPending { get; }
        public bool ErrorOccurred { get; }
        public string ErrorText { get; }

        /// <summary>
        /// Example: IsPending false and ErrorOccurred true gives false; only false and false gives
        /// true.
        /// </summary>
        public bool ShowDetails
        {
            get
            {
                return !IsPending && !ErrorOccurred;
            }
        }

        public NumericOutputValueWithName ValueAboveTheStatusLine { get; }

        public bool ShowValueAboveTheStatusLine
        {
            get
            {
                // Reads Name from the constructor argument, and an empty or null name hides the
                // value. The design constructor uses string.Empty, so the value stays hidden
                // there.
                return !string.IsNullOrEmpty(ValueAboveTheStatusLine.Name);
            }
        }

        public ImageWithNumericOutputAndText TitleWithStatus { get; }
        public List<NumericOutputValueWithName> ValueListAboveTheLine { get; }
        public List<NumericOutputValueWithName> ValueListBelowTheLine { get; }

        public bool HorizontalSeparatorVisibility
        {
            get
            {
                // A null list passed to the constructor makes this getter throw
                // NullReferenceException when the view reads it.
                return ValueListBelowTheLine.Count > 0;
            }
        }

        #endregion

        #region Design Mode Constructor

        /// <summary>
        /// The error flag makes any call from code a compile error, so only the designer can create
        /// the instance, which it does by reflection.
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public ConnectionCheckDetailsViewModel()
        {
            ValueAboveTheStatusLine = NumericOutputValueWithName.CreateInstanceForCableLength(string.Empty, null, false);
            TitleWithStatus = new ImageWithNumericOutputAndText(ImageProvider.GetDimensioningImageId4Result(Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error), NumericOutputValueWithName.CreateInstanceForCableLength("Below item 2", 2, false));
            ValueListAboveTheLine = new List<NumericOutputValueWithName>() { NumericOutputValueWithName.CreateInstanceForCableLength("Above item 1", 1, false), NumericOutputValueWithName.CreateInstanceForCableLength("Above item 11", 11, false), NumericOutputValueWithName.CreateInstanceForCableLength("Above item 111", 111, false) };
            ValueListBelowTheLine = new List<NumericOutputValueWithName>() { NumericOutputValueWithName.CreateInstanceForCableLength("Below item 3", 3, false), NumericOutputValueWithName.CreateInstanceForCableLength("Below item 3333", 3333, false) };
        }

        #endregion Design Mode Constructor
    }
}
