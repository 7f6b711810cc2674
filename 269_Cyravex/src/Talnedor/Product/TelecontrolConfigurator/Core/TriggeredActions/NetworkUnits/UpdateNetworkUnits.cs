/*
 * Keeps the network units list in step with the compact RTU option when that option changes. If
 * the option holds any value other than the external router entry, the list count is set to 0
 * through the list helper and the injected factory. Otherwise one element is added when the list
 * does not hold exactly one.
 */
using Cyravex.Graph; using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants; using System.Collections.Generic;
namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.NetworkUnits;

/// <summary>
/// The local named antennaCableList holds the network units list. The early return keeps the add
/// step from running for any option other than RtuExternalRouter. On the router path, a list that
/// holds exactly one element is left alone. Any other count, including 0, gets one more element
/// through AddNewListElement.
/// </summary>
internal class UpdateNetworkUnits : TelecontrolConfiguratorTriggeredAction { private readonly TelecontrolConfiguratorFactory _telecontrolConfiguratorFactory; public UpdateNetworkUnits( ServiceWrapper serviceWrapper, TelecontrolConfiguratorFactory telecontrolConfiguratorFactory ) : base( serviceWrapper ) { _telecontrolConfiguratorFactory = telecontrolConfiguratorFactory; } public override IEnumerable<string> Triggers { get { yield return "CompactRtuOption"; } } public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions ) { var antennaCableList = model.GetNetworkUnitsList(); if ( !model.GetCompactRtuOption().ValueIsEqualTo( "TelecontrolConfigurator.CompactRtuOptions.RtuExternalRouter" ) ) { UserSelectionConfiguratorListHelper.UpdateCount( model, antennaCableList, 0, _telecontrolConfiguratorFactory ); return; } if (antennaCableList.Count != 1 ) { UserSelectionConfiguratorListHelper.AddNewListElement( model, antennaCableList, _telecontrolConfiguratorFactory ); } } } 
