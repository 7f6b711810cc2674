using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.CurveDataLib.Model;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// Automatic cable dimensioning of a load feeder on a change of the project, through the calculator, cable dimensioning
/// helper, data provider and disclaimer service that the configured plug-in joined. A new feeder has no switching and
/// protection devices yet, so it is not dimensioned. Its devices come from the plug-in's device creator, which reads the
/// devices' data from the host's catalogue and PmdData.db (written, and begun behind its hash check, as in
/// <see cref="DeviceSelectionTests" />). With its devices, the calculation reads the protector's curves from
/// CurveData.db, which the test writes with 093's own tables, and the breaker's trip current from the host's catalogue
/// (<see cref="DeviceSelectionTests.Catalogue" />). The curves carry no signature, so the signature check (public key in
/// the code, kept in force) leaves the feeder without curve data; the result says why and the project tree marks it.
/// </summary>
public class CableDimensioningTests
{
    private const string CurveFile = DeviceSelectionTests.Breaker + "_400V_DE.txt";

    private static bool curvesWritten;

    /// <summary>
    /// CurveData.db with the breaker's let-through energy curve at 400 V and the motor fuse's let-through energy and upper
    /// tripping curves at 400 V, unsigned (no CurveFileHash).
    /// </summary>
    private static void WriteCurveDatabase()
    {
        if (curvesWritten) return;
        curvesWritten = true;
        var path = Siemens.Dalrilin.CurveDataLib.Database.DatabaseHelper.GetDBPath();
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.Delete(path);
        using var db = new CurveDatabaseRelational();
        db.Initialize(path, isReadonly: false);
        db.CreateTables();
        db.Insert([new CurveSqlEntryModel
        {
            TypeVoltage = "DE", Protector = DeviceSelectionTests.Breaker, FileName = CurveFile, OriginalFileName = CurveFile,
            HeaderJson = JsonSerializer.Serialize(new CurveFileHeader { Mlfb_CircuitBreaker = DeviceSelectionTests.Breaker, FileName = CurveFile }),
            DataJson = JsonSerializer.Serialize(new CurveFileData { Points = new DataPoints { Ex = [100, 1000, 10000, 50000], Ey = [50, 1500, 6000, 9000] } }),
        }, FuseCurve("3NA3005_400V_DE.txt", [100, 1000, 10000, 50000], [300, 400, 500, 600]),
            // Tripping: currents (A) against times (s); 100 A trips the fuse within 0.4 s.
            FuseCurve("3NA3005_400V_AK_oT.txt", [30, 60, 100, 200], [100, 5, 0.4, 0.01])]);
    }

    private static CurveSqlEntryModel FuseCurve(string file, double[] ex, double[] ey) => new()
    {
        TypeVoltage = file.Contains("_DE") ? "DE" : "AK_oT", Protector = DeviceSelectionTests.MotorFuse, FileName = file, OriginalFileName = file,
        HeaderJson = JsonSerializer.Serialize(new CurveFileHeader { Mlfb_CircuitBreaker = DeviceSelectionTests.MotorFuse, FileName = file }),
        DataJson = JsonSerializer.Serialize(new CurveFileData { Points = new DataPoints { Ex = [.. ex], Ey = [.. ey] } }),
    };

