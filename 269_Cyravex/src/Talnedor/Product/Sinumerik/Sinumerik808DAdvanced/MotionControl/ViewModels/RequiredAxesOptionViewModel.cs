/*
 * Guards changes to the required axes that could affect already chosen software.
 * WouldChangeSoftware decides whether a new value matters. If it does, the user must accept a
 * popup before the change goes ahead. On acceptance the setter writes RequiredAxes into the model,
 * removes surplus software when a PPU is selected and commits a single transaction. If the user
 * refuses, it asks the handler to revert the changes.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels
{
    internal class RequiredAxesOptionViewModel : IntegerOptionViewModel
    {
        private readonly ISinumerik808DataProvider _dataProvider;
        private readonly IUpdateHandler _updateHandler;
        private readonly ISinumerikPopupService _popupService;
        private readonly ISoftwareFilterLoader _softwareFilterLoader;

        public RequiredAxesOptionViewModel(IUpdateHandler updateHandler, ILocalizationService localizationService, ISinumerikPopupService popupService, ISinumerik808DataProvider dataProvider, ISoftwareFilterLoader softwareFilterLoader) : base(new RequiredAxesOption(localizationService, updateHandler), updateHandler)
        {
            _updateHandler = updateHandler;
            _popupService = popupService;
            _dataProvider = dataProvider;
            _softwareFilterLoader = softwareFilterLoader;
        }

        public override int Value
        {
            get => base.Value;
            set
            {
                // An equal value is ignored, so no popup appears and nothing is committed.
                if (Value == value) return;

                if (CheckForSoftwareChanges(value))
                {
                    var model = _updateHandler.GetFilterModel808DA();
                    // Writes the model directly instead of going through the base setter, so the
                    // software removal and the axis change go out together in one transaction.
                    model.RequiredAxes = value;

                    RemoveSoftware(model);
                    UpdateHandler.TransactionCompleted(model);
                }
                else
                {
                    // A refused acknowledgement leaves RequiredAxes untouched and asks the handler
                    // to revert.
                    UpdateHandler.RevertChanges();
                }
            }
        }

        private bool CheckForSoftwareChanges(int value)
        {
            // Values that cannot change the software skip the prompt and count as accepted.
            if (!WouldChangeSoftware(value)) return true;

            return _popupService.RequestAxisChangeAcknowledgement();
        }

        private void RemoveSoftware(FilterSoftwareModel808DA model)
        {
            // Without a selected PPU there is no software list to trim.
            if (model.SelectedPpu == null) return;

            var softwareList = new SoftwareList(_dataProvider, _softwareFilterLoader, model);
            softwareList.RemoveSurplusSoftware(model);
        }

        private bool WouldChangeSoftware(int value)
        {
            var model = _updateHandler.GetFilterModel808DA();
            if (model.SelectedPpu == null) return false;
            if (model.RequiredAxes == value) return false;

            // The maximum is computed from the model before the new value is stored.
            var totalAxisCount = _dataProvider.MaximumTotalAxisCount(model);
            // If the maximum total does not exceed the PPU's basic axis count, a change cannot
            // affect software. Example: basic 3 and total 3 returns false.
            if (totalAxisCount <= _dataProvider.BasicAxisCount(model.SelectedPpu)) return false;

            if (value == 0) return false;

            // Example: basic 3 and total 5, with value 4, gives 4 <= 5, which is true, so the user
            // is prompted. With value 6, 6 <= 5 is false and there is no prompt.
            return value <= totalAxisCount;
        }
    }
}
