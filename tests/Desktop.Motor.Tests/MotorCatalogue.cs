using System;
using System.Collections.Generic;
using System.IO;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Entities.System;
using Shared.Database.Infrastructure.Enums;

namespace Desktop.Motor.Tests;

/// <summary>
/// A product database file with the smallest motor catalogue that the motor services accept: one series of complete
/// asynchronous torque motors that runs on one converter series, one motor with its derating, operational data for 380 V and its torque curves at 380 V and 480 V.
/// The context creates the schema itself (EnsureCreated); 190 hands the services a SizerContextProvider on the file.
/// </summary>
internal sealed class MotorCatalogue : IDisposable
{
    public const int MotorSeriesId = 10;
    public const int ConverterSeriesId = 1;
    public const string OrderNumber = "1FW3150-1BC00";

    private readonly string _path = Path.Combine(Path.GetTempPath(), $"motors-{Guid.NewGuid():N}.db");
    private readonly SqliteConnectionPool _pool = new();

    /// <param name="technology">The motor's technology as the catalogue row states it (A, S or R).</param>
    public MotorCatalogue(MotorTechnologyDb technology = MotorTechnologyDb.Asynchronous)
    {
        using var context = new SizerContext(_path, false, null, null, _pool);
        context.Database.EnsureCreated();
        context.PortSelMotorSeries.Add(new MotorSeriesDb
        {
            Id = MotorSeriesId, Description = "1FW3", Type = MotorSolutionDb.TorqueComplete, IsSiemens = true,
            CurrentCalculationHandling = CurrentCalculationHandlingDb.NoLimitation,
            MaxExplosionProtectionGas = ExplosionProtectionGasDb.None, MaxExplosionProtectionDust = ExplosionProtectionDustDb.None,
            AmbientTemperatureMax = 40, InstallationAltitudeMax = 1000, MaxDcLinkVoltage = 720
        });
        context.MotorFreqConvCombinations.Add(new MotorFreqConvCombinationDb { Id = 1, MotorSeriesId = MotorSeriesId, FreqConvSeriesId = ConverterSeriesId });

        // Torque over speed (1/min): 1.3 Nm continuous up to the rated speed, 3.8 Nm at most.
        var curve = new MotorCurveDb
        {
            Id = 1, CharacteristicId = "K1", MaxCurveShiftFactor = 1, ReferenceVoltage = 380,
            ContinuousMotorCurve = Curve((0, 1.6), (3000, 1.45), (6000, 1.3), (8000, 0.9)),
            MaxMotorCurve = Curve((0, 3.8), (6000, 3.8), (8000, 2.4)),
            VoltageLimitCurve = Curve((0, 3.8), (6000, 3.8), (8000, 2.4))
        };
        // The same curves measured at 480 V: a second reference voltage that the curve builders interpolate towards.
        var curve480 = new MotorCurveDb
        {
            Id = 2, CharacteristicId = "K2", MaxCurveShiftFactor = 1, ReferenceVoltage = 480,
            ContinuousMotorCurve = Curve((0, 1.6), (3000, 1.45), (6000, 1.3), (8000, 1.0)),
            MaxMotorCurve = Curve((0, 3.8), (6500, 3.8), (8000, 2.8)),
            VoltageLimitCurve = Curve((0, 3.8), (6500, 3.8), (8000, 2.8))
        };
        var operational = new McMotorOperationalDb
        {
            Id = 1, OrderNumberRef = OrderNumber, ShortOptionsRef = "", FreqConvSeriesId = ConverterSeriesId, Connection = ConnectionTypeDb.Star,
            ReferenceVoltage = 380, Ident = "1FW3150-1BC00 380V", MinVoltage = 300, MaxVoltage = 480, MaxDcLinkVoltage = 720,
            RatedPower = 820, RatedTorque = 1.3, MaxTorque = 3.8, StallTorque = 1.6, RatedSpeed = 6000, MaxSpeed = 8000,
            RatedCurrent = 1.8, MagnetizingCurrent = 0.8, MaxCurrent = 5.4, StallCurrent = 2.2, RatedFrequency = 300, Efficiency = 0.9,
            OverloadCheckMethod = OverloadCheckMethodDb.NoCheck
        };
        var product = new McMotorProductDb
        {
            Id = 1, OrderNumber = OrderNumber,
            Basic = new McMotorBasicDb
            {
                SeriesId = MotorSeriesId, SeriesName = "1FW3", Technology = technology, Type = MotorTypeDb.TorqueComplete,
                CurrentCalculationMethod = CurrentCalculationMethodDb.Algorithm,
                CoolingMethod = MotorCoolingMethodDb.NaturalCooling, ShaftHeight = 20, ShaftHeightString = "20", NumberOfPoles = 6,
                MotorInertia = 0.000028, ThermalTimeConstant = 900, MaxAltitude = 1000, MaxAmbientTemperature = 40,
                ExplosionProtectionGas = ExplosionProtectionGasDb.None, ExplosionProtectionDust = ExplosionProtectionDustDb.None,
                DeratingCurveTorque = new CurveDataDb<CurvePoint3DDb> { CurvePoints = new List<CurvePoint3DDb> { new(0, 0, 1), new(1000, 40, 1) } },
                DeviceVersion = "1"
            }
        };
        context.MotorCurves.AddRange(curve, curve480);
        context.McMotorOperationalData.Add(operational);
        context.McMotorProducts.Add(product);
        context.McMotorCombinations.Add(new McMotorCombinationDb { Id = 1, ProductId = 1, OperationalId = 1 });
        context.McMotorCurveCombinations.AddRange(new McMotorCurveCombinationDb { OperationalId = 1, CurveId = 1 },
            new McMotorCurveCombinationDb { OperationalId = 1, CurveId = 2 });
        context.SaveChanges();
    }

