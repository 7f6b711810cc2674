/*
 * Warns when a motion-control device has motion control or failsafe active but lacks either the
 * newer device properties or the product definitions that back them. When() queues each device
 * from the helper's GetMotionControlDevices. Then() gives each queued device exactly one outcome.
 * That outcome is a conformity when neither function is active or when both checks pass, and
 * otherwise a violation naming the device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class PartiallyMotionControlAndFailsafeRule : BaseRule
  {
    private readonly CpuAssistantHelper _helper;
    /// <summary>
    /// These are the keys whose presence on a device counts as having the new properties; a single
    /// match is enough.
    /// </summary>
    private readonly List<string> _newMotionControlAndFailsafeProperties = ["CommunicationLoad", "ObMainCycleRuntime"];

    public PartiallyMotionControlAndFailsafeRule()
    {
      _helper = new CpuAssistantHelper();
      RuleType = "Warning";
    }

    public override void Then()
    {
      base.Then();
      var whenResult = GetWhenResultObjects<Device>();

      foreach (var device in whenResult)
      {
        // A device with neither motion control nor failsafe active needs no further check and
        // conforms straight away.
        if (!_helper.IsMotionControlActive(device) && !_helper.IsFailsafeActive(device))
        {
          SetRuleConfirmed(device);
          continue;
        }

        // Either failure is enough for a violation: no listed key on the device, or no XML
        // property definitions for its product type. The definition lookup runs only when the
        // device has a listed key, because || short-circuits.
        if (!HasNewMotionControlAndFailsafeProperties(device) ||
            !HasNewMotionControlAndFailsafePropertiesDefinitions(device.ProductType))
        {
          ConstraintViolations.Add(new RuleConstraintViolation
          {
            Object = device,
            Rule = this,
            InvolvedObjects = [device.Name]
          });
        }
        else
        {
          SetRuleConfirmed(device);
        }
      }

      MarkAsDone<PartiallyMotionControlAndFailsafeRule>();
    }

    private void SetRuleConfirmed(Device device)
    {
      Conformities.Add(new RuleConformity
      {
        Object = device,
        Rule = this
      });
    }

    private bool HasNewMotionControlAndFailsafeProperties(Device device)
    {
      var properties = device.GetProperties();
      // Only property keys are matched; the values are never inspected.
      return properties.Any(property => _newMotionControlAndFailsafeProperties.Contains(property.Key));
    }

    private bool HasNewMotionControlAndFailsafePropertiesDefinitions(string productType)
    {
      // The family derived from the product type, together with a DeviceType built from both,
      // selects which XML definitions are queried.
      var family = ProductService.GetDeviceFamily(productType);
      var type = new DeviceType(productType, family);

      // Definitions in either the MotionControl or the Safety category are enough. Safety is
      // queried only when MotionControl returns none.
      return ProductService.GetXmlProperties(family, type, "MotionControl").Any() ||
             ProductService.GetXmlProperties(family, type, "Safety").Any();
    }

    public override bool When()
    {
      if (!base.When()) return false;

      foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
        WhenResults.Add(new RuleConstraint(device, this));

      return true;
    }
  }
}
