/*
 * Defines the configuration page for areas over the shared BraumatModel. It holds a delivery-mode
 * option and an area-list option, supplies localized page texts, and decides whether another area
 * may be created.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class AreaPage : Page
	{
		private readonly BraumatModel _model;
		private readonly ILocalizationService _localizationService;

		public override Guid Id { get; } = Guid.Parse("E0B94FEA-B6A2-44AA-91A3-1F3A6893CBF2");
		public AreaPage( BraumatModel model, ILocalizationService localizationService )
		{
			this._model = model;
			this._localizationService = localizationService;
			this.DeliveryMode = new DeliveryModeOption( model, localizationService );
			this.Areas = new AreasListOption( model, localizationService );
		}

		public ListOption Areas { get; }
		public ListOption DeliveryMode { get; }
		public override string Description => this._localizationService.GetProgramText( "Braumat.Configure.AreasDescription" ).Text;
		public override string Header => this._localizationService.GetProgramText( "Braumat.Configure.AreasHeader" ).Text;
		public override string Title => this._localizationService.GetProgramText( "Braumat.Configure.AreasTitle" ).Text;

		/// <summary>
		/// Creating an area needs a chosen delivery mode and fewer than 16 areas; e.g. 15 areas
		/// with a known delivery mode gives true, and 16 areas gives false.
		/// </summary>
		public bool CanCreateArea() => this._model.DeliveryMode != Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator.DeliveryMode.Unknown && !this.MaxAreaCountReached();

		public bool MaxAreaCountReached() => this._model.Areas.Count >= 16;

		/// <summary>
		/// The model argument is not used; the options built in the constructor are yielded,
		/// delivery mode first.
		/// </summary>
		public override IEnumerable<Option> GetComponents( BraumatModel model )
		{
			yield return this.DeliveryMode;
			yield return this.Areas;
		}
	}
}
