using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts;

/// <summary>
///   Extension methods for SignalType enum
/// </summary>
public static class SignalTypeEnumExtension
{
    /// <summary>
    ///     Get the text id for a signalType enum
    /// </summary>
    /// <param name="signalType">The signalType enum to check</param>
    /// <returns>The text id of the signalType</returns>
    public static string GetTextId(this SignalType signalType)
    {
        // Several values show the same text according to the trailing comments (the four EnDat 2.2
        // variants, SinCos and SinCosNoCD). Each still has its own key, so they stay
        // distinguishable in the translation table. DeriveFromArticleOrderNumber shares its key
        // with PowerCableVariant. An unlisted value yields a literal with the enum name.
        return signalType switch
        {
            SignalType.UseOrderNumber => "ID_DeriveFromArticleOrderNumber",  // = doesn't matter
            SignalType.Temperature => "ID_AlienSignalTypeTemp",  //Signal: [<TEMP / (HIPERFACE® DSL)> / DQ]
            SignalType.Dq => "ID_AlienSignalTypeDq",  //Signal: [TEMP / <DQ>]
            SignalType.Resolver => "ID_AlienSignalTypeResolver",  //Signal: <Resolver>
            SignalType.Htl => "ID_AlienSignalTypeHtl",  //Signal: [HIPERFACE® / HTL / TTL] <(24 V)>
            SignalType.Ttl => "ID_AlienSignalTypeTtl",  //Signal: [HIPERFACE® / HTL / TTL] <(5 V)>
            SignalType.SinCos => "ID_AlienSignalTypeSinCos",  //Signal: <(HIPERFACE® DSL) / HIPERFACE®>
            SignalType.SinCos_NoCD => "ID_AlienSignalTypeSinCosNoCD",  //Signal: <(HIPERFACE® DSL) / HIPERFACE®>
            SignalType.Endat2_1 => "ID_AlienSignalTypeEndat21",  //Signal: <EnDat - 2.1>
            SignalType.Endat2_2_01 => "ID_AlienSignalTypeEndat2201",  //Signal: <EnDat - 2.2>
            SignalType.Endat2_2_02 => "ID_AlienSignalTypeEndat2202",  //Signal: <EnDat - 2.2>
            SignalType.Endat2_2_21 => "ID_AlienSignalTypeEndat2221",  //Signal: <EnDat - 2.2>
            SignalType.Endat2_2_22 => "ID_AlienSignalTypeEndat2222",  //Signal: <EnDat - 2.2>
            SignalType.Ssi => "ID_AlienSignalTypeSsi",  //Signal: ---
            SignalType.Ssi_HtlTtl => "ID_AlienSignalTypeHtlTtl",  //Signal: [HIPERFACE® / HTL / TTL] <(HTL / TTL)>
            SignalType.Ssi_SinCos => "ID_AlienSignalTypeSsiSinCos",  //Signal: <SSI/SinCos>
            _ => "<unknown signalType: " + signalType  // should never occur
        };
    }
}
