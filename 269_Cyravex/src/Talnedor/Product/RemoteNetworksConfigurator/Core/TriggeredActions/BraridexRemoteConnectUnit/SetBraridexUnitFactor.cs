/*
 * Runs when the Braridex product unit list changes and gives every row of that list a factor
 * value. Rows whose factor option is still unset get the option's minimum value. Rows that already
 * have a value keep it, so a factor the user chose is never overwritten here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.BraridexRemoteConnectUnit
{
	class SetBraridexUnitFactor : RemoteNetworksConfiguratorTriggeredAction
	{
		public SetBraridexUnitFactor( ServiceWrapper serviceWrapper )
			: base( serviceWrapper )
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "BraridexProductUnits";
			}
		}

		public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
		{
			UserSelectionConfiguratorList braridexUnitOptions = StructureHelper.GetBraridexProductUnitsList( model );

			UpdateRows( model, braridexUnitOptions );
		}

		private void UpdateRow( IGraph model, UserSelectionConfiguratorListElement row )
		{
			UserSelectionConfiguratorOptionalInt factorOption = StructureHelper.GetBraridexUnitFactorOption( model, row );

			// Only an unset factor is filled, so the Value later read as an article count is set
			// for each row this action visits.
			if( !factorOption.HasValue )
				factorOption.Value = factorOption.MinValue;
		}

		private void UpdateRows( IGraph model, UserSelectionConfiguratorList braridexUnitOptions )
		{
			foreach( var child in UserSelectionConfiguratorListHelper.GetOrderedChildren( model, braridexUnitOptions ).ToList() )
			{
				UpdateRow( model, child );
			}
		}
	}
}