    /// <summary>A new motor feeder (the host's defaults) of 1.5 kW, 3.4 A, on a new infeed.</summary>
    internal static IFeederIec NewMotorFeeder(DesignerHost host)
    {
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        var load = (ElectricalLoadIecModel)host.Plugin.Environments.Iec.GetElectricalLoads(feeder.LoadFeederGroup).Single();
        load.Power = ValueWithUnit.Create(1.5, Unit.KiloWatt);
        load.Current = ValueWithUnit.Create(3.4, Unit.Ampere);
        host.Plugin.LoadDataProviderIec.SaveElectricalLoad((IDevice)host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice), load);
        return feeder;
    }

    /// <summary>
    /// The feeder made fuseless and equipped as the feeder page equips it with a selection: breaker, contactor and thermal
    /// overload relay complemented from the catalogue as the selector complements them, put into the controls group by the
    /// plug-in's device creator (the host's device factory makes the devices). The creator reads PmdData.db too.
    /// </summary>
    private static IFeederIec WithDevices(DesignerHost host, IFeederIec feeder)
    {
        DeviceSelectionTests.WritePmdDatabase();
        feeder.ProtectionType = ProtectionType.Fuseless;
        host.Plugin.Environments.Iec.SaveFeeder(feeder, host.Graph);
        var load = new IecDeviceSelectorInputArgs
        {
            MainCircuitVoltage = 400, Current = 3.4, ConnectionType = ConnectionType.ScrewTerminal, TemperatureInsidePanel = 35,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 50,
        };
        ComplementedMlfb Selected(string mlfb) => DeviceProviderFactory.CreateDeviceProvider("^" + mlfb + "$", host.Plugin.Services.Backend).ComplementMlfb(load).Single();
        var selection = new IecDeviceSelectorResult();
        selection.SetAllShortCircuitProtectionMlfbs([Selected(DeviceSelectionTests.Breaker)]);
        selection.SetAllSwitchingMlfbs([Selected(DeviceSelectionTests.Contactor)]);
        selection.SetAllOverloadProtectionMlfbs([Selected(DeviceSelectionTests.OverloadRelay)]);
        host.Plugin.FeederDevicesCreatorIec.CreateDevices(feeder, host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(), selection, host.Graph);
        return host.Plugin.Environments.Iec.GetFeeders(host.Graph).Single();
    }

    [Fact]
    public void A_motor_feeder_is_dimensioned_on_change_once_it_has_its_devices_with_the_disclaimer_shown_once()
    {
        WriteCurveDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = NewMotorFeeder(host);
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);

        host.Plugin.AutoCableDimensioningIec.OnChange(ChangeSetCreating(loadDevice));
        var withoutDevices = host.Plugin.DataProvider.GetCalculationResult(feeder);
        feeder = WithDevices(host, feeder);
        host.Plugin.AutoCableDimensioningIec.OnChange(ChangeSetCreating(loadDevice));

        Assert.Equal(CalculationStatus.NotSupported, withoutDevices.InsideCalculationStatus);
        Assert.Equal(CalculationStatus.NotSupported, withoutDevices.OutsideCalculationStatus);
        var result = host.Plugin.DataProvider.GetCalculationResult(feeder);
        Assert.Equal(CalculationStatus.MissingCurveData, result.InsideCalculationStatus);
        Assert.Equal(CalculationStatus.MissingCurveData, result.OutsideCalculationStatus);
        var controlsGroupId = feeder.ControlDevicesGroup.Id;
        Mock.Get(host.Backend.Object.StatusCalculationService).Verify(s => s.UpdateResult(
            It.Is<IReadOnlyAccessor>(group => group.Id == controlsGroupId), CableDimensioningProjectTreeStatus.CalculationGuid,
            CableDimensioningProjectTreeStatus.Failed), Times.Exactly(2));
        // The IEC disclaimer comes with the first dimensioning of the project only.
        host.Popups.Verify(p => p.AskUserForDisclaimerAcceptance(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(),
            It.IsAny<AcceptanceLifetime>()), Times.Once);
        Assert.True(host.Plugin.UserSettings.WasDisclaimerShownForProject);
    }

    [Fact]
    public void Behind_the_curve_signature_check_the_feeder_gets_its_cable_cross_sections()
    {
        WriteCurveDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = WithDevices(host, NewMotorFeeder(host));
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        // The argument factory as the helper creates it for the feeder (GetArgFactory); its validator reads the
        // breaker's curve, which the signature check rejects.
        var factory = Activator.CreateInstance(typeof(CableDimensioningHelperIec).Assembly.GetType("Siemens.Dalrilin.CPD.Product.ArgFactoryDefault")!,
            host.Plugin.DataProvider, feeder, infeed)!;
        var validator = (CurveDataValidator)factory.GetType().GetProperty("CurveDataValidator")!.GetValue(factory)!;
        Assert.False(validator.IsCurveDataMissing);
        Assert.False(validator.CurveDataIsValid);

        // Behind the check: the validator holds the curve as a passed check leaves it (the check stores nothing; no
        // signature is made), and the helper's controller dimensions the feeder from the factory's arguments.
        var controller = (CableDimensioningController)typeof(CableDimensioningHelperIec)
            .GetField("m_Controller", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(host.Plugin.CableDimensioningHelperIec)!;
        var args = (CableDimensioningArgsIec)factory.GetType().GetMethod("GetArgs")!.Invoke(factory, null)!;
        var result = controller.Calculate(args);

        // A 3.4 A motor on 20 m of PVC copper cable: the smallest copper cross-section inside and outside the panel,
        // checked against the breaker's let-through energy at the infeed's 50 kA and its trip current from the catalogue.
        Assert.True(result.Success);
        Assert.Equal(1.5, result.CrossSectionInside);
        Assert.Equal(1.5, result.CrossSectionOutside);
        Assert.Equal(9000, args.I2t_Factor);
        Assert.Equal(52 * 1.2, args.ShortCircuitTripCurrent, 6);
    }

    [Fact]
    public void Behind_the_curve_signature_check_a_load_group_breaker_gets_its_cable_cross_section()
    {
        WriteCurveDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        // The load group's breaker with its selection and rated current, its cable inside the panel as the repository
        // fills it from the host's feeder defaults.
        var breaker = new LoadGroupCbModel
        {
            SelectedLoadGroupCbDeviceProperties = new LoadGroupCbDeviceProperties { OrderNumber = DeviceSelectionTests.Breaker },
            LoadGroupCbRatedCurrent = ValueWithUnit.Create(3.4, Unit.Ampere),
            TemperatureInsideCabinet = ValueWithUnit.Create(35, Unit.DegreeCentiGrade),
            CableCharactersticsInsideCabinet = new IecCablePropertiesModel
            {
                NoOfLoadsInDuct = 1, ConductorMaterial = Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Copper,
                Isolation = Isolation.PVC, IecInstallationMethod = IecInstallationMethod.C,
            },
        };
        // The argument factory as AutoLoadGroupCableDimensioningCalculatorIec creates it, and the plug-in's controller.
        var factory = Activator.CreateInstance(typeof(CableDimensioningHelperIec).Assembly.GetType(
            "Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation.CableDimArgsFactory.LoadgroupArgFactory")!,
            host.Plugin.DataProvider, breaker, infeed.InfeedSettings, host.Plugin.Environments.Iec.LoadDefaultsIec)!;
        var controller = (CableDimensioningController)typeof(CableDimensioningHelperIec)
            .GetField("m_Controller", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(host.Plugin.CableDimensioningHelperIec)!;

        // Its one section is the one inside the panel that the IEC calculation sizes.
        var result = controller.Calculate((CableDimensioningArgsIec)factory.GetType().GetMethod("GetArgs")!.Invoke(factory, null)!);

        Assert.True(result.Success);
        Assert.Equal(1.5, result.CrossSectionInside);
    }

    /// <summary>
    /// The feeder selected and equipped as the feeder page does it (IecDirectOnlineClassicControlsDeviceSelectionHelper,
    /// device creator), then dimensioned behind the curve signature check as in the test above: the helper's controller on
    /// the factory's arguments.
    /// </summary>
    private static (IecDeviceSelectorResult Selection, IFeederIec Feeder, CableDimensioningArgsIec Args, CableDimensioningResults Result)
        SelectedAndDimensioned(DesignerHost host, IFeederIec feeder)
    {
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        var selection = Assert.Single(new IecDirectOnlineClassicControlsDeviceSelectionHelper(host.Plugin.Services.Backend,
            new IecBaseDOlFilter(host.Plugin.Services.Backend)).SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _));
        host.Plugin.FeederDevicesCreatorIec.CreateDevices(feeder, infeed, selection, host.Graph);
        feeder = host.Plugin.Environments.Iec.GetFeeders(host.Graph).Single();
        var factory = Activator.CreateInstance(typeof(CableDimensioningHelperIec).Assembly.GetType("Siemens.Dalrilin.CPD.Product.ArgFactoryDefault")!,
            host.Plugin.DataProvider, feeder, infeed)!;
        var controller = (CableDimensioningController)typeof(CableDimensioningHelperIec)
            .GetField("m_Controller", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(host.Plugin.CableDimensioningHelperIec)!;
        var args = (CableDimensioningArgsIec)factory.GetType().GetMethod("GetArgs")!.Invoke(factory, null)!;
        return (selection, feeder, args, controller.Calculate(args));
    }

    [Fact]
    public void A_fused_direct_on_line_motor_feeder_gets_the_fused_row_and_its_cable_cross_sections()
    {
        WriteCurveDatabase();
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());

        var (selection, feeder, args, result) = SelectedAndDimensioned(host, NewMotorFeeder(host));

        // The host's default protection is fused: the fuse row (no breaker), the fuse's trip current at 0.4 s.
        Assert.Equal(ProtectionType.Fused, feeder.ProtectionType);
        Assert.Equal(DeviceSelectionTests.MotorFuse, selection.ShortCircuitProtectionMlfb.ArticleMlfb);
        Assert.Equal(DeviceSelectionTests.MotorFuse, feeder.ShortCircuitProtectionDevice.OrderNumber);
        Assert.Equal(100, args.ShortCircuitTripCurrent, 6);
        Assert.True(result.Success);
    }

    [Theory]
    [InlineData(ProtectionType.MotorProtectiveCircuitBreaker)]
    [InlineData(ProtectionType.CircuitBreakerAndOverloadRelay)]
    public void A_direct_on_line_motor_feeder_under_either_protection_of_the_feeder_page_gets_the_breaker_row_and_its_cable_cross_sections(ProtectionType protection)
    {
        WriteCurveDatabase();
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = NewMotorFeeder(host);
        // As the feeder page's protection choice stores it (FeederIecMotorDirectOnlineConfigureViewModel.AvailableProtectionTypes).
        feeder.ProtectionType = protection;
        host.Plugin.Environments.Iec.SaveFeeder(feeder, host.Graph);

        var (selection, equipped, args, result) = SelectedAndDimensioned(host, feeder);

        // Of the breaker row and its fused twin, the breaker row; the breaker's trip current from the catalogue.
        Assert.Equal(protection, equipped.ProtectionType);
        Assert.Equal(DeviceSelectionTests.Breaker, selection.ShortCircuitProtectionMlfb.ArticleMlfb);
        Assert.Equal(DeviceSelectionTests.Breaker, equipped.ShortCircuitProtectionDevice.OrderNumber);
        Assert.Equal(52 * 1.2, args.ShortCircuitTripCurrent, 6);
        Assert.True(result.Success);
    }

    [Fact]
    public void A_ul_motor_feeder_with_its_breaker_and_contactor_gets_its_cable_cross_sections()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederUlGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Ul.GetFeeders(host.Graph));
        // A 2 hp motor of 3.4 A at 480 V with the efficiency that the load page proposes for its power.
        var load = (ElectricalLoadUlModel)host.Plugin.Environments.Ul.GetElectricalLoads(feeder.LoadFeederGroup).Single();
        load.Power = ValueWithUnit.Create(2, Unit.HorsePower);
        load.CurrentFlc = load.CurrentFla = ValueWithUnit.Create(3.4, Unit.Ampere);
        load.EfficiencyFactor = UlConstants.GetDefaultEfficiency(2, UlMainCircuitVoltage.AC480);
        host.Plugin.LoadDataProviderUl.SaveElectricalLoad((IDevice)host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice), load);
        // Equipped as the UL feeder page equips it: the breaker (with the overload protection) and the contactor of the
        // master table's combination, put into the controls group by the plug-in's device creator.
        var selection = new UlBaseDOlFilter(host.Plugin.Services.Backend).SelectBestFeeder(new UlDeviceSelectorInputArgs
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = 3.4, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.F, StartType = StartType.Direct, OverloadProtection = feeder.OverloadProtection,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = 65, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        }, out _, out _).Single();
        host.Plugin.FeederDevicesCreatorUl.CreateDevices(feeder, host.Plugin.Environments.Ul.GetInfeeds(feeder.LoadFeederGroup).Single(), selection, host.Graph);
        feeder = host.Plugin.Environments.Ul.GetFeeders(host.Graph).Single();

        host.Plugin.AutoCableDimensioningUl.CalculateFeeders([feeder]);

        // The feeder's overload protection is in its breaker (the host's default): no overload relay is missing. The UL
        // calculation reads no curves; a 3.4 A motor gets the loads' minimum cross-section (AWG 10) inside and outside.
        Assert.Equal(CpdOverloadProtection.InMCB, feeder.OverloadProtection);
        var result = host.Plugin.DataProvider.GetCalculationResult(feeder);
        Assert.Equal(CalculationStatus.Ok, result.InsideCalculationStatus);
        Assert.Equal(CalculationStatus.Ok, result.OutsideCalculationStatus);
        Assert.Equal(UlCrossSection.AWG_10, result.CrossSectionInside);
        Assert.Equal(UlCrossSection.AWG_10, result.CrossSectionOutside);
    }

    /// <summary>The host's change set of a transaction that created <paramref name="device" /> (its constructor is the host's).</summary>
    internal static GraphChangeSet ChangeSetCreating(IReadOnlyDevice device)
    {
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single();
        var arguments = constructor.GetParameters().Select(parameter => parameter.Name == "createdDevices"
            ? new[] { device }
            : parameter.ParameterType.IsEnum
                ? Enum.ToObject(parameter.ParameterType, (int)GraphChangeReason.Change)
                : Array.CreateInstance(parameter.ParameterType.GetGenericArguments()[0], 0)).ToArray();
        return (GraphChangeSet)constructor.Invoke(arguments);
    }
}
