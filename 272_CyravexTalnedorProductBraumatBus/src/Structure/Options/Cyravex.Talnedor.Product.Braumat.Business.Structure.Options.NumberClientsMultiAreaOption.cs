/*
 * Integer option for the number of multi-area clients that reads and writes the
 * InfrastructureModel directly. Its upper bound shrinks as single-area clients are added.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
    public class NumberClientsMultiAreaOption :  IntegerOption
    {
        public override Guid Id { get; } = Guid.Parse("6DF1112B-5B71-42BB-8A97-E8B1571C689A");
        private readonly InfrastructureModel _model;

        public NumberClientsMultiAreaOption(InfrastructureModel model, ILocalizationService localizationService ) : base(localizationService)
        {
            _model = model;
        }

        protected override string HeaderId  => "Braumat.Configure.NewAreaPopup.Infrastructure.MultiAreaClientsText";
        /// <summary>
        /// The bound is clamped at zero; e.g. a maximum of 10 with 4 single-area clients gives 6,
        /// and 12 single-area clients give 0 rather than -2.
        /// </summary>
        public override int Max => Math.Max(0, _model.MaxNumberOfClients - _model.NumberClientsSingleArea);
        public override int Min => 0;
        public override int Step => 1;
        public override int Value
        {
            get => _model.NumberClientsMultiArea;
            set => _model.NumberClientsMultiArea = value;
        }
        /// <summary>
        /// Shown for Redundant, Standard and Single, and hidden for any other kind, such as Lean.
        /// </summary>
        public override bool Visible => _model.ServerKind is ServerKind.Redundant or ServerKind.Standard or ServerKind.Single;
    }
}
