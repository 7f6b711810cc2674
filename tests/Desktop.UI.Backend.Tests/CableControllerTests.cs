/*
 * Wires the power and signal cable controllers over real cable services and fake motor, converter
 * and database inputs, and checks their results. The power test lets the cable controller pick
 * from two candidate cables for one reference. It then lets the current check controller validate
 * the chosen article: first the 20 A cable, then a 5 A one written into the shared settings
 * provider. The signal test builds a fresh settings provider and controller for each required
 * length and compares that length with a permitted 20 m. Clone on the fakes returns the fake
 * itself, so any copy a controller takes gives the same answers.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Cable.UI.Backend.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetAddPowerCables;
using Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;
using Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class CableControllerTests
{
    // A fixed-length 10 m power cable carrying maxCurrent amperes at any ambient temperature.
    private static BasePowerCable PowerCable(string orderNumber, double maxCurrent) =>
        new(new CableGeneralData("cable " + orderNumber, true, null, false, "4x1.5", new SZDouble(10), null, null, null, false, false,
                PreAssemblingType.PAT_PREASSEMBLED, "M23", "X1"),
            orderNumber, CableConnectorMotorSideStarDelta.Unknown, null, [], null, true, new SZDouble(maxCurrent), new SZDouble(0.01),
            new CurveData2D([new CurvePoint2D(0, 1.0), new CurvePoint2D(60, 1.0)]), null);

    [Fact]
    public void Power_cable_is_chosen_by_the_cable_controller_and_checked_by_the_current_check_controller()
    {
        // The connection variant names reference REF1; the database offers a 20 A and a 5 A cable for it. The motor needs 10 A.
        var strong = PowerCable("6FX50025DN060AA0", 20);
        // The weak cable's 5 A is below the motor's 10 A; the strong cable's 20 A covers it.
        var weak = PowerCable("6FX50025DN160AA0", 5);
        // The database returns both cables for REF1 only, weak one first, so picking the first
        // entry would not pass the check. Single-cable lookup matches the order number exactly.
        IDBAdapterForCables db = Fake<IDBAdapterForCables>.Of((m, args) => m switch
        {
            "GetBasePowerCablesFromOrderNumber" => (string)args[0] == "REF1" ? new List<BasePowerCable> { weak, strong } : null,
            "GetBasePowerCableFromOrderNumber" => new[] { strong, weak }.FirstOrDefault(c => c.OrderNumber == (string)args[0]),
            _ => null
        });
        // Declared before the assignment so that the Clone branch can return this same fake.
        IMotorDataForPowerCables motor = null;
        motor = Fake<IMotorDataForPowerCables>.Of((m, _) => m switch { "GetRelevantMotorCurrent" => new SZDouble(10), "Clone" => motor, _ => null });
        IConverterDataForPowerCables converter = null;
        // Converter fake with a fixed terminal voltage of 400, a DC link voltage of 600 and a
        // relevant current of 12 A; Clone returns itself.
        converter = Fake<IConverterDataForPowerCables>.Of((m, _) => m switch
        {
            "Clone" => converter,
            "GetTerminalVoltage" => 400.0,
            "GetDcLinkVoltage" => 600.0,
            "GetRelevantConverterCurrent" => new SZDouble(12),
            _ => null
        });
        var motorData = Fake<IMotorDataForPowerCablesFactory>.Of((m, _) => m == "GetMotorDataForPowerCables" ? motor : null);
        var converterData = Fake<IConverterDataForPowerCablesInterfaceProvider>.Of((m, _) => m == "GetConverterDataForPowerCables" ? converter : null);
        ISelectedMotorInfo motorInfo = null;
        motorInfo = Fake<ISelectedMotorInfo>.Of((m, _) => m == "Clone" ? motorInfo : null);
        var selectedMotor = Fake<ISelectedMotorInfoFactory>.Of((m, _) => m == "GetSelectedMotorInfo" ? motorInfo : null);
        // Both controllers are created for this axis, identified as axis-1.
        IReadOnlyAxis axis = Fake<IReadOnlyAxis>.Of((m, _) => m == "get_Id" ? "axis-1" : null);
        var infrastructure = new ServiceInfrastructure(null, LoadControllerTests.Logging);

        // Wired as 190's DependencyBuilder does: the factories over the cable services, one settings provider per dialog.
        var settings = new PowerConnectionSettingsProvider();
        // One connection variant whose cable reference is REF1, the only reference the database
        // answers for.
        settings.SetPowerConnectionVariantInfos([new ConnectionVariantInfo(false, false, [], new ConnectionCableRefs("REF1", null, []))], false);
        // The cable controller and the check controller share one settings provider, so the
        // article the first one publishes is the one the second one checks.
        var cableController = new PowerConnectionSelectionCableControllerFactory(new SS_GetBasicPowerCables(infrastructure, db),
            new SS_GetAddPowerCables(infrastructure, db), Fake<ISS_GetImageId>.Of(), motorData, selectedMotor, converterData,
            Fake<ISizerGlobalization>.Of()).Create(settings, axis);
        var checkController = new PowerConnectionDetailsCurrentCheckControllerFactory(new SS_GetCurrentCheckDetails(infrastructure, db),
            motorData, converterData).Create(axis, settings);

        // Runs the selection. Afterwards the segmentation is Basic and the chosen basic cable is
        // the 20 A one.
        cableController.UpdateContent();

        // Only the 20 A cable passes the current check, so it is chosen and published as the basic cable article.
        Assert.Equal(CableSegmentationType.Basic, cableController.GetCableSegmentationType());
        // Hyphens are removed before comparing, so the assert does not depend on how the returned
        // order number is formatted.
        Assert.Equal("6FX50025DN060AA0", ArticleWithQuantity.RemoveHyphens(cableController.GetSelectedBasicCable().OrderNumber));
        Assert.Contains(settings.GetCableArticles(), a => a.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable
            && ArticleWithQuantity.RemoveHyphens(a.OrderNumber) == "6FX50025DN060AA0");

        // The check reads the article the cable controller wrote into the settings.
        checkController.UpdateContent();
        var details = checkController.GetCurrentCheckDetailsData();
        Assert.Equal(ValidationResult.Ok, details.ValidationResult);
        // The check reports the cable's 20 A maximum and labels the motor current as the rated
        // current.
        Assert.Equal(20, details.MaxCurrentCable.Value!.Value, 6);
        Assert.Equal("ID_MotorRatedCurrent", details.RelevantMotorCurrent.Description);

        // A cable article that carries less than the motor needs is reported as an error.
        settings.SetCableArticles([new CableArticleInformation(ArticleAtConnectionType.BasicCable, weak.OrderNumber, string.Empty, false, false,
            new SZDouble(10), string.Empty, string.Empty, string.Empty, string.Empty)]);
        // The check now reads the replaced article from the settings: 5 A against a 10 A motor
        // current gives Error.
        checkController.UpdateContent();
        Assert.Equal(ValidationResult.Error, checkController.GetCurrentCheckDetailsData().ValidationResult);
    }

    [Fact]
    public void Signal_cable_length_is_checked_against_the_permissible_length_through_the_length_check_controller()
    {
        // The chosen signal cable (no length data in the database) is as long as the required minimum length; 20 m are permitted.
        IDBAdapterForCables db = Fake<IDBAdapterForCables>.Of();
        IPermissibleCableLengthProvider permissible = null;
        // The permissible length is a fixed 20 m, and Clone returns the same fake.
        permissible = Fake<IPermissibleCableLengthProvider>.Of((m, _) => m switch { "GetPermissibleCableLength" => new SZDouble(20), "Clone" => permissible, _ => null });
        var permissibleFactory = Fake<IPermissibleSignalCableLengthProviderFactory>.Of((m, _) => m == "Create" ? permissible : null);
        IReadOnlyAxis axis = Fake<IReadOnlyAxis>.Of((m, _) => m == "get_Id" ? "axis-1" : null);
        ISelectedMotorInfo motorInfo = null;
        // Motor fake with a fixed signal-connection identifier; the converter fake below reports
        // one selected product.
        motorInfo = Fake<ISelectedMotorInfo>.Of((m, _) => m switch { "Clone" => motorInfo, "GetMotorIdentifier4SignalConn" => "1FK70425AF711AA0", _ => null });
        ISelectedConverterInfo converterInfo = null;
        converterInfo = Fake<ISelectedConverterInfo>.Of((m, _) => m switch
        {
            "Clone" => converterInfo,
            "GetSelectedProducts" => new List<string> { "6SL31201TE150AD0" },
            _ => null
        });
        // Real length-check service over an empty database fake. The factories return the fixed
        // motor, converter and permissible-length fakes.
        var controllerFactory = new SignalConnectionDetailsLengthCheckControllerFactory(
            new SS_GetSignalConnLengthCheckDetails(new ServiceInfrastructure(null, LoadControllerTests.Logging), db),
            Fake<ISelectedMotorInfoFactory>.Of((m, _) => m == "GetSelectedMotorInfo" ? motorInfo : null),
            Fake<ISelectedConverterInfoFactory>.Of((m, _) => m == "GetSelectedConverterInfo" ? converterInfo : null), permissibleFactory);

        // Builds a new settings provider and controller for one required length, runs the check
        // and returns its result. The permissible length must read 20 in every case.
        ValidationResult Check(double length)
        {
            // The same length value fills all five minimum-length slots of the cable selection.
            var minLength = new NumericInputValue(new SZDouble(length), UnitGroupId.Length, false);
            // The basic cable article carries a length of -1.
            var basicCable = new CableArticleInformation(ArticleAtConnectionType.BasicCable, "6FX50022DC101AA0", string.Empty, false, false,
                new SZDouble(-1), string.Empty, string.Empty, string.Empty, string.Empty);
            var settings = new SignalConnectionSettingsProvider();
            // A DriveCLiQ encoder over a SIG_DQ connection, with a Basic segmentation that holds
            // just this cable.
            settings.SetInitialSignalConnectionSettings(new SignalConnectionSelection(
                new SignalPreSelection(EncoderType.DriveCLiQ, SignalConnectionType.SIG_DQ, false, ConnectorTypeEnumExtension.GetDefaultValue(), false, false, []),
                new CableSelection(CableSegmentationType.Basic, false, S120MoMoPowerConnectorType.Undefined, [basicCable],
                    minLength, minLength, minLength, minLength, minLength),
                []));
            var controller = controllerFactory.Create(axis, settings, CableConnectionType.Signal);
            controller.UpdateContent();
            var details = controller.GetConnectionLengthCheckDetails();
            Assert.Equal(20, details.PermissibleCableLength.Value!.Value, 6);
            return details.ValidationResult;
        }

        // 15 m lies within the 20 m allowed, so Ok; 30 m exceeds it, so Error.
        Assert.Equal(ValidationResult.Ok, Check(15));
        Assert.Equal(ValidationResult.Error, Check(30));
    }
}
