/*
 * Fills the telecontrol component option's available values from the selected controller, protocol
 * and network type, and sets the option's visibility. It runs when any of those three options
 * changes. GetArticles chooses a controller-specific constants source. The result goes to
 * SetAvailableValuesAndTrySelectValue, and visibility is computed afterwards from the updated
 * available values.
 */
using Cyravex.Graph; using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants; using System.Collections.Generic;
using System.Linq;
namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System;

/// <summary>
/// Visibility is computed only after SetAvailableValuesAndTrySelectValue has run, so it reads the
/// updated AvailableValues. The option shows only if network type is visible and has a value and at
/// least one value is available. GetArticles returns an empty sequence if any of the three inputs
/// lacks a value, or if the controller matches none of the five cases. The sources need different
/// inputs: S7_1200 uses protocol and network type. ET200_SP, S7_300 and S7_400 use protocol only.
/// S7_1500 uses neither, so with all inputs set, changing protocol there leaves its list unchanged.
/// </summary>
internal class SetTelecontrolComponent : TelecontrolConfiguratorTriggeredAction { public SetTelecontrolComponent(ServiceWrapper serviceWrapper) : base(serviceWrapper) { } public override IEnumerable<string> Triggers { get { yield return "Controller"; yield return "Protocol"; yield return "NetworkType"; } } public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions ) { var controller = model.GetControllerOption(); var protocol = model.GetProtocolOption(); var networkType = model.GetNetworkTypeOption(); var telecontrolComponent = model.GetTelecontrolComponentOption(); var articles = GetArticles( controller, protocol, networkType ); SetAvailableValuesAndTrySelectValue( telecontrolComponent, articles ); telecontrolComponent.Visible = networkType.Visible && networkType.HasValue && telecontrolComponent.AvailableValues.Any(); } private static IEnumerable<string> GetArticles( UserSelectionConfiguratorOptionalString controller, UserSelectionConfiguratorOptionalString protocol, UserSelectionConfiguratorOptionalString networkType ) { if ( !controller.HasValue || !protocol.HasValue || !networkType.HasValue ) { return Enumerable.Empty<string>(); } switch ( controller.Value ) { case "S7_1200": return S71200Constants.GetTelecontrolComponents( protocol, networkType ); case "ET200_SP": return Et200SpConstants.GetTelecontrolComponents( protocol ); case "S7_1500": return S71500Constants.TelecontrolComponents(); case "S7_300": return S7300Constants.GetTelecontrolComponents( protocol ); case "S7_400": return S7400Constants.GetTelecontrolComponents( protocol ); default: return Enumerable.Empty<string>(); } } } 
