/*
 * Flags enum where None is bit 1, not zero; zero matches no member.
 */
using System;

namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
[Flags]
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_ExplosionProtectionGas))]
public enum ExplosionProtectionGas
{
    None = 1,
    ExDbZone1 = 2,
    ExEcZone2 = 4
}
