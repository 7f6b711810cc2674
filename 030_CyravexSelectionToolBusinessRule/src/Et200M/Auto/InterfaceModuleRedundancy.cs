/*
 * Keeps a rack's interface module slot, the first slot named "2", in line with the device's
 * RedundantInterfacemodule property. When the property is "True", a second slot with the same name
 * is inserted right after it and given a module with the same article number. Otherwise that extra
 * slot and its module are removed. Reads use the device graph passed to UpdateDevice, while
 * inserts, plugs and removals go to the solution graph given to the constructor.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

public class InterfaceModuleRedundancy
{
    /// <summary>
    /// The extra slot reuses this name, so a second slot with it marks an existing redundant
    /// layout.
    /// </summary>
    internal const string ImSlotName = "2";
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    public InterfaceModuleRedundancy(ISolutionGraph solutionGraph, IProductService productService)
    {
        this._solutionGraph = solutionGraph;
        this._productService = productService;
    }

    /// <summary>
    /// Plugs a new module into the extra slot with the same article number as the module in the
    /// first slot.
    /// </summary>
    private void AddIm(Article psModule, Slot additionalPsSlot)
    {
        // if its a redundant im pair, it should not be ordered, as it is already available implicitly to avoid empty positions
        var isOrder = !Mlfbs.Et200M.InterfaceRedundanzBundles.Contains(psModule.Mlfb);

        ((Article)this._solutionGraph.CreateModule(additionalPsSlot, psModule.Mlfb)).IsOrder = isOrder;
    }

    /// <summary>
    /// With the first slot filled and the extra one empty, a copy is added; with the first slot
    /// empty, the extra module is removed; with different article numbers, the extra module is
    /// replaced; with equal ones, only its order flag is corrected.
    /// </summary>
    private void ChangeImSlotAndModule(Article psModule, Article additionalPsModule, Slot additionalPsSlot)
    {
        if (psModule != null && additionalPsModule == null)
        {
            this.AddIm(psModule, additionalPsSlot);
        }
        else if (psModule == null)
        {
            this._solutionGraph.Remove(additionalPsModule);
        }
        else if (psModule.Mlfb != additionalPsModule.Mlfb)
        {
            this._solutionGraph.Remove(additionalPsModule);
            this.AddIm(psModule, additionalPsSlot);
        }
        else
        {
            this.EnsureRedundantImIsNotOrdered(psModule, additionalPsModule);
        }
    }

    /// <summary>
    /// Returns true only when a module is plugged and its membership in the Redundant group equals
    /// shouldBeRedundant; UpdateDevice stops on true.
    /// </summary>
    private bool CheckModuleForRedundancy(Article im, bool shouldBeRedundant)
    {
        if (im == null)
        {
            return false;
        }

        if (this._productService.IsMemberOfArticleGroup(im.Mlfb, "Redundant") != shouldBeRedundant)
        {
            return false;
        }

        return true;
    }

    private void EnsureRedundantImIsNotOrdered(IArticle psModule, Article additionalPsModule)
    {
        if (Mlfbs.Et200M.InterfaceRedundanzBundles.Contains(psModule.Mlfb))
        {
            additionalPsModule.IsOrder = false;
        }
    }

    private static bool HasAdditionalImSlot(System.Collections.Generic.IEnumerable<Slot> slots)
    {
        return slots.Count(s => s.Name == ImSlotName) > 1;
    }

    private void InsertNewSlot(Rack rack, Slot imSlot)
    {
        var slot = SolutionFactory.CreateSlot(ImSlotName);
        // The extra slot always goes directly after the first one, which
        // RemoveAdditionalSlotAndModule relies on.
        rack.InsertSlot(slot, imSlot.SlotPositionInRack + 1, this._solutionGraph);
    }

    private void RemoveAdditionalSlotAndModule(Rack rack, Slot imSlot)
    {
        // Takes the slot right after the first interface slot as the extra one, matching where
        // InsertNewSlot put it.
        var additionalSlot = rack.GetSlot(imSlot.SlotPositionInRack + 1, this._solutionGraph);
        var additionalSlotModule = additionalSlot.PluggedModule(this._solutionGraph);
        if (additionalSlotModule != null)
        {
            this._solutionGraph.Remove(additionalSlotModule);
        }
        rack.RemoveSlot(additionalSlot, this._solutionGraph);
    }

    public void UpdateDevice(Device device, ISolutionGraph deviceGraph)
    {
        var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
        if (rack == null)
        {
            return;
        }

        // Any value other than "True", including a missing property, is handled as not redundant.
        var property = device.GetStringProperty("RedundantInterfacemodule");
        var slots = rack.GetSlots(deviceGraph).ToList();
        var imSlot = slots.FirstOrDefault(s => s.Name == ImSlotName);
        if (imSlot == null)
        {
            return;
        }

        if (property == bool.TrueString)
        {
            var im = imSlot.PluggedModule(deviceGraph);
            // Example: with the property "True" but a plugged module outside the Redundant group,
            // nothing is changed.
            if (this.CheckModuleForRedundancy(im, false))
            {
                return;
            }

            // Checking first keeps repeated runs from inserting a third slot.
            if (!HasAdditionalImSlot(slots))
            {
                this.InsertNewSlot(rack, imSlot);
            }

            var additionalPsSlot = rack.GetSlot(imSlot.SlotPositionInRack + 1, deviceGraph);
            if (additionalPsSlot == null)
            {
                return;
            }

            var psModule = imSlot.PluggedModule(deviceGraph);
            var additionalPsModule = additionalPsSlot.PluggedModule(deviceGraph);
            // With both slots empty there is nothing to copy or remove.
            if (psModule == null && additionalPsModule == null)
            {
                return;
            }

            this.ChangeImSlotAndModule(psModule, additionalPsModule, additionalPsSlot);
        }
        else
        {
            var im = imSlot.PluggedModule(deviceGraph);
            // With the property off but a module in the Redundant group still plugged, the extra
            // slot is kept.
            if (this.CheckModuleForRedundancy(im, true))
            {
                return;
            }

            if (HasAdditionalImSlot(slots))
            {
                this.RemoveAdditionalSlotAndModule(rack, imSlot);
            }
        }
    }
}
