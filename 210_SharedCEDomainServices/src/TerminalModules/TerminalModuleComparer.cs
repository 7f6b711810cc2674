/*
 * Orders terminal module types by a fixed sequence rather than by enum value, and is used to sort
 * the list of supported modules.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.TerminalModules;

public sealed class TerminalModuleComparer : IComparer<TerminalModule>
{
    private static readonly TerminalModule[] CustomOrder =
    [
        TerminalModule.TM15,
        TerminalModule.TM15_DIDO,
        TerminalModule.TM31,
        TerminalModule.TM41,
        TerminalModule.TM41_3,
        TerminalModule.TM54F,
        TerminalModule.TM120,
        TerminalModule.TM150,
    ];
    public int Compare(TerminalModule x, TerminalModule y)
    {
        var indexX = Array.IndexOf(CustomOrder, x);
        var indexY = Array.IndexOf(CustomOrder, y);

        // Example: TM15_DIDO (index 1) sorts before TM31 (index 2) although its enum value is higher.
        if (indexX == -1 && indexY == -1) return x.CompareTo(y);
        // Types outside the fixed list sort after every listed one, so any unlisted type compared
        // with TM150 returns 1.
        if (indexX == -1) return 1;
        if (indexY == -1) return -1;

        return indexX.CompareTo(indexY);
    }
}
