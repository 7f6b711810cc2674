/*
 * Keeps the Braridex product unit list tied to the remote networks type. It runs on the
 * configurator, the Braridex product units and the type triggers. When no type is set, or the type
 * is anything other than the product connection type, it calls UpdateCount on the list with a
 * count of 0. Under the product connection type the list is left as it is.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.SystemPage
{
	internal class UpdateBraridexProductUnits : RemoteNetworksConfiguratorTriggeredAction
	{
		private readonly RemoteNetworksFactory _remoteNetworksFactory;

		public UpdateBraridexProductUnits( ServiceWrapper serviceWrapper, RemoteNetworksFactory remoteNetworksFactory )
			: base( serviceWrapper )
		{
			_remoteNetworksFactory = remoteNetworksFactory;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "RemoteNetworksConfigurator";
				yield return "BraridexProductUnits";
				yield return "RemoteNetworksType";
			}
		}

		public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
		{
			UserSelectionConfiguratorOptionalString option = StructureHelper.GetRemoteNetworksTypeOption( model );
			UserSelectionConfiguratorList braridexProductUnits = StructureHelper.GetBraridexProductUnitsList( model );

			// The HasValue check comes first, so ValueIsEqualTo is only reached when a type is
			// set.
			if( !option.HasValue )
			{
				UserSelectionConfiguratorListHelper.UpdateCount( model, braridexProductUnits, 0, _remoteNetworksFactory );
				return;
			}

			// Any set type other than the product connection type gets the same count of 0 as an
			// unset type.
			if( !option.ValueIsEqualTo( "RemoteNetworksConfigurator.ConnectionType.Product" ) )
				UserSelectionConfiguratorListHelper.UpdateCount( model, braridexProductUnits, 0, _remoteNetworksFactory );
		}
	}
}
