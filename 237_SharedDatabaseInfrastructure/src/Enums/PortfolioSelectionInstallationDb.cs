/*
 * Marks installation kinds as bits that can combine: 3 means Decentral and Cabinet together, and 0
 * matches no member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum PortfolioSelectionInstallationDb
    {
        [DbString("Decentral")]
        Decentral = 1,
        [DbString("Cabinet")]
        Cabinet = 2,
    }
}
