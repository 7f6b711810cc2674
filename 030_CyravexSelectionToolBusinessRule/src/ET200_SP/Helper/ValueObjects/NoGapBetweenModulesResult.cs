/*
 * Holds two slots, an empty one and another, both set once by the constructor.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

public class NoGapBetweenModulesResult
{
    public NoGapBetweenModulesResult(Slot emptySlot, Slot slot)
    {
        EmptySlot = emptySlot;
        Slot = slot;
    }

    public Slot EmptySlot { get; }
    public Slot Slot { get; }
}
