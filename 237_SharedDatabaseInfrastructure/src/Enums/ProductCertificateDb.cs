/*
 * Marks certificates as bit flags from 1 to 16 that can combine, so CE with EAC gives 1 + 8 = 9.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum ProductCertificateDb
    {
        [DbString("CE")]
        CE = 1,
        /// <summary>
        /// Slashes and hyphens cannot appear in identifiers, so "UL-R/CSA" becomes ULR_CSA.
        /// </summary>
        [DbString("UL-R/CSA")]
        ULR_CSA = 2,
        [DbString("CCC/CEL")]
        CCC_CEL = 4,
        [DbString("EAC")]
        EAC = 8,
        [DbString("KC")]
        KC = 16
    }
}