    /// <summary>Writes further rows, or changes to the rows above, that a test needs on the same file.</summary>
    public void Write(Action<SizerContext> rows)
    {
        using var context = new SizerContext(_path, false, null, null, _pool);
        rows(context);
        context.SaveChanges();
    }

    /// <summary>The read-only context provider the program registers for the product database.</summary>
    public SizerContextProvider Provider() => new(_path, _pool);

    public const int GearboxSeriesId = 20;
    public const string GearboxId = "G1";

    /// <summary>
    /// Adds one standard helical gearbox (ratio 5, 20 Nm continuous output torque) that the catalogue motor drives directly,
    /// and returns the provider of the thermal-parameter store beside it (its own file; the gearbox has no thermal rows).
    /// </summary>
    public SizerDtbeContextProvider WriteGearbox()
    {
        using (var context = new SizerContext(_path, false, null, null, _pool))
        {
            var gearbox = new GearboxDb
            {
                Id = 1,
                General = new GearboxGeneralDb
                {
                    OrderNumber = "2KJ8001-1EA00", ShortOptions = "", GearboxId = GearboxId, SeriesId = GearboxSeriesId, SeriesDescription = "E86",
                    TypeShort = "E", Type = "Helical", TypeId = GearboxTypeDb.Helical, SizeIndex = 1, ShaftLength = 40, ShaftDiameter = 20,
                    ExplosionProtectionGas = ExplosionProtectionGasDb.None, ExplosionProtectionDust = ExplosionProtectionDustDb.None
                },
                Mechanical = new GearboxMechanicalDb
                {
                    RatioNumerator = 5, RatioDenominator = 1, Ratio = 5, Inertia = 0.00001, Efficiency = 0.95, OutputTorqueEmergencyStop = 60,
                    OutputTorqueContinuous = 20, OutputTorqueMax = 40, InputSpeedMax = 8000, Stages = 1
                }
            };
            context.Gearboxes.Add(gearbox);
            context.DistinctGearboxSeriesInfo.Add(new DistinctGearboxSeriesInfoDb { Id = 1, SeriesId = GearboxSeriesId, SeriesName = "E86" });
            context.MotorGearboxAdapterCombinations.Add(new MotorGearboxAdapterCombinationDb
            {
                Id = 1, OrderNumber = OrderNumber, ShortOptions = "", GearboxId = GearboxId, GearboxFKey = 1, ConnectionType = GearboxConnectionTypeDb.DirectOneProduct
            });
            context.SaveChanges();
        }
        return ThermalStore();
    }

    /// <summary>The provider of the thermal-parameter store beside the catalogue (no rows).</summary>
    public SizerDtbeContextProvider ThermalStore()
    {
        using (var thermal = new SizerDtbeContext(_dtbePath, false, "", null, null, _dtbePool)) thermal.Database.EnsureCreated();
        return new SizerDtbeContextProvider(_dtbePath, "", _dtbePool);
    }

    // A pool serves one database file, so the thermal store has its own (190 registers a second pool for it too).
    private readonly string _dtbePath = Path.Combine(Path.GetTempPath(), $"motors-dtbe-{Guid.NewGuid():N}.db");
    private readonly SqliteConnectionPool _dtbePool = new();

    internal static CurveDataDb<CurvePoint2DDb> Curve(params (double X, double Y)[] points)
    {
        var list = new List<CurvePoint2DDb>();
        foreach (var (x, y) in points) list.Add(new CurvePoint2DDb(x, y));
        return new CurveDataDb<CurvePoint2DDb> { CurvePoints = list };
    }

    public void Dispose()
    {
        _pool.Dispose();
        _dtbePool.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        File.Delete(_path);
        File.Delete(_dtbePath);
    }
}
