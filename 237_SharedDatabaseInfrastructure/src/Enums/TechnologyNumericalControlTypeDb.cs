/*
 * Marks three numerical control types as bit flags 1, 2 and 4, so all three together give 7.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum TechnologyNumericalControlTypeDb
    {
        [DbString("808D Advanced")]
        Sinumerik808DAdvanced = 1,
        [DbString("MC")]
        SinumerikMc = 2,
        [DbString("One")]
        SinumerikOne = 4,
    }
}
