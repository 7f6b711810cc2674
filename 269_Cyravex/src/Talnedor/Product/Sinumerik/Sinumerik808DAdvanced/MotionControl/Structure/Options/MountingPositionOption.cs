/*
 * Binds the MountingPosition of the 808D Advanced filter model to an enum option that is always
 * enabled and visible. The option keeps no value of its own. It reads from the update handler's
 * current filter model, and on write it sets the field and passes the same model to
 * TransactionCompleted to commit the change.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options
{
    internal class MountingPositionOption : EnumOption<MountingPosition>
    {
        private readonly IUpdateHandler _updateHandler;

        public MountingPositionOption(ILocalizationService localizationService, IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        protected override string HeaderId => "Sinumerik.MotionControl.MountingPosition.Header";

        public override bool Visible => true;

        protected override MountingPosition GetValue()
        {
            // Reads the live model each time, so the option never shows a stale position.
            return _updateHandler.GetFilterModel808DA().MountingPosition;
        }

        protected override void SetValue(MountingPosition value)
        {
            var model = _updateHandler.GetFilterModel808DA();
            model.MountingPosition = value;
            // The change becomes a completed transaction only through this call; without it the
            // field would change on the model with no transaction.
            _updateHandler.TransactionCompleted(model);
        }
    }
}
