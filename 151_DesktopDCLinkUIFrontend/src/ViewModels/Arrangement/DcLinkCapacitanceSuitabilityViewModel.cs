/*
 * Shows a three-row suitability table for the DC link capacitance: required capacitance, DC link
 * capacitance and the number of selected capacitor modules. Each row carries a value, a limit, a
 * unit key and a result icon. The view model owns a DcLinkCapacitanceSuitabilityController built
 * from the change observer and DC link, and rebuilds the rows whenever that controller raises
 * OnValidationStateChanged. Initialize must be called before any rows appear, and Deinitialize
 * detaches the handler and shuts the controller down.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.Arrangement;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class DcLinkCapacitanceSuitabilityViewModel : SuitabilityViewModelBase
    {
        private readonly DcLinkCapacitanceSuitabilityController _suitabilityController;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IUnitGlobalization _unitGlobalization;

        public DcLinkCapacitanceSuitabilityViewModel(IChangeObserver changeObserver, IDCLink dcLink, ISizerDesktopGlobalization globalization, IUnitGlobalization unitGlobalization) : base(globalization)
        {
            _globalization = globalization;
            _unitGlobalization = unitGlobalization;
            _suitabilityController = new DcLinkCapacitanceSuitabilityController(changeObserver, dcLink);
        }

        public void Initialize()
        {
            // Subscribing before the controller's own Initialize means a state change raised
            // during its setup still reaches UpdateSuitability.
            _suitabilityController.OnValidationStateChanged += OnValidationStateChanged;
            _suitabilityController.Initialize();
            base.Initialize();

            // Builds the first rows right away instead of waiting for the first change event.
            UpdateSuitability();
        }

        public void Deinitialize()
        {
            // Unsubscribing first keeps a late event from the shutting-down controller from
            // rebuilding the rows.
            _suitabilityController.OnValidationStateChanged -= OnValidationStateChanged;
            _suitabilityController.Deinitialize();
            base.Deinitialize();
        }

        private void OnValidationStateChanged(object sender, EventArgs e)
        {
            UpdateSuitability();
        }

        private void UpdateSuitability()
        {
            // These are the defaults used when any of the controller's values, limits or
            // validation results is missing: empty text with an Error icon on every row.
            var requiredCapacitance = string.Empty;
            var requiredCapacitanceLimit = string.Empty;
            var requiredCapacitanceResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

            var dcLinkCapacitance = string.Empty;
            var dcLinkCapacitanceLimit = string.Empty;
            var dcLinkCapacitanceResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

            var capacitorModules = string.Empty;
            var capacitorModulesLimit = string.Empty;
            var capacitorModulesResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

            // While a calculation is pending, the current rows are only flagged as pending and
            // kept as they are. Nothing is rebuilt, and BusyIndicatorIsVisible is left unchanged.
            if (_suitabilityController is {IsPending: true })
            {
                foreach (var detailModel in SuitabiltyCollection)
                {
                    detailModel.IsPending = true;
                }

                return;
            }
            
            // Values are read only when values, limits and validation results all exist; otherwise
            // the empty defaults above are shown.
            if (_suitabilityController is { ValidationResults: not null, Values: not null, Limits: not null })
            {
                requiredCapacitance = GetValueOrNotAvailable(_suitabilityController.Values?.RequiredCapacitance ?? 0);
                requiredCapacitanceLimit = GetValueOrNotAvailable(_suitabilityController.Limits?.RequiredCapacitanceLimit ?? 0);
                requiredCapacitanceResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(
                    _suitabilityController.ValidationResults?.RequiredCapacitanceResult ?? ValidationResult.Error);

                dcLinkCapacitance = GetValueOrNotAvailable(_suitabilityController.Values?.DcLinkCapacitance ?? 0);
                dcLinkCapacitanceLimit = GetValueOrNotAvailable(_suitabilityController.Limits?.DcLinkCapacitanceLimit ?? 0);
                dcLinkCapacitanceResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(
                    _suitabilityController.ValidationResults?.DcLinkCapacitanceResult ?? ValidationResult.Error);

                capacitorModules = GetValueOrNotAvailable(_suitabilityController.Values?.SelectedCapacitorModules ?? 0);
                // The module limit is passed without a 0 fallback, so a missing limit arrives as
                // null and shows the not-available text.
                capacitorModulesLimit = GetValueOrNotAvailable(_suitabilityController.Limits?.SelectedCapacitorModulesLimit);
                capacitorModulesResult = new ImageProvider(Globalization).GetDimensioningIcon4Result(
                    _suitabilityController.ValidationResults?.SelectedCapacitorModulesResult ?? ValidationResult.Error);
            }
            
            BusyIndicatorIsVisible = false;
            // The rows are replaced as a whole and always in the same order, so the view sees
            // exactly three fresh entries.
            _suitabiltyCollection.Clear();
            _suitabiltyCollection.Add(new SuitabilityDetailModel(
                "Sizer_ID_DcLink_DcLinkCapacitanceSuitability_RequiredCapacitance",
                requiredCapacitance,
                requiredCapacitanceLimit,
                "ID_Capacity_MicroFarad",
                requiredCapacitanceResult));

            _suitabiltyCollection.Add(new SuitabilityDetailModel(
                "Sizer_ID_DcLink_DcLinkCapacitanceSuitability_DcLinkCapacitance",
                dcLinkCapacitance,
                dcLinkCapacitanceLimit,
                "ID_Capacity_MicroFarad",
                dcLinkCapacitanceResult));

            _suitabiltyCollection.Add(new SuitabilityDetailModel(
                "Sizer_ID_DcLink_DcLinkCapacitanceSuitability_SelectedCapacitorModules",
                capacitorModules,
                capacitorModulesLimit,
                string.Empty,
                capacitorModulesResult));

            // Raised explicitly so that bindings on SuitabiltyCollection refresh after the
            // rebuild.
            OnPropertyChanged(nameof(SuitabiltyCollection));
        }

        /// <summary>
        /// Formats capacitance text. Only a value greater than 0, compared through the Sizer
        /// significance helper, is converted to microfarad text. Null, 0 and negative values all
        /// show the translated not-available text, so a 0 fallback and a real 0 look the same.
        /// </summary>
        private string GetValueOrNotAvailable(double? value)
        {
            if (value.HasValue && Siemens.Sizer.Significance.Compare.Double.IsGreater(value.Value, 0d))
            {
                return _unitGlobalization.ConvertValueToUnit(new SZDouble(value.Value), UnitGroupId.MicroFarad, UnitId.MicroFarad).Item1;
            }

            return _globalization.GetTranslatedText("ID_NotAvailable");
        }

        /// <summary>
        /// Formats count text. Any value, including 0, is printed with ToString; only null shows
        /// the not-available text.
        /// </summary>
        private string GetValueOrNotAvailable(int? value)
        {
            if (value.HasValue)
            {
                return value.Value.ToString();
            }

            return _globalization.GetTranslatedText("ID_NotAvailable");
        }
    }
}
