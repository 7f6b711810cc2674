/*
 * Lists the optional software an area can select, based on the overall delivery mode and the
 * area's server kind. Every read of Values builds fresh entries. Each entry is bound to the area's
 * or the overall SoftwareModel, so its IsSelected state is kept in the model rather than in the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options
{
	public class OptionalSoftwareOption : Option
	{
		public override Guid Id { get; } = Guid.Parse("7C126171-056D-4AA9-8070-BA619AFCB5B6");
		private readonly AreaModel _areaModel;
		private readonly BraumatModel _braumatModel;

		public OptionalSoftwareOption(AreaModel areaModel, BraumatModel braumatModel, ILocalizationService localizationService ) : base(localizationService)
		{
			_areaModel = areaModel;
			_braumatModel = braumatModel;
		}

		protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Software.OptionalSoftwareComponentsText";
		/// <summary>
		/// Re-runs the iterator on each access, so Visible and any later enumeration each build
		/// their own OptionalSoftware objects.
		/// </summary>
		public IEnumerable<OptionalSoftware> Values => GetSoftware().Where( s => s.Count > 0 );
		/// <summary>
		/// False when the delivery mode is neither Dvd nor Download, because the switch then yields
		/// nothing.
		/// </summary>
		public override bool Visible => Values.Any();

		private IEnumerable<OptionalSoftware> GetSoftware()
		{
			ServerKind serverKind = this._areaModel.InfrastructureModel.ServerKind;
			// Redundant areas get a count of 2 for per-area entries and other kinds get 1; global
			// entries stay at 1.
			int count = this._areaModel.InfrastructureModel.ServerKind == ServerKind.Redundant ? 2 : 1;
			switch ( this._braumatModel.DeliveryMode )
			{
				case DeliveryMode.Dvd:
					if ( serverKind == ServerKind.Redundant || serverKind == ServerKind.Standard ) // only Standard and Redundant get an archiveserver
						yield return new OptionalSoftware("6DL5210-1DX28-2YB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1FX28-2YB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					// Global entries use the overall model's SoftwareModel, so their selection is
					// kept once there rather than per area.
					yield return new OptionalSoftware("6DL5210-1GX28-2YB0", 1, this._braumatModel.SoftwareModel, true, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1JX28-2YB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1KX28-2YB0", 1, this._braumatModel.SoftwareModel, true, LocalizationService);
					break;
				// Same set of entries and counts as Dvd, differing only in the Mlfb strings.
				case DeliveryMode.Download:
					if ( serverKind == ServerKind.Redundant || serverKind == ServerKind.Standard ) // only Standard and Redundant get an archiveserver
						yield return new OptionalSoftware("6DL5210-1DX28-2DB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1FX28-2DB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1GX28-2DB0", 1, this._braumatModel.SoftwareModel, true, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1JX28-2DB0", count, this._areaModel.SoftwareModel, false, LocalizationService);
					yield return new OptionalSoftware("6DL5210-1KX28-2DB0", 1, this._braumatModel.SoftwareModel, true, LocalizationService);
					break;
			}
		}
	}
}
