/*
 * Maps each value of ExplosionProtectionGasPortfolio to the matching ExplosionProtectionGas
 * member, so Ex_db_Zone1 becomes ExDbZone1. Unlisted values throw ArgumentOutOfRangeException
 * instead of passing through.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums;

public static class ExplosionProtectionGasExtension
{
    public static ExplosionProtectionGas ToSizerEnum(this ExplosionProtectionGasPortfolio exProtectionGasPortfolio)
    {
        return exProtectionGasPortfolio switch
        {
            ExplosionProtectionGasPortfolio.None => ExplosionProtectionGas.None,
            ExplosionProtectionGasPortfolio.Ex_db_Zone1 => ExplosionProtectionGas.ExDbZone1,
            ExplosionProtectionGasPortfolio.Ex_ec_Zone2 => ExplosionProtectionGas.ExEcZone2,
            _ => throw new ArgumentOutOfRangeException(nameof(exProtectionGasPortfolio))
        };
    }
}
