/*
 * Exposes the model's RequiredAxes as an integer option from 0 to 6 in steps of 1. The getter and
 * setter work directly on the handler's filter model without completing a transaction; committing
 * is left to the view model that wraps the option.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options
{
    internal class RequiredAxesOption : IntegerOption
    {
        private readonly IUpdateHandler _updateHandler;

        public RequiredAxesOption(ILocalizationService localizationService, IUpdateHandler updateHandler) : base(localizationService)
        {
            _updateHandler = updateHandler;
        }

        /// <summary>
        /// Editing is disabled whenever the axis count comes from connected hardware.
        /// </summary>
        public override bool Enabled => !ValueProvidedExternally;

        protected override string HeaderId => "Sinumerik.MotionControl.RequiredAxes.Header";

        public override int Max => 6;

        public override int Min => 0;

        public override int Step => 1;

        public override int Value
        {
            get => _updateHandler.GetFilterModel808DA().RequiredAxes;
            // Writes without TransactionCompleted; IntegerOptionViewModel commits after calling
            // this.
            set => _updateHandler.GetFilterModel808DA().RequiredAxes = value;
        }

        /// <summary>
        /// Any externally connected axis marks the value as external. Example:
        /// ExternallyConnectedAxes 2 gives true, so Enabled is false.
        /// </summary>
        public override bool ValueProvidedExternally => _updateHandler.GetFilterModel808DA().ExternallyConnectedAxes > 0;

        public override bool Visible => true;
    }
}
