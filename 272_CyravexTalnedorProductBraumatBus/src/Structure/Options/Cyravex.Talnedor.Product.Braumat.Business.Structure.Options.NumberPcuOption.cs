/*
 * Integer option for an area's PCU count, stored in InfrastructureModel.NumberPcus, with its
 * bounds and visibility set by the server kind.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
    public class NumberPcuOption :  IntegerOption
    {
        public override Guid Id { get; } = Guid.Parse("C2079BFD-0BC3-4FCE-B752-5D175FF092C6");
        private readonly InfrastructureModel _model;

        public NumberPcuOption(InfrastructureModel model , ILocalizationService localizationService) : base(localizationService)
        {
            _model = model;
        }

        protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Infrastructure.PCUsText";
        /// <summary>
        /// Lean fixes the range at exactly 1, since Min and Max are both 1; other kinds allow 0 to
        /// 16.
        /// </summary>
        public override int Max => _model.ServerKind != ServerKind.Lean ? 16 : 1;
        public override int Min => _model.ServerKind == ServerKind.Lean ? 1 : 0;
        public override int Step { get; } = 1;
        public override int Value
        {
            get => _model.NumberPcus;
            set => _model.NumberPcus = value;
        }
        /// <summary>
        /// Hidden for Lean, where the count is fixed; Infrastructure.SummaryPcuCount also reports 1
        /// for Lean without reading this value.
        /// </summary>
        public override bool Visible => _model.ServerKind != ServerKind.Lean;
    }
}
