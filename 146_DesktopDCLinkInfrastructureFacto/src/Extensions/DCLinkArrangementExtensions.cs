/*
 * Returns a DC link's arrangement rows in serpentine order: rows at even indices keep their order
 * and rows at odd indices are reversed.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.Infrastructure.Factories.Extensions;

public static class DCLinkArrangementExtensions
{
    public static IReadOnlyList<IReadOnlyList<ArrangementItem>> GetArrangementRows(this IReadOnlyDCLink dcLink)
    {
        if (dcLink == null)
        {
            // A null link gives an empty list rather than an exception.
            return [];
        }

        return dcLink.GetArrangement()
            .Select((row, index) =>
            {
                // for even index no reverse
                if (index % 2 == 0)
                {
                    return row;
                }

                // for odd index reverse the row
                var reversed = row.Reverse().ToArray();
                return reversed;
            })
            .ToArray();
    }
}
