/*
 * Exposes the 828D filter model's application area as an enum option that is always enabled and
 * always visible. Reads go straight to the filter model from the update handler. Writes fetch that
 * model, change the one field and hand it back through TransactionCompleted.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class ApplicationAreaOption : EnumOption<ApplicationArea>
    {
        private readonly IUpdateHandler _updateHandler;

        public ApplicationAreaOption(ILocalizationService localizationService,
                                     IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        protected override string HeaderId => "Sinumerik.MotionControl.ApplicationArea.Header";

        public override bool Visible => true;

        protected override ApplicationArea GetValue()
        {
            return _updateHandler.GetFilterModel828D().ApplicationArea;
        }

        /// <summary>
        /// The field is assigned before TransactionCompleted, so the handler receives a model that
        /// already carries the new value.
        /// </summary>
        protected override void SetValue(ApplicationArea value)
        {
            var filterModels828D = _updateHandler.GetFilterModel828D();

            filterModels828D.ApplicationArea = value;
            _updateHandler.TransactionCompleted(filterModels828D);
        }
    }
}
