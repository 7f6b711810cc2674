/*
 * Swaps a device's memory card between the standard and the KinPlus article groups, keeping the
 * card's capacity but never going below 2 GB. SwapStandardAndKinPlusMemoryCard picks the target
 * group from the kind of the current card. SwapMemoryCard then finds a matching article through
 * the product service and replaces the CPU accessory.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rectifiers;

internal class MemoryCardBaseRectifier
{
    //2147483648 bytes = 2GB = 2 * 1024 * 1024 * 1024 * 8 bits
    private const double MemoryCardSize2GbInBits = 2147483648d * 8;
    private readonly IProductService _productService;

    public MemoryCardBaseRectifier(IProductService productService)
    {
        _productService = productService;
    }

    internal bool SwapStandardAndKinPlusMemoryCard(IMotionControlDevice device)
    {
        // With no card plugged there is nothing to swap, and this still counts as corrected.
        if (device.MemoryCard == null)
        {
            return true;
        }

        if (!device.MemoryCard.IsKinPlusMemoryCard())
        {
            return SwapMemoryCard(device, "KinPlusMemoryCard");
        }
        else
        {
            return SwapMemoryCard(device, "StandardMemoryCard");
        }
    }

    private bool SwapMemoryCard(IMotionControlDevice device, string articleGroup)
    {
        // Capacities below the 2 GB constant are raised to it. A 1 GB card (8589934592 bits) looks
        // for a 17179869184-bit article, while a 4 GB card keeps its own capacity.
        var capacity = device.MemoryCard?.Capacity < MemoryCardSize2GbInBits ? MemoryCardSize2GbInBits : device.MemoryCard?.Capacity;

        var memoryCardToAdd = _productService.GetArticlesByProperties(device.DeviceTypeId, articleGroup, Cyravex.Business.EditionsFilterMode.None)
            .FirstOrDefault(mlfb => _productService.GetArticlePropertyValue(mlfb, "Memory").AsDouble() == capacity);

        // If no article in the group has that capacity, the current card stays in place and the
        // method still reports success.
        if (string.IsNullOrEmpty(memoryCardToAdd))
        {
            return true;
        }

        device.Cpu.RemoveAccessory(device.MemoryCard?.Mlfb);
        device.Cpu.AddAccessory(memoryCardToAdd);
        return true;
    }
}
