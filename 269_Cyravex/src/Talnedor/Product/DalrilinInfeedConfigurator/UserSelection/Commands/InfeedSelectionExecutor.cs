/*
 * Writes the user's infeed choices from the user selection graph onto the business infeed system.
 * ApplyInfeedSelection first pairs each load feeder element in the graph with the business load
 * feeder whose id it stores, dropping elements with no match. It then sets the main module,
 * extension modules, contactor bases, single-pole terminal blocks and cable connectors. Last, it
 * assigns or unassigns each feeder and adds link module accessories where needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.Commands
{
  internal class InfeedSelectionExecutor
  {
    private readonly IInfeedSystem _infeedSystem;
    private readonly IGraph _userSelectionModel;
    private readonly ILoadFeederProvider _loadFeederProvider;

    public InfeedSelectionExecutor(IInfeedSystem infeedSystem, IGraph userSelectionModel, ILoadFeederProvider loadFeederProvider)
    {
      _infeedSystem = infeedSystem;
      _userSelectionModel = userSelectionModel;
      _loadFeederProvider = loadFeederProvider;
    }

    public void ApplyInfeedSelection()
    {
      // ToList runs the graph and provider lookups once, so both passes share the same pairs.
      // IsAssigned and IsSinglePole are still read from the graph on every access.
      var userSelectionLoadFeeders = UserSelectionLoadFeeders().ToList();
      ApplyRequiredArticles(userSelectionLoadFeeders);
      ConnectLoadFeeders(userSelectionLoadFeeders);
    }

    private void ApplyRequiredArticles(IList<UserSelectionLoadFeeder> userSelectionLoadFeeders)
    {
      ApplyMainModule();
      ApplyExtensionModules();
      ApplyContactorBases(userSelectionLoadFeeders);
      ApplySinglePoleAccessories(userSelectionLoadFeeders);
      ApplyCableConnectorAccessories(userSelectionLoadFeeders);
    }

    private void ApplyContactorBases(IList<UserSelectionLoadFeeder> userSelectionLoadFeeders)
    {
      // A missing option counts as false. Contactor bases are set only when both options exist and
      // are true; otherwise the system gets an empty set.
      bool infeedSystemCanCreateContactorBases = StructureHelper.GetCanCreateContactorBasesOption(_userSelectionModel)?.Value ?? false;
      bool contactorBasesAreDesired = StructureHelper.GetContactorBaseOption(_userSelectionModel)?.Value ?? false;

      if (infeedSystemCanCreateContactorBases && contactorBasesAreDesired)
      {
        // Only assigned feeders receive a contactor base.
        _infeedSystem.SetContactorBases(userSelectionLoadFeeders.Where(loadFeeder => loadFeeder.IsAssigned).Select(lf => lf.LoadFeeder));
      }
      else
      {
        _infeedSystem.SetContactorBases(Enumerable.Empty<ILoadFeeder>());
      }
    }

    private void ApplyExtensionModules()
    {
      int totalRequiredSlots = StructureHelper.TotalRequiredSlots(_userSelectionModel);
      _infeedSystem.SetExtensionModules(totalRequiredSlots);
    }

    private void ApplyMainModule()
    {
      var selectedInfeedSide = StructureHelper.GetInfeedSideOption(_userSelectionModel)?.Value;
      // An empty or missing side choice defaults to the Left text id. The result is "Left" or
      // "Right", or an empty string for an unknown text id.
      var automationTechnologyMlfb = InfeedSideParser.ToPropertyValue(string.IsNullOrWhiteSpace(selectedInfeedSide) ? "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left" : selectedInfeedSide);
      // Comparing with the side already on the system means SetMainModule runs only on a change.
      var currentAutomationTechnologyMlfb = _infeedSystem.InfeedSide.AsString();

      // Error Prevention
      if (automationTechnologyMlfb.Equals(currentAutomationTechnologyMlfb))
        return;

      _infeedSystem.SetMainModule(automationTechnologyMlfb);
    }

    private void ApplySinglePoleAccessories(IEnumerable<UserSelectionLoadFeeder> userSelectionLoadFeeders)
    {
      // A feeder must be both assigned and single pole. The query is deferred, so it is evaluated
      // inside SetSinglePoleTerminalBlocks.
      IEnumerable<ILoadFeeder> singlePoleLoadFeeders = userSelectionLoadFeeders.Where(lf => lf.IsAssigned && lf.IsSinglePole).Select(lf => lf.LoadFeeder);
      _infeedSystem.SetSinglePoleTerminalBlocks(singlePoleLoadFeeders);
    }

    private void ApplyCableConnectorAccessories(IList<UserSelectionLoadFeeder> userSelectionLoadFeeders)
    {
      // Groups assigned feeders by connection type and size. Tuple.Equals compares item by item,
      // which lets a group key match an entry from ConnectionTypeSizeCombinations.
      var assignedLoadFeederGroups = userSelectionLoadFeeders.Where(lf => lf.IsAssigned).GroupBy(lf => Tuple.Create(lf.LoadFeeder.ConnectionType, lf.LoadFeeder.Size)).ToList();

      // Every known combination is set, not just those in use. For example, three assigned feeders
      // of one type and size give count 3 for that pair and 0 for each other pair.
      foreach (var connectionTypeSizeCombination in Constants.ConnectionTypeSizeCombinations.GetAll())
      {
        var correspondingLoadFeederGroup = assignedLoadFeederGroups.FirstOrDefault(fg => fg.Key.Equals(connectionTypeSizeCombination));

        string connectionType = connectionTypeSizeCombination.Item1;
        string size = connectionTypeSizeCombination.Item2;
        int count = correspondingLoadFeederGroup?.Count() ?? 0;

        _infeedSystem.SetCableConnectors(connectionType, size, count);
      }
    }

    /// <summary>
    /// Visits assigned and unassigned feeders alike, so a deselected feeder can be detached.
    /// </summary>
    private void ConnectLoadFeeders(IEnumerable<UserSelectionLoadFeeder> userSelectionLoadFeeders)
    {
      foreach (var loadFeeder in userSelectionLoadFeeders)
      {
        ApplyConnection(loadFeeder);

        // A feeder with an integrated link module never gets a separate link module accessory.
        if (loadFeeder.LoadFeeder.HasIntegratedLinkModule) continue;

        ApplyLinkModuleAccessory(loadFeeder);
      }
    }

    private void ApplyConnection(UserSelectionLoadFeeder userSelectionLoadFeeder)
    {
      ILoadFeeder loadFeeder = userSelectionLoadFeeder.LoadFeeder;
      // Only a mismatch between the model's assignment and the user's choice leads to a change.
      // Feeders already in the right state are left untouched.
      bool modelAssignmentIsCorrect = IsAssignedToDevice(loadFeeder) == userSelectionLoadFeeder.IsAssigned;

      if (modelAssignmentIsCorrect) return;

      if (userSelectionLoadFeeder.IsAssigned)
      {
        ConnectToDevice(loadFeeder);
      }
      else
      {
        DisconnectFromDevice(loadFeeder);
      }
    }

    private void ConnectToDevice(ILoadFeeder loadFeeder)
    {
      loadFeeder.AssignTo(_infeedSystem.Id);
    }

    private static void DisconnectFromDevice(ILoadFeeder loadFeeder)
    {
      loadFeeder.ClearAssignment();
    }

    private bool IsAssignedToDevice(ILoadFeeder loadFeeder)
    {
      // Matching ignores case. AssignedToInfeedSystemId must not be null, because Equals is called
      // on it.
      return loadFeeder.AssignedToInfeedSystemId.Equals(_infeedSystem.Id, StringComparison.InvariantCultureIgnoreCase);
    }

    private static void ApplyLinkModuleAccessory(UserSelectionLoadFeeder userSelectionLoadFeeder)
    {
      // Unassigned feeders get nothing added. An accessory they already have is not removed here.
      if (!userSelectionLoadFeeder.IsAssigned) return;

      AddLinkModuleAccessory(userSelectionLoadFeeder.LoadFeeder);
    }

    private static void AddLinkModuleAccessory(ILoadFeeder loadFeeder)
    {
      // The check on an existing accessory keeps repeated runs from adding duplicates. Feeders
      // that need a separate layout are skipped as well.
      if (loadFeeder.HasLinkModuleAccessory || loadFeeder.RequiresSeparateLayout) return;

      var article = new Article(LinkModuleMlfb(loadFeeder));
      loadFeeder.AddLinkModuleAccessory(article);
    }

    private static string LinkModuleMlfb(ILoadFeeder loadFeeder)
    {
      return "3RA1921-1DA00";
    }

    private IEnumerable<UserSelectionLoadFeeder> UserSelectionLoadFeeders()
    {
      var loadFeederElements = StructureHelper.GetLoadFeeders(_userSelectionModel).ToList();

      var actualLoadFeeders = _loadFeederProvider.GetAllLoadFeeders().ToList();

      // An element whose stored id matches no provider feeder gets a null LoadFeeder and is
      // filtered out.
      return loadFeederElements.Select(e => new UserSelectionLoadFeeder(e, _userSelectionModel, CorrespondingBusinessLoadFeeder(e, actualLoadFeeders)))
        .Where(c => c.LoadFeeder != null);
    }

    private ILoadFeeder CorrespondingBusinessLoadFeeder(UserSelectionConfiguratorListElement userSelectionLoadFeeder, IEnumerable<ILoadFeeder> businessLoadFeeders)
    {
      // This match is exact and case-sensitive, unlike the infeed system id check, and the first
      // match wins.
      string id = StructureHelper.GetLoadFeederBusinessObjectOption(_userSelectionModel, userSelectionLoadFeeder).Value;
      return businessLoadFeeders.FirstOrDefault(lf => lf.Id.Equals(id));
    }

    /// <summary>
    /// Pairs one load feeder element of the selection graph with its business feeder. The flags are
    /// not cached, so they reflect the graph at the moment they are read.
    /// </summary>
    private sealed class UserSelectionLoadFeeder
    {
      private readonly UserSelectionConfiguratorListElement _option;
      private readonly IGraph _userSelectionModel;

      public bool IsAssigned => StructureHelper.GetLoadFeederAssignedOption(_userSelectionModel, _option).Value;

      public bool IsSinglePole => StructureHelper.GetLoadFeederSinglePoleOption(_userSelectionModel, _option).Value;

      public ILoadFeeder LoadFeeder { get; }

      public UserSelectionLoadFeeder(UserSelectionConfiguratorListElement option, IGraph userSelectionModel, ILoadFeeder businessModelLoadFeeder)
      {
        _option = option;
        _userSelectionModel = userSelectionModel;
        LoadFeeder = businessModelLoadFeeder;
      }
    }
  }
}
