/*
 * Maps each value of ExplosionProtectionDustPortfolio to the matching ExplosionProtectionDust
 * member. Any other value throws ArgumentOutOfRangeException, so a new portfolio member needs its
 * own case here.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums;

public static class ExplosionProtectionDustExtension
{
    public static ExplosionProtectionDust ToSizerEnum(this ExplosionProtectionDustPortfolio exProtectionDustPortfolio)
    {
        return exProtectionDustPortfolio switch
        {
            ExplosionProtectionDustPortfolio.None => ExplosionProtectionDust.None,
            ExplosionProtectionDustPortfolio.Ex_tb_Zone21 => ExplosionProtectionDust.ExTbZone21,
            ExplosionProtectionDustPortfolio.Ex_tc_Zone22 => ExplosionProtectionDust.ExTcZone22,
            _ => throw new ArgumentOutOfRangeException(nameof(exProtectionDustPortfolio))
        };
    }
}
