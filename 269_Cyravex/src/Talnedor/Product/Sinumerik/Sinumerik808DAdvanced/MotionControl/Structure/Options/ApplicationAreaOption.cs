/*
 * Exposes the ApplicationArea of the 808D Advanced filter model as an enum option that is always
 * enabled and always visible. Reads go straight to the handler's current filter model. Writes
 * change that model and then pass it to TransactionCompleted, so the option holds no copy of the
 * value itself.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options
{
    internal class ApplicationAreaOption : EnumOption<ApplicationArea>
    {
        /// <summary>
        /// This is the only source of state, and both reads and writes go through its filter model.
        /// </summary>
        private readonly IUpdateHandler _updateHandler;

        public ApplicationAreaOption(ILocalizationService localizationService, IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        public override bool Visible => true;

        protected override string HeaderId => "Sinumerik.MotionControl.ApplicationArea.Header";

        protected override ApplicationArea GetValue()
        {
            return _updateHandler.GetFilterModel808DA().ApplicationArea;
        }

        protected override void SetValue(ApplicationArea value)
        {
            var model = _updateHandler.GetFilterModel808DA();
            model.ApplicationArea = value;

            // The assignment alone changes only the model object; passing the model to
            // TransactionCompleted is the step that hands the edit back to the update handler.
            _updateHandler.TransactionCompleted(model);
        }
    }
}
