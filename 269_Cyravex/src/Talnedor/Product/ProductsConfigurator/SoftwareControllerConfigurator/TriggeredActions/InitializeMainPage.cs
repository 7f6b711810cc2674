/*
 * Sets up the software controller page when the SoftwareControllerConfigurator option fires. It
 * fills the type and delivery type choices, the existing IPC list and the safe kinematics
 * versions, and gives each add-on flag, article number and counter a default when it has none. The
 * steps run in a fixed order because each later list is derived from earlier selections: types
 * from the delivery type, delivery types from the selected type, and the IPC list from the article
 * number built from both. It also sets the disclaimer texts and marks one article id as preferred.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  internal class InitializeMainPage : ProductsConfiguratorTriggeredAction
  {
    private const string DisclaimerTitle = "Disclaimer.SwPackages.Title";
    private const string DisclaimerContent = "Disclaimer.SwPackages.Content";

    public InitializeMainPage( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "SoftwareControllerConfigurator";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption( model );
      var deliveryTypeOption = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption( model );
      // When no delivery type is set yet, an empty string goes in its place so the type list can
      // still be built on first load.
      var softwareControllerTypes = SoftwareControllerConfigurationHelper.GetSoftwareControllerTypes(
        deliveryTypeOption.HasValue ? deliveryTypeOption.Value : string.Empty, ProductsConfiguratorMetaInfos.ProductService );
      SetAvailableValuesAndSelectValue( typeOption, softwareControllerTypes );
      // Reads typeOption.Value only after the type list was set just above, so the delivery types
      // follow the type selected there; swapping the two blocks would read the type before this
      // method sets it.
      var softwareControllerDeliveryTypes = SoftwareControllerConfigurationHelper.GetDeliveryTypes(
        typeOption.Value, ProductsConfiguratorMetaInfos.ProductService );
      SetAvailableValuesAndSelectValue( deliveryTypeOption, softwareControllerDeliveryTypes );
      var existingIpcOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption( model );
      var associateWithIpcOption = SoftwareControllerConfiguratorStructureHelper.GetAssociateWithIpc( model );
      // The flag must have a value before GetMlfb below, which reads it.
      if (!associateWithIpcOption.HasValue)
      {
        associateWithIpcOption.Value = false;
      }

      var softwareControllerMlfb = SoftwareControllerConfigurationHelper.GetMlfb(
        typeOption.Value, deliveryTypeOption.Value, ProductsConfiguratorMetaInfos.ProductService, associateWithIpcOption.Value );
      var availableIpcIds = SoftwareControllerConfigurationHelper.GetExistingIpc(
        ProductsConfiguratorMetaInfos.ProductService, ProductsConfiguratorMetaInfos.SolutionGraph, existingIpcOption, softwareControllerMlfb );
      SetAvailableValuesAndTrySelectValue( existingIpcOption, availableIpcIds );
      var newIpcOption = SoftwareControllerConfiguratorStructureHelper.GetNewIpcOption( model );
      // New IPC defaults to false when unset, and is set to false whenever an existing IPC is
      // selected, so the two choices don't both stand.
      if (!newIpcOption.HasValue || existingIpcOption.HasValue)
      {
        newIpcOption.Value = false;
      }

      InitializeSafeKinematicsOptions( model );
      // The remaining options get neutral defaults only when they have no value, so choices
      // already made survive a re-run: empty article numbers, false flags and zero counts.
      var opcUaMlfbOption = SoftwareControllerConfiguratorStructureHelper.GetOpcUaMlfb( model );
      if (!opcUaMlfbOption.HasValue)
      {
        opcUaMlfbOption.Value = string.Empty;
      }

      var opcUaOption = SoftwareControllerConfiguratorStructureHelper.GetOpcUaOption( model );
      if (!opcUaOption.HasValue)
      {
        opcUaOption.Value = false;
      }

      var proDiagMlfbOption = SoftwareControllerConfiguratorStructureHelper.GetProDiagMlfb( model );
      if (!proDiagMlfbOption.HasValue)
      {
        proDiagMlfbOption.Value = string.Empty;
      }

      var proDiagOption = SoftwareControllerConfiguratorStructureHelper.GetProDiagOption( model );
      if (!proDiagOption.HasValue)
      {
        proDiagOption.Value = false;
      }

      var numberTagsOption = SoftwareControllerConfiguratorStructureHelper.GetNumberTags( model );
      if (!numberTagsOption.HasValue)
      {
        numberTagsOption.Value = 0;
      }

      var proDiagCountOption = SoftwareControllerConfiguratorStructureHelper.GetProDiagCount( model );
      if (!proDiagCountOption.HasValue)
      {
        proDiagCountOption.Value = 0;
      }

      var disclaimerOption = SoftwareControllerConfiguratorStructureHelper.GetDisclaimerOption( model );
      // Unlike the defaults above, header and description are set every time this action runs.
      disclaimerOption.Header = DisclaimerTitle;
      disclaimerOption.Description = DisclaimerContent;
    }

    /// <summary>
    /// Uses the same default-if-unset pattern for the safe kinematics article number and flag, but
    /// always sets the version list again from the helper.
    /// </summary>
    private void InitializeSafeKinematicsOptions( IGraph model )
    {
      var safeKinematicsMlfb = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsMlfb( model );
      if (!safeKinematicsMlfb.HasValue)
      {
        safeKinematicsMlfb.Value = string.Empty;
      }

      var safeKinematicsOption = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsOption( model );
      if (!safeKinematicsOption.HasValue)
      {
        safeKinematicsOption.Value = false;
      }

      var safetyKinematicsVersionOption = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsVersionOption(
        model );
      var safetyKinematicsVersions = SoftwareControllerConfigurationHelper.GetSafeKinematicsVersions();
      SetAvailableValuesAndSelectValue( safetyKinematicsVersionOption, safetyKinematicsVersions );
    }

    /// <summary>
    /// Reports the single hard-coded id as preferred; any other id gets the base class answer.
    /// </summary>
    protected override bool IsPrefered( string id )
    {
      if (id == "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE04-1AA0")
      {
        return true;
      }

      return base.IsPrefered( id );
    }
  }
}
