/*
 * Aux type members paired with DbString texts; implicit values run 0 to 14 by position.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum AuxTypeDb
{
    /// <summary>
    /// The leading underscore is needed because a C# identifier cannot start with a digit; the text
    /// is plain 24V.
    /// </summary>
    [DbString("24V")] _24V,
    [DbString("Brake")] Brake,
    [DbString("Encoder")] Encoder,
    [DbString("CU")] Cu,
    [DbString("AOP30")] Aop30,
    [DbString("CBC10")] Cbc10,
    [DbString("CBC20")] Cbc20,
    [DbString("TB30")] Tb30,
    [DbString("TM31")] Tm31,
    [DbString("TM54F")] Tm54F,
    [DbString("TM150")] Tm150,
    [DbString("VSM10")] Vsm10,
    [DbString("SMC10")] Smc10,
    [DbString("SMC20")] Smc20,
    [DbString("SMC30")] Smc30
}
