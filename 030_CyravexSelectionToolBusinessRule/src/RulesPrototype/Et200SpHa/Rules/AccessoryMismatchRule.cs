using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

/// <summary>
/// Reports at most one result per run. Missing-partner cases are checked before accessory
/// differences.
/// </summary>
internal class AccessoryMismatchRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        var im = input.InterfaceModule;
        var redundantIm = input.RedundantInterfaceModule;

        // Compares only complete pairs whose two modules were both set up by the automatic rule.
        if (im is NullModule || redundantIm is NullModule)
        {
            yield break;
        }
        if (!im.IsInitialized || !redundantIm.IsInitialized)
        {
            yield break;
        }
        if (redundantIm.IsDummy && im.IsRedundant)
        {
            yield return new MissingRedundantImResult(input, im);
        }
        else if (!redundantIm.IsDummy && !im.IsRedundant)
        {
            yield return new MissingDummyImResult(input, im);
        }
        else if (HasAccessoryChanges(im))
        {
            yield return AccessoryMismatchResult(redundantIm, im, input);
        }
        else if (HasAccessoryChanges(redundantIm))
        {
            yield return AccessoryMismatchResult(im, redundantIm, input);
        }
    }

    // The IM with the corrected accessories must be the one accepted.
    // Because the Rule-Framework doesn't allow for updating both devices atomically,
    // it is necessary to run this Rule twice to correct both modules after a user made changes.
    // Duplicate results must be filtered by the UI, and further project changes that lead to
    // subsequent corrections would cause two updates to already updated modules.
    private static IResult AccessoryMismatchResult(
        IEt200SpHaInterfaceModule imWithMismatchedAccessories,
        IEt200SpHaInterfaceModule imWithCorrectAccessories,
        IEt200SpHaDevice device)
    {
        // Articles are compared by article number only, so a duplicate accessory on one side does
        // not count as a difference.
        var addedAccessories = imWithCorrectAccessories.Accessories()
            .Where(a => imWithMismatchedAccessories.Accessories().All(ra => ra.Mlfb != a.Mlfb));

        var removedAccessories = imWithMismatchedAccessories.Accessories()
            .Where(ra => imWithCorrectAccessories.Accessories().All(a => ra.Mlfb != a.Mlfb));

        return new Results.Specific.AccessoryMismatchResult(device, imWithMismatchedAccessories, addedAccessories,
            removedAccessories);
    }

    private static bool HasAccessoryChanges(IEt200SpHaInterfaceModule im)
    {
        return im.Accessories().Any(a => !IsInitialized(a));
    }

    private static bool IsInitialized(IAccessory accessory)
    {
        return accessory.IsPropertyTrue("InitializedByAutoRule");
    }
}
