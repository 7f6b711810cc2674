/*
 * Presents the Layout of the 808D Advanced filter model as an enum option that is always on and
 * always shown. The getter reads the handler's live model. The setter writes the chosen Layout
 * into that model and then completes a transaction with it, so every change reaches the update
 * handler.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options
{
    internal class LayoutOption : EnumOption<Layout>
    {
        private readonly IUpdateHandler _updateHandler;

        public LayoutOption(ILocalizationService localizationService, IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        public override bool Visible => true;

        protected override string HeaderId => "Sinumerik.MotionControl.Layout.Header";

        protected override Layout GetValue()
        {
            // Reads on every call and caches nothing, so the value shown follows any change made
            // to the model elsewhere.
            return _updateHandler.GetFilterModel808DA().Layout;
        }

        protected override void SetValue(Layout value)
        {
            var model = _updateHandler.GetFilterModel808DA();
            model.Layout = value;
            // Commits the edited model, and it must follow the assignment so the handler receives
            // the new Layout.
            _updateHandler.TransactionCompleted(model);
        }
    }

}
