/*
 * Lists twenty-six signal connection kinds, each tagged with a DbString text and numbered from 1,
 * so the default 0 matches no member.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    public enum SignalConnectionTypeDb
    {
        [DbString("SIG_INT_M12HTL")]
        SIG_INT_M12HTL = 1,
        [DbString("SIG_INT_M12SSI")]
        SIG_INT_M12SSI,
        /// <summary>
        /// This is not a flag enum, so a "+" text is a single member with its own number, 3, not
        /// the sum of the two before it. The "+" becomes an underscore in the name.
        /// </summary>
        [DbString("SIG_INT_M12HTL+M12SSI")]
        SIG_INT_M12HTL_M12SSI,
        [DbString("SIG_INT_TERMINALS")]
        SIG_INT_TERMINALS,
        [DbString("SIG_INT_SUBD")]
        SIG_INT_SUBD,
        [DbString("SIG_INT_TERMINALS+SUBD")]
        SIG_INT_TERMINALS_SUBD,
        [DbString("SIG_SMC10")]
        SIG_SMC10,
        [DbString("SIG_SMC20")]
        SIG_SMC20,
        [DbString("SIG_SMC30_TERMINALS")]
        SIG_SMC30_TERMINALS,
        [DbString("SIG_SMC30_SUBD")]
        SIG_SMC30_SUBD,
        [DbString("SIG_SMC30_TERMINALS+SUBD")]
        SIG_SMC30_TERMINALS_SUBD,
        [DbString("SIG_SMC40")]
        SIG_SMC40,
        [DbString("SIG_SME20")]
        SIG_SME20,
        [DbString("SIG_SME25")]
        SIG_SME25,
        [DbString("SIG_SME120")]
        SIG_SME120,
        [DbString("SIG_SME125")]
        SIG_SME125,
        /// <summary>
        /// BRAKE and the temperature members take the numbers 17 to 21 in sequence.
        /// </summary>
        [DbString("BRAKE")]
        BRAKE,
        [DbString("TEMPERATURE")]
        TEMPERATURE,
        [DbString("TEMPERATURE_TM120")]
        TEMPERATURE_TM120,
        [DbString("TEMPERATURE_SME120")]
        TEMPERATURE_SME120,
        [DbString("TEMPERATURE_SME125")]
        TEMPERATURE_SME125,
        /// <summary>
        /// The SIG_INT_SMC members come last, at 22 to 26, so their numbers do not sit next to
        /// SIG_SMC10 to SIG_SMC30, which are 7 to 11.
        /// </summary>
        [DbString("SIG_INT_SMC10")]
        SIG_INT_SMC10,
        [DbString("SIG_INT_SMC20")]
        SIG_INT_SMC20,
        [DbString("SIG_INT_SMC30_TERMINALS")]
        SIG_INT_SMC30_TERMINALS,
        [DbString("SIG_INT_SMC30_SUBD")]
        SIG_INT_SMC30_SUBD,
        [DbString("SIG_INT_SMC30_TERMINALS+SUBD")]
        SIG_INT_SMC30_TERMINALS_SUBD,
    }
}
