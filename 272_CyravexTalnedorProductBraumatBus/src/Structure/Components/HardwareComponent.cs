/*
 * Edits the hardware lists of one area's HardwareModel and serves cached views of them. Each
 * mutating method changes the model lists, then calls Update to rebuild Servers, Clients and Pcus.
 * All-in-one bundles have their own model list but appear in both the Servers and the Pcus views.
 * Calculators built over the same AreaModel give the maximum and present counts behind the CanAdd
 * and mismatch checks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Clients;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Servers;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
	public class HardwareComponent
    {
        private readonly AreaModel _areaModel;
        private readonly BundlesCalculator _bundlesCalculator;
        private readonly ClientsValuesCalculator _clientsCalculator;
        private readonly ServersValuesCalculator _serversCalculator;

		public HardwareComponent( AreaModel areaModel, ILocalizationService localizationService )
        {
            this._areaModel = areaModel;
            this._serversCalculator = new ServersValuesCalculator( areaModel );
            this._clientsCalculator = new ClientsValuesCalculator( areaModel );
            this._bundlesCalculator = new BundlesCalculator( areaModel );
			this.HardwareMode = new HardwareModeOption( areaModel, localizationService );

			// Fills the views up front, since the CanAdd checks sum over them.
			this.Update();
		}
		public IEnumerable<Hardware> Clients { get; private set; }
		public HardwareModeOption HardwareMode { get; }
		public IEnumerable<Hardware> Pcus { get; private set; }
		public IEnumerable<Hardware> Servers { get; private set; }

		public void AddClient( ArticleModel model )
		{
			this._areaModel.HardwareModel.Clients.Add( model );
			this.Update();
		}
		/// <summary>
		/// Sums Count over the entries, not the number of entries: two clients with Count 3 and 2
		/// total 5, so adding is allowed only while the maximum exceeds 5.
		/// </summary>
		public bool CanAddClient() => this.Clients.Sum( x => x.Count ) < this._clientsCalculator.GetMaxCount();
		/// <summary>
		/// Bundle counts weigh against this limit too, since Pcus includes them.
		/// </summary>
		public bool CanAddPcu() => this.Pcus.Sum( x => x.Count ) < this._bundlesCalculator.GetMaxCount();
		public bool CanAddServer() => this.Servers.Sum( x => x.Count ) < this._serversCalculator.GetMaxCount();

		public void DeleteClient( Hardware hardware )
		{
			this._areaModel.HardwareModel.Clients.Remove( hardware.ArticleModel );
			this.Update();
		}

		/// <summary>
		/// Tries the PCU list first and the bundle list only if that fails; Update runs only when
		/// something was removed.
		/// </summary>
		public void DeletePcu( Hardware hardware )
		{
			if ( this._areaModel.HardwareModel.Pcus.Remove( hardware.ArticleModel )
				|| this._areaModel.HardwareModel.AllInOneBundles.Remove( hardware.ArticleModel ) )
				this.Update();
		}

		public void DeleteServer( Hardware hardware )
		{
			if ( this._areaModel.HardwareModel.Servers.Remove( hardware.ArticleModel )
				|| this._areaModel.HardwareModel.AllInOneBundles.Remove( hardware.ArticleModel ) )
				this.Update();
		}

		/// <summary>
		/// True for any difference, too few PCUs as well as too many.
		/// </summary>
		public bool PcuCountMismatch()
		{
			int pcuCountPresent = this._bundlesCalculator.GetCount();
			int maxPcusForSetup = this._bundlesCalculator.GetMaxCount();

			return maxPcusForSetup != pcuCountPresent;
		}

		public void ReplaceClient( Hardware hardware, ArticleModel articleModel )
		{
			// The index is taken before removal so the replacement lands in the old entry's place.
			int idx = this._areaModel.HardwareModel.Clients.IndexOf( hardware.ArticleModel );
			this._areaModel.HardwareModel.Clients.Remove( hardware.ArticleModel );
			this._areaModel.HardwareModel.Clients.Insert( idx, articleModel );
			this.Update();
		}

		/// <summary>
		/// Removes oldItem from the PCU and bundle lists, noting its index in each, then inserts
		/// newItem into one of them; without oldItem the new item is appended.
		/// </summary>
		public void ReplacePcu( ArticleModel newItem, Hardware oldItem = null )
		{
			int pcuIndex = -1;
			int aioIndex = -1;

			if ( oldItem != null )
			{
				pcuIndex = this._areaModel.HardwareModel.Pcus.IndexOf( oldItem.ArticleModel );
				this._areaModel.HardwareModel.Pcus.Remove( oldItem.ArticleModel );

				aioIndex = this._areaModel.HardwareModel.AllInOneBundles.IndexOf( oldItem.ArticleModel );
				this._areaModel.HardwareModel.AllInOneBundles.Remove( oldItem.ArticleModel );
			}

			// -1 means there is no old entry in that list, so the end is used instead; e.g. a
			// bundle replaced by a plain PCU is appended to Pcus.
			if ( pcuIndex == -1 ) 
				pcuIndex = this._areaModel.HardwareModel.Pcus.Count;

			if ( aioIndex == -1 ) 
				aioIndex = this._areaModel.HardwareModel.AllInOneBundles.Count;

			// The new item's Mlfb decides its list, so a replacement can move between PCUs and
			// bundles.
			if ( Mlfbs.GetAllInOneBundles.Contains( newItem.Mlfb ) )
				this._areaModel.HardwareModel.AllInOneBundles.Insert( aioIndex, newItem );
			else
				this._areaModel.HardwareModel.Pcus.Insert( pcuIndex, newItem );

			this.Update();
		}

		/// <summary>
		/// Same steps as ReplacePcu, with Servers in place of Pcus.
		/// </summary>
		public void ReplaceServer( ArticleModel newItem, Hardware oldItem = null )
		{
			int serverIndex = -1;
			int aioIndex = -1;

			if ( oldItem != null )
			{
				serverIndex = this._areaModel.HardwareModel.Servers.IndexOf( oldItem.ArticleModel );
				this._areaModel.HardwareModel.Servers.Remove( oldItem.ArticleModel );

				aioIndex = this._areaModel.HardwareModel.AllInOneBundles.IndexOf( oldItem.ArticleModel );
				this._areaModel.HardwareModel.AllInOneBundles.Remove( oldItem.ArticleModel );
			}

			if ( serverIndex == -1 ) 
				serverIndex = this._areaModel.HardwareModel.Servers.Count;

			if ( aioIndex == -1 ) 
				aioIndex = this._areaModel.HardwareModel.AllInOneBundles.Count;

			if ( Mlfbs.GetAllInOneBundles.Contains( newItem.Mlfb ) )
				this._areaModel.HardwareModel.AllInOneBundles.Insert( aioIndex, newItem );
			else
				this._areaModel.HardwareModel.Servers.Insert( serverIndex, newItem );

			this.Update();
		}

		/// <summary>
		/// Clears the bundles too, which empties both shared views.
		/// </summary>
		public void Reset()
		{
			this._areaModel.HardwareModel.Servers.Clear();
			this._areaModel.HardwareModel.Clients.Clear();
			this._areaModel.HardwareModel.Pcus.Clear();
			this._areaModel.HardwareModel.AllInOneBundles.Clear();
			this.Update();
		}

		public bool ServersCountMismatch()
		{
			int serversCountPresent = this._serversCalculator.GetCount();
			int maxServersForSetup = this._serversCalculator.GetMaxCount();

			return maxServersForSetup != serversCountPresent;
		}

		/// <summary>
		/// ToList fixes each view at the time of the call, so changes made to the model lists
		/// elsewhere appear only after the next mutating call here.
		/// </summary>
		private void Update()
		{
			this.Servers = this._areaModel.HardwareModel.Servers.Concat( this._areaModel.HardwareModel.AllInOneBundles ).Select( s => new Hardware( s ) ).ToList();
			this.Clients = this._areaModel.HardwareModel.Clients.Select( s => new Hardware( s ) ).ToList();
			this.Pcus = this._areaModel.HardwareModel.Pcus.Concat( this._areaModel.HardwareModel.AllInOneBundles ).Select( s => new Hardware( s ) ).ToList();
		}
    }
}
