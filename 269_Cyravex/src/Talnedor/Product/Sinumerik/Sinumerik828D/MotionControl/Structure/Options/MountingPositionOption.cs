/*
 * Presents the mounting position stored in the 828D filter model as an enum option that is always
 * enabled and visible. Each read asks the update handler for the current filter model. Each write
 * changes only MountingPosition and then passes the same model to TransactionCompleted.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class MountingPositionOption : EnumOption<MountingPosition>
    {
        private readonly IUpdateHandler _updateHandler;

        public MountingPositionOption(ILocalizationService localizationService,
                                      IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        public override bool Enabled => true;

        protected override string HeaderId => "Sinumerik.MotionControl.MountingPosition.Header";

        public override bool Visible => true;

        protected override MountingPosition GetValue()
        {
            return _updateHandler.GetFilterModel828D().MountingPosition;
        }

        /// <summary>
        /// Setting the field first matters, because TransactionCompleted then gets a model that
        /// already holds the chosen position.
        /// </summary>
        protected override void SetValue(MountingPosition value)
        {
            var filterModels828D = _updateHandler.GetFilterModel828D();

            filterModels828D.MountingPosition = value;
            _updateHandler.TransactionCompleted(filterModels828D);
        }
    }
}
