/*
 * Runs when the remote networks configurator trigger fires. It reads the remote networks option
 * from the model and takes the value list from RemoteNetworksHelper. It passes both to the base
 * SetAvailableValuesAndSelectValue, which sets what the option may hold and selects a value from
 * that list.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.SystemPage
{
	class SetRemoteNetworks : RemoteNetworksConfiguratorTriggeredAction
	{
		public SetRemoteNetworks( ServiceWrapper serviceWrapper )
			: base( serviceWrapper )
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "RemoteNetworksConfigurator";
			}
		}

		public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
		{
			UserSelectionConfiguratorOptionalString option = StructureHelper.GetRemoteNetworksOption( model );
			IEnumerable<string> networksValues = RemoteNetworksHelper.GetRemoteNetworksValues();
			SetAvailableValuesAndSelectValue( option, networksValues );
		}
	}
}
