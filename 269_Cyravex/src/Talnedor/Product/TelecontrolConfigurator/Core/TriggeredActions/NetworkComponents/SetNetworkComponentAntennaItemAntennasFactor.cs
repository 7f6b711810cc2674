/*
 * Sets a default antenna factor whenever antenna selections change. Execute walks each ordered row
 * of the network component antenna item list, then each antenna beneath that row, and gives any
 * factor option that has no value its minimum value. Factors the user has already set are left as
 * they are.
 */
using Cyravex.Graph; using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers; using System.Collections.Generic;
using System.Linq;
namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.NetworkComponents;

/// <summary>
/// Triggered by "Antennas". The walk has two levels: the ordered antenna item rows, then each row's
/// ordered antennas. Only factor options with no value change, and they get MinValue. For example,
/// an unset factor whose MinValue is 1 becomes 1, while one already at 3 stays 3. Each child
/// sequence is copied with ToList before the loop runs.
/// </summary>
internal class SetNetworkComponentAntennaItemAntennasFactor : TelecontrolConfiguratorTriggeredAction { public SetNetworkComponentAntennaItemAntennasFactor( ServiceWrapper serviceWrapper ) : base( serviceWrapper ) { } public override IEnumerable<string> Triggers { get { yield return "Antennas"; } } public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions ) { var antennaCableList = model.GetNetworkComponentAntennaItemsList(); var children = UserSelectionConfiguratorListHelper.GetOrderedChildren( model, antennaCableList ).ToList(); foreach ( var antennaItemRow in children ) { SetDefaultAntennaFactorOption( model, antennaItemRow ); } } private static void SetDefaultAntennaFactorOption( IGraph model, UserSelectionConfiguratorListElement antennaItemRow ) { var antennasList = model.GetAntennaItemAntennasList( antennaItemRow ); var children = UserSelectionConfiguratorListHelper.GetOrderedChildren( model, antennasList ).ToList(); foreach ( var child in children ) { var factorOption = model.GetAntennaItemAntennasFactorOption( child ); if ( !factorOption.HasValue ) { factorOption.Value = factorOption.MinValue; } } } } 
