/*
 * Offers the PPU selection of the 808D Advanced filter model as a string list option. The choices
 * come from the data provider's Ppus. The current value is the model's SelectedPpu, which other
 * code treats as possibly null. Setting a value stores the string in SelectedPpu and completes a
 * transaction with the model.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options
{
    internal class PpuOption : Core.Structure.ListOption
    {
        private readonly ISinumerik808DataProvider _provider;
        private readonly IUpdateHandler _updateHandler;

        public PpuOption(ILocalizationService localizationService, ISinumerik808DataProvider provider, IUpdateHandler updateHandler) : base(localizationService)
        {
            _provider = provider;
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        /// <summary>
        /// This option supplies no header id of its own.
        /// </summary>
        protected override string HeaderId => string.Empty;

        public override bool Visible => true;

        protected override string GetValue()
        {
            return _updateHandler.GetFilterModel808DA().SelectedPpu;
        }

        protected override IEnumerable<string> GetValues()
        {
            // The choices come from the provider, not the model, so a SelectedPpu that is missing
            // from this list is still returned by GetValue.
            return _provider.Ppus();
        }

        protected override void SetValue(string value)
        {
            var filterModel = _updateHandler.GetFilterModel808DA();
            filterModel.SelectedPpu = value;

            // The same model object that was changed is committed, so the selection reaches the
            // handler in one transaction.
            _updateHandler.TransactionCompleted(filterModel);
        }
    }
}
