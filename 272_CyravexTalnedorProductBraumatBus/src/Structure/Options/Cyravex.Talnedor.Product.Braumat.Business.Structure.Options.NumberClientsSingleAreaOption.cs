/*
 * Integer option for the number of single-area clients that reads and writes the
 * InfrastructureModel directly. Its upper bound shrinks as multi-area clients are added.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
    public class NumberClientsSingleAreaOption :  IntegerOption
    {
        public override Guid Id { get; } = Guid.Parse("98CC6337-F22F-4D08-B617-F4E2BC0B13C6");
        private readonly InfrastructureModel _model;

        public NumberClientsSingleAreaOption(InfrastructureModel model, ILocalizationService localizationService ) : base(localizationService)
        {
            _model = model;
        }

        protected override string HeaderId  => "Braumat.Configure.NewAreaPopup.Infrastructure.SingleAreaClientsText";
        /// <summary>
        /// The bound is clamped at zero; e.g. a maximum of 10 with 3 multi-area clients gives 7,
        /// and 11 multi-area clients give 0 rather than -1.
        /// </summary>
        public override int Max => Math.Max(0, _model.MaxNumberOfClients - _model.NumberClientsMultiArea);
        public override int Min => 0;
        public override int Step => 1;
        public override int Value
        {
            get => _model.NumberClientsSingleArea;
            set => _model.NumberClientsSingleArea = value;
        }
        /// <summary>
        /// Shown for Redundant, Standard and Single, and hidden for any other kind, such as Lean.
        /// </summary>
        public override bool Visible => _model.ServerKind is ServerKind.Redundant or ServerKind.Standard or ServerKind.Single;
    }
}
