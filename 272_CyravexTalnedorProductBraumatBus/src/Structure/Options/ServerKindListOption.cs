/*
 * List option for choosing an area's server kind. Localization keys serve as the displayed values
 * and map to ServerKind values, which are written straight to the InfrastructureModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
    public class ServerKindListOption : ListOption
    {
        public override Guid Id { get; } = Guid.Parse("64322BAC-54AB-401E-AA69-D050C5792E04");
        private readonly InfrastructureModel _model;

        public ServerKindListOption(InfrastructureModel model, ILocalizationService localizationService) : base(localizationService)
        {
            _model = model;
        }

        /// <summary>
        /// Only three kinds are offered; Standard, which other options check for, has no entry
        /// here.
        /// </summary>
        private static readonly Dictionary<string, ServerKind> Mapping = new()
        {
            {"Braumat.Configure.NewAreaPopup.Infrastructure.ServerKind.Redundant", ServerKind.Redundant},
            {"Braumat.Configure.NewAreaPopup.Infrastructure.ServerKind.Single"   , ServerKind.Single},
            {"Braumat.Configure.NewAreaPopup.Infrastructure.ServerKind.Lean"     , ServerKind.Lean}
        };

        protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Infrastructure.ServerText";

        public override bool Visible => true;

        /// <summary>
        /// Reverse lookup by value; for a kind with no entry, such as Standard, FirstOrDefault
        /// yields a default pair whose Key is null.
        /// </summary>
        protected override string GetValue() => Mapping.FirstOrDefault( k => k.Value == this._model.ServerKind ).Key;

        protected override IEnumerable<string> GetValues() => Mapping.Keys;

        /// <summary>
        /// Throws KeyNotFoundException for a string that is not one of the mapping keys.
        /// </summary>
        protected override void SetValue( string value ) => this._model.ServerKind = Mapping[value];
    }
}
