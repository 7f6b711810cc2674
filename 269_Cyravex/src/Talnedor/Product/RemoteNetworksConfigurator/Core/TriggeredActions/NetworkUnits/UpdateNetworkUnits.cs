/*
 * Runs when the Braridex product units or the remote networks type change. It acts only when the
 * type option equals the product connection type and the Braridex product unit list is empty. In
 * that case it calls UpdateCount on the network unit list with a count of 0. For any other type,
 * or when Braridex rows exist, it leaves the network units as they are.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.NetworkUnits
{
	class UpdateNetworkUnits : RemoteNetworksConfiguratorTriggeredAction
	{
		private readonly RemoteNetworksFactory _remoteNetworksFactory;

		public UpdateNetworkUnits( ServiceWrapper serviceWrapper, RemoteNetworksFactory remoteNetworksFactory )
			: base( serviceWrapper )
		{ 
			_remoteNetworksFactory = remoteNetworksFactory;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "BraridexProductUnits";
				yield return "RemoteNetworksType";
			}
		}

		public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
		{
			UserSelectionConfiguratorOptionalString option = StructureHelper.GetRemoteNetworksTypeOption( model );
			UserSelectionConfiguratorList braridexProductUnits = StructureHelper.GetBraridexProductUnitsList( model );
			UserSelectionConfiguratorList networkUnits = StructureHelper.GetNetworkUnitsList( model );

			// An unset or different type returns here, so the network units are only touched for
			// the product connection type.
			if ( !option.ValueIsEqualTo("RemoteNetworksConfigurator.ConnectionType.Product") )
				return;

			// The count is 0 only when the list has no rows, so one Braridex row is enough to
			// leave the network units unchanged.
			if ( braridexProductUnits.Count < 1 )
				UserSelectionConfiguratorListHelper.UpdateCount( model, networkUnits, 0, _remoteNetworksFactory );
		}
	}
}
