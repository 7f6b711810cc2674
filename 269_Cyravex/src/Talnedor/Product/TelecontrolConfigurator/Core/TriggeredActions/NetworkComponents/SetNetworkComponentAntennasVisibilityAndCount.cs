/*
 * Decides, for each row of the network component antenna item list, whether that row's antennas
 * section is shown, and clears the row's antennas when no component is chosen. It runs when the
 * protocol, controller, network type, network component or telecontrol component option changes.
 * Visibility comes from whether the row's "Component" value is a key in any of three constant
 * lookup tables. Clearing the count uses the injected factory, which is passed to the list helper.
 */
using Cyravex.Graph; using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants; using System.Collections.Generic;
using System.Linq;
namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.NetworkComponents;

/// <summary>
/// When "Component" is unset, the row's antennas list is asked for a count of 0, but only if it has
/// elements. Its visibility is then set to false, and the method returns before any lookup. When
/// "Component" is set, no count is changed. Visibility is true if the value is a key in
/// NetworkComponentToAntenna, CommunicationProcessorsToAntenna or CompactRtusToAntenna. The values
/// those tables map to are discarded with out _, so only key presence matters here. A component
/// found in just one table, such as only CompactRtusToAntenna, still makes the antennas visible.
/// </summary>
internal class SetNetworkComponentAntennasVisibilityAndCount : TelecontrolConfiguratorTriggeredAction { private readonly TelecontrolConfiguratorFactory _telecontrolConfiguratorFactory; public SetNetworkComponentAntennasVisibilityAndCount( ServiceWrapper serviceWrapper, TelecontrolConfiguratorFactory telecontrolConfiguratorFactory ) : base( serviceWrapper ) { _telecontrolConfiguratorFactory = telecontrolConfiguratorFactory; } public override IEnumerable<string> Triggers { get { yield return "Protocol"; yield return "Controller"; yield return "NetworkType"; yield return "NetworkComponent"; yield return "TelecontrolComponent"; } } public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions ) { var antennaCableList = model.GetNetworkComponentAntennaItemsList(); var children = UserSelectionConfiguratorListHelper.GetOrderedChildren( model, antennaCableList ).ToList(); foreach ( var antennaItemRow in children ) { SetAntennasVisibility( model, antennaItemRow ); } } private void SetAntennasVisibility( IGraph model, UserSelectionConfiguratorListElement antennaItemRow ) { var antennasList = model.GetAntennaItemAntennasList( antennaItemRow ); var networkComponentOption = model.GetAntennaItemOption( antennaItemRow, "Component" ); var antennasVisibleOption = model.GetAntennaItemAntennasVisibilityOption( antennaItemRow ); if ( !networkComponentOption.HasValue ) { if ( antennasList.Count > 0 ) { UserSelectionConfiguratorListHelper.UpdateCount( model, antennasList, 0, _telecontrolConfiguratorFactory ); } antennasVisibleOption.Value = false; return; } var availableNetworkComponents = Constants.Constants.NetworkComponentToAntenna.TryGetValue( networkComponentOption.Value, out _ ); var availableCommunicationProcessors = Constants.Constants.CommunicationProcessorsToAntenna.TryGetValue( networkComponentOption.Value, out _ ); var availableCompactRtus = Constants.Constants.CompactRtusToAntenna.TryGetValue( networkComponentOption.Value, out _ ); antennasVisibleOption.Value = availableNetworkComponents || availableCommunicationProcessors || availableCompactRtus; } } 
