/*
 * Optional software entry whose selection state lives in a SoftwareModel's SelectedOptionalMlfbs
 * collection. Reading IsSelected checks for the Mlfb there, and writing it adds or removes the
 * Mlfb. OptionalSoftwareOption passes the overall SoftwareModel for global entries and the area's
 * SoftwareModel for the others.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
	public class OptionalSoftware : Software
	{
		private readonly SoftwareModel _softwareModel;
		private readonly ILocalizationService _localizationService;

		public OptionalSoftware( string mlfb, int count, SoftwareModel softwareModel, bool isGlobal, ILocalizationService localizationService ) : base( mlfb, count )
		{
			this._softwareModel = softwareModel;
			this.IsGlobal = isGlobal;
			this._localizationService = localizationService;
		}
		public string GlobalSoftwareInfoText => this._localizationService.GetProgramText( "Braumat.Configure.NewAreaPopup.Software.GlobalSoftwareInfo" ).Text;
		public bool IsGlobal { get; }
		public bool IsSelected
		{
			get => this._softwareModel.SelectedOptionalMlfbs.Contains( this.Mlfb );
			set
			{
				// Skipping unchanged values keeps the Mlfb from being added twice or removed when
				// absent.
				if ( value == this.IsSelected )
					return;

				if ( value ) 
					this._softwareModel.SelectedOptionalMlfbs.Add( this.Mlfb );
				else 
					this._softwareModel.SelectedOptionalMlfbs.Remove( this.Mlfb );
			}
		}
	}
}
