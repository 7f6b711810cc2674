/*
 * For each ET200_SP device with the ConfigurationControl property set, walks every module plugged
 * in its racks that is not in the Interfacemodule article group and adjusts the module's
 * BaseUnit-group accessories. With no selected configuration option the BaseUnit accessories get a
 * proposed quantity of 0, and for a module connected to a selected option they get 1; in both
 * cases the auto-created 6ES7133-6CV15-1AM0 accessory is removed. Any other module follows its
 * ConfigurationControlBaseUnit value. Accessories this rule creates carry the CreatedByAutoRule
 * tag, which both prevents duplicates and limits removal to them.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
  public class ConfigurationControlAutoRule : BaseRule
  {
    public ConfigurationControlAutoRule()
    {
      RuleType = "Auto";
    }

    /// <summary>
    /// Acts only on the values WithBaseUnit and WithoutBaseUnit; a missing or non-string value
    /// becomes null through the as-cast, matches no case and leaves the module unchanged.
    /// </summary>
    private void ChangeConfigurationControlBaseUnit(Module module, Device device)
    {
      switch (module["ConfigurationControlBaseUnit"] as string)
      {
        case "WithBaseUnit":

          // Only module 6ES7137-6CA00-0BU0 on a device whose ConfigurationControl is truthy gets
          // 6ES7133-6CV20-1AM0; every other module gets 6ES7133-6CV15-1AM0.
          if (module.Mlfb == "6ES7137-6CA00-0BU0" && device.GetProperty("ConfigurationControl").IsTruthy())
          {
            CreateAccessory(SolutionGraph, device, module, "6ES7133-6CV20-1AM0");
          }
          else
          {
           CreateAccessory(SolutionGraph, device, module, "6ES7133-6CV15-1AM0");
          }
          // Runs whether or not an accessory was created, so existing BaseUnit-group accessories
          // are always held at quantity 1.
          TrySetProposedOrderQuantityWithBaseUnits(module);
          break;

        case "WithoutBaseUnit":

          TrySetProposedOrderQuantityWithoutBaseUnit(module);         
          // Only an auto-created accessory with this number is deleted; one added some other way,
          // or an auto-created 6ES7133-6CV20-1AM0, stays.
          RemoveAccessory(SolutionGraph, module, "6ES7133-6CV15-1AM0");
          break;
      }
    }

    /// <summary>
    /// Skips creation when the module already has an auto-created accessory with the same number,
    /// so repeated runs don't add copies; a same-numbered accessory without the tag does not block
    /// creation.
    /// </summary>
    private void CreateAccessory(ISolutionGraph solutionGraph, Device device, Module module, string mlfb)
    {
      if (module.GetSubArticles<Accessory>(SolutionGraph).Any(accessory => accessory.Mlfb == mlfb && accessory["CreatedByAutoRule"] as string == bool.TrueString))
      {
        return;
      }
      
      var accessory = solutionGraph.CreateAccessory(module, mlfb);
      // The tag lets the duplicate check above and RemoveAccessory recognise accessories from this
      // rule.
      accessory["CreatedByAutoRule"] = bool.TrueString;
      accessory["OrderOnly"] = bool.TrueString;
      // Reached only when an accessory is created; on the early return the module's IsOrder is
      // left untouched.
      module.IsOrder = device.IsOrder;
    }

    private static bool IsCreatedByAutoRule(Article article)
    {
      return article["CreatedByAutoRule"] as string == bool.TrueString;
    }

    private static void RemoveAccessory(ISolutionGraph solutionGraph, Module module, string mlfb)
    {
      // ToList finishes reading the lazy query before the loop below starts removing nodes from
      // the same graph.
      var accessoriesToRemove = module.GetSubArticles<Accessory>(solutionGraph)
        .Where(accessory => accessory.Mlfb == mlfb && 
                                   IsCreatedByAutoRule(accessory))
        .ToList();

      foreach (var accessory in accessoriesToRemove)
      {
        solutionGraph.Remove(accessory);
      }
    }
    public override void Then()
    {
      base.Then();

      // Called before the early return, so the rule is marked done even when no device qualifies.
      MarkAsDone<ConfigurationControlAutoRule>();

      var devices = SolutionGraph.GetIdentifiables<Device>()
        .Where(device => device.DeviceTypeId == "ET200_SP")
        .Where(device => GraphPropertiesHelper.GetBooleanProperty(device, "ConfigurationControl"))
        .ToList();

      if (!devices.Any())
      {
        return;
      }

      // Read once for all devices; an empty list sends every module into the first branch below.
      var configurationOptions = ConfigurationOptionHelper.GetConfigurationOptions(SolutionGraph).Where(option => option.Selected).ToList();

      foreach (var device in devices)
      {
        var modules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
          .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
          .ToList();

        foreach (var module in modules)
        {
          var isConnectedWithConfigurationOption = ConfigurationOptionHelper.IsConnected(SolutionGraph, configurationOptions, module);

          // Example: with no selected option, BaseUnit accessories at quantity 1 drop to 0 and the
          // auto-created 6CV15 accessory is removed.
          if (!configurationOptions.Any())
          {
            TrySetProposedOrderQuantityWithoutBaseUnit(module);
            RemoveAccessory(SolutionGraph, module, "6ES7133-6CV15-1AM0");
            continue;
          }

          if (isConnectedWithConfigurationOption)
          {
            TrySetProposedOrderQuantityWithBaseUnits(module);
            RemoveAccessory(SolutionGraph, module, "6ES7133-6CV15-1AM0");
            continue;
          }

          // Reached only when options are selected but this module isn't connected to any of them.
          ChangeConfigurationControlBaseUnit(module, device);
        }
      }
    }

    /// <summary>
    /// Sets every BaseUnit-group accessory of the module to 1, skipping those already at 1;
    /// example: quantities 0, 1 and 3 all end at 1, and accessories outside the group are
    /// untouched.
    /// </summary>
    private void TrySetProposedOrderQuantityWithBaseUnits(Article module)
    {
      var accessoryToChange = module.GetSubArticles<Accessory>(SolutionGraph)
        .Where(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit"))
        .Where(accessory => accessory.ProposedOrderQuantity != 1);

      foreach (var accessory in accessoryToChange)
      {
        accessory.ProposedOrderQuantity = 1;
      }
    }

    /// <summary>
    /// Same as the method above with target 0: quantities 1 and 2 become 0.
    /// </summary>
    private void TrySetProposedOrderQuantityWithoutBaseUnit(Article module)
    {
      var accessoryToChange = module.GetSubArticles<Accessory>(SolutionGraph)
        .Where(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit"))
        .Where(accessory => accessory.ProposedOrderQuantity != 0);

      foreach (var accessory in accessoryToChange)
      {
        accessory.ProposedOrderQuantity = 0;
      }
    }
  }
}
