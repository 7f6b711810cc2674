/*
 * Integer option for the number of power packs, stored in
 * InfrastructureModel.NumberPowerPacksPlus12 and offered only for Lean setups.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
    public class NumberPowerPacksPlus12Option :  IntegerOption
    {
        public override Guid Id { get; } = Guid.Parse("26025F2C-9347-44A2-BD8B-9A517605EF3E");
        private readonly InfrastructureModel _model;

        public NumberPowerPacksPlus12Option(InfrastructureModel model, ILocalizationService localizationService ) : base(localizationService)
        {
            _model = model;
        }

        protected override string HeaderId  => "Braumat.Configure.NewAreaPopup.Infrastructure.PowerPacksPlus12Text";

        /// <summary>
        /// Fixed range of 0 to 3 in steps of 1, independent of server kind.
        /// </summary>
        public override int Max => 3;
        public override int Min => 0;

        public override int Step => 1;
        public override int Value
        {
            get => _model.NumberPowerPacksPlus12;
            set => _model.NumberPowerPacksPlus12 = value;
        }

        /// <summary>
        /// Only Lean shows this option, the reverse of the PCU option, so the two never appear
        /// together.
        /// </summary>
        public override bool Visible => _model.ServerKind == ServerKind.Lean;
    }
}
