/*
 * Flags enum where None is bit 1, not zero; zero matches no member.
 */
using System;

namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
[Flags]
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_ExplosionProtectionDust))]
public enum ExplosionProtectionDust
{
    None = 1,
    ExTbZone21 = 2,
    ExTcZone22 = 4
}
