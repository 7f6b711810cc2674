/*
 * Shows the arrangement's total width, maximum height and maximum depth against their allowed
 * maxima as three suitability rows in millimetres, each with a result icon. Refresh is the only
 * entry point. Callers pass the pending flag, the dimension validation result and the three
 * maxima, and the rows are rebuilt unless a calculation is pending.
 */
using Siemens.Sizer.Significance;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Arrangement;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class MountingSuitabilityViewModel : SuitabilityViewModelBase
    {
        private readonly IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        public MountingSuitabilityViewModel(ISizerDesktopGlobalization globalization) : base(globalization)
        {
        }

        public void Refresh(bool arrangmentIsPending, DimensionValidationResult arrangementDimensionValidationResult,
            double? maxWidth, double? maxHeight, double? maxDepth)
        {
            // While pending, the busy indicator is shown and the existing rows are only flagged;
            // their old values stay until a later non-pending call.
            if (arrangmentIsPending)
            {
                BusyIndicatorIsVisible = true;

                foreach (var detailModel in SuitabiltyCollection)
                {
                    detailModel.IsPending = true;
                }
            }
            else
            {
                // A null validation result leaves the measured values empty and sets every icon to
                // Error.
                var balDimension = arrangementDimensionValidationResult?.FinalBoundingBox;
                BusyIndicatorIsVisible = false;
                _suitabiltyCollection.Clear();
                // A limit is hidden when that dimension's result is Error, because default gives
                // null and then empty text. A missing validation result compares unequal to Error,
                // so the passed maximum is still shown.
                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Total_Width",
                    GetValue(balDimension?.Width),
                    GetValue(arrangementDimensionValidationResult?.WidthValid == ValidationResult.Error ? default : maxWidth),
                    "ID_Length_mm",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(arrangementDimensionValidationResult?.WidthValid ?? ValidationResult.Error)));

                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Max_Height",
                    GetValue(balDimension?.Height),
                    GetValue(arrangementDimensionValidationResult?.HeightValid == ValidationResult.Error ? default : maxHeight),
                    "ID_Length_mm",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(arrangementDimensionValidationResult?.HeightValid ?? ValidationResult.Error)));

                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Max_Depth",
                    GetValue(balDimension?.Depth),
                    GetValue(arrangementDimensionValidationResult?.DepthValid == ValidationResult.Error ? default : maxDepth),
                    "ID_Length_mm",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(arrangementDimensionValidationResult?.DepthValid ?? ValidationResult.Error)));

                OnPropertyChanged(nameof(SuitabiltyCollection));
            }
        }

        /// <summary>
        /// Returns empty text for null. Otherwise the value is converted in the Length group to
        /// millimetres, and the first item of the returned pair is used as the display string.
        /// </summary>
        private string GetValue(double? value)
        {
            var resultValue = string.Empty;

            if (value.HasValue)
            {
                resultValue = _unitGlobalization.ConvertValueToUnit(new SZDouble(value.Value), UnitGroupId.Length,
                        UnitId.Millimeter)
                    .Item1;
            }

            return resultValue;
        }
    }
}
