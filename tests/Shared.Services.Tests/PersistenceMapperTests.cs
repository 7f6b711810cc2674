/*
 * Checks that the mappers between domain values and their persisted forms are inverses. Every
 * control-unit enum value must survive a round trip, sensing codes 0 to 3 must map both ways, and
 * a supply system must be stored as its voltage, phase count and frequency.
 */
using System;
using System.Diagnostics;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.DomainModel.Commons.Enums;
using Xunit;

namespace Shared.Services.Tests;

public class PersistenceMapperTests
{
    [Fact]
    public void ControlUnitEnumsRoundTrip()
    {
        foreach (PerformanceLevel level in Enum.GetValues<PerformanceLevel>())
        {
            Assert.Equal(level, level.ToPersisted().ToDomain());
        }
        foreach (ControlUnitGeneration generation in Enum.GetValues<ControlUnitGeneration>())
        {
            Assert.Equal(generation, generation.ToPersisted().ToDomain());
        }
        // A persisted value that has no domain counterpart must raise UnreachableException rather
        // than give a default.
        Assert.Throws<UnreachableException>(() => ((PersistedPerformanceLevel)42).ToDomain());
    }

    [Fact]
    public void SafetyActualValueSensingCodesRoundTrip()
    {
        for (int code = 0; code <= 3; code++)
        {
            Assert.Equal(code, PortfolioPersistenceMapper.ToSafetyActualValueSensing(code).ToPersisted());
        }
        Assert.Equal(SafetyActualValueSensing.DoubleEncoderSystem, PortfolioPersistenceMapper.ToSafetyActualValueSensing(3));
        // Code 4 is just past the mapped range of 0 to 3, so it must throw the same way.
        Assert.Throws<UnreachableException>(() => PortfolioPersistenceMapper.ToSafetyActualValueSensing(4));
    }

    [Fact]
    public void SupplySystemIsStoredAsVoltagePhasesFrequency()
    {
        // A null persisted supply system reads as UNKNOWN rather than throwing.
        Assert.Equal(StandardSupplySystem.UNKNOWN, ((PersistedStandardSupplySystem)null).ToDomain());
        var stored = StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz.ToPersisted();
        // The stored parts of 400V 3AC 50Hz are the numbers 400, 3 and 50, and they must rebuild
        // the same enum value.
        Assert.Equal((400, 3, 50), (stored.Voltage, stored.Phases, stored.Frequency));
        Assert.Equal(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, stored.ToDomain());
    }
}
