/*
 * Calls several DC link application services and service jobs synchronously with small hand-built
 * inputs and faked collaborators. All of them share one ServiceInfrastructure whose logging hands
 * out a faked logger. Each test sets up just enough input for one path: cached 24 V view data
 * without consumer groups, device details with nothing to look up, and power group data and power
 * calculation for a single axis. The others are the DC link assignment check and the braking
 * module check against a one-entry database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.DCLink.ApplicationServices.VS_CalculatePowerData;
using Shared.DCLink.ApplicationServices.VS_ValidateDCLink;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.ProductRule;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Infrastructure.Tests;

public class DcLinkApplicationServiceTests
{
    private static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
    private static readonly ServiceInfrastructure Infrastructure = new(null, Logging);

    [Fact]
    public void ViewDataOf24VGroups_WithoutConsumerGroups_IsCalculatedAndCached()
    {
        // Turns every input into one arrangement item with the same id and type, so the result can
        // be traced back to the single capacitor module.
        var factory = Fake<IArrangementItemFactory>.Of((name, args) => name == "CreateArrangementItem"
            ? new[] { new ArrangementItem { Id = ((ArrangementItemInput)args[0]).Id, Name = "CM", TypeInfo = ((ArrangementItemInput)args[0]).TypeInfo } }
            : null);
        var service = new SS_GetDcLink24VViewData(new GetDcLink24VViewDataServiceJob(Infrastructure, factory), Infrastructure);
        // A local function, so the two requests carry equal but separate inputs.
        GetDcLink24VViewDataInput Input() => new()
        {
            ArrangementItemInputs = [new ArrangementItemInput
            {
                Id = "cm-1", Name = "CM", TypeInfo = new ArrangementItemTypeInfo { MainType = ArrangementItemType.CapacitorModule },
                AssignedIds = [], LineModuleArticleContainerIds = []
            }],
            OrderInfo = [],
            DataForDcLink = null!
        };

        service.RequestSync(Input());
        var result = service.RequestSync(Input());

        // With no order info, the one item is in no consumer group, and its ConsumerGroupId is
        // string.Empty.
        Assert.Equal(string.Empty, Assert.Single(Assert.Single(result.Items)).ConsumerGroupId);
    }

    [Fact]
    public void DeviceDetails_OfNoDevice_CloneAndCompare()
    {
        // Run with no input, the job returns a result whose DeviceDetails is null, and Clone keeps
        // it null.
        var job = new GetDeviceDetailsServiceJob(Infrastructure, null, null, null, null, null);
        var result = job.Execute(null, null, CancellationToken.None);

        Assert.Null(result.Clone().DeviceDetails);
        // Two separate runs compare equal, so the result compares by value and not by reference.
        Assert.Equal(result, job.Execute(null, null, CancellationToken.None));
    }

    [Fact]
    public void PowerGroupData_WithoutPowerSelections_IsCalculated()
    {
        // One axis, whose power values are already calculated, is the only entry; the converter
        // dictionary is empty and no power selection is given.
        var axis = new PowerGroupAxisInfoInput("Axis 1", new PowerData("ax1", 2, [1000, 3000], true, new CalculatedPowerValues(2000, 3000, 0, 0)));
        var input = new GetPowerGroupDataInput(new Dictionary<string, IConverterDataForDclink>(), [axis], PowerCalculationMethod.TotalPowerRating,
            null, null, new PowerFactors(new SZDouble(0.8), new SZDouble(1.0)));

        var result = new SS_GetPowerGroupData(Infrastructure).RequestSync(input);

        // The result keeps the axis under its id, not under its name "Axis 1".
        Assert.Equal("ax1", Assert.Single(result.AxisData).AxisId);
    }

    /// <summary>
    /// One axis with a valid mechanical system and load cycle, a converter whose mean power is 2 kW at an efficiency of 100 % and, unless
    /// <paramref name="withMotor"/> is false, a motor that is neither a simple selection nor a load characteristic.
    /// </summary>
    private static CalculatePowerDataResult CalculatePower(bool withMotor)
    {
        // Every validity check passes, so the calculation goes on with a delta T of 0.01 and a
        // cycle time of 2.0.
        var mechanics = Fake<IMechanicalSystemDataForDcLink>.Of((name, _) => name switch
        {
            "ValidMechanicalSystemDataExists" or "ValidLoadCycleDataExists" or "IsValidMechanicalSystem" or "IsValidForParaxialCalculations" => true,
            "CalculateCommonDeltaT" => (double?)0.01,
            "GetActualCycleTime" => 2.0,
            _ => null
        });
        var calculator = Fake<IConverterDimensioningCalculatorForDcLink>.Of((name, _) => name == "GetConverterDataForDCLinkPower"
            ? new ConverterDataForDCLinkPowerCalculation(400, 1, 600, 100, new ConverterPowerValuesForDcLink(2, null))
            : null);
        // A single power group 1 holds ax1 with both power factors at 1.0, so nothing scales the
        // converter's power.
        var input = new CalculatePowerDataInput(
            [new PowerGroupInfo(1, ["ax1"], new PowerFactors(new SZDouble(1.0), new SZDouble(1.0)), PowerCalculationMethod.TotalPowerRating)],
            new Dictionary<string, IConverterDataForDclink> { ["ax1"] = Fake<IConverterDataForDclink>.Of() },
            new Dictionary<string, IConverterDimensioningCalculatorForDcLink> { ["ax1"] = calculator },
            Fake<IMechanicalSystemDataProviderForDcLink>.Of((name, _) => name == "GetMechanicalSystemDataForDcLink" ? mechanics : null),
            withMotor ? new Dictionary<string, IMotorData4DcLink> { ["ax1"] = Fake<IMotorData4DcLink>.Of() } : null,
            [], []);
        return new VS_CalculatePowerData(Infrastructure).RequestSync(input);
    }

    [Fact]
    public void PowerData_OfAnAxisWithValidMechanics_IsCalculated()
    {
        var result = CalculatePower(withMotor: true);
        Assert.Equal(ValidationResult.Ok, result.ValidationResult);
        // The 2 kW mean power arrives as 2000 in the continuous power, compared to six decimal
        // places.
        Assert.Equal(2000, Assert.Single(result.PowerDataForEachAxes).CalculatedPowerValues.ContinuousPower, 6);

        // Without motor data the axis has no power source of its own.
        Assert.Equal(ValidationResult.Error, CalculatePower(withMotor: false).ValidationResult);
    }

    [Fact]
    public void DcLinkAssignment_OfAnAxisWithoutConverter_IsValidated()
    {
        // Both axes name the same DC link, dc1, and differ only in their id.
        AxisInformationForInput Axis(string id) => new(id, StandardSupplySystem.UNKNOWN, id, 400, 600, "dc1", AxisDriveType.SingleAxis,
            ProductCertificates.None, null, false, null, false, LineModule.Irrelevant);
        var converter = Fake<IConverterDataForDclink>.Of((name, _) => name == "GetConverterDataForProductRuleValidation"
            ? new ConverterDataForProductRuleValidation(false, true, "FSA", null, false, System.Tuple.Create(0, 0), System.Tuple.Create(0, 0), 0)
            : null);
        // Only ax1 has converter data; ax2 has none.
        var input = new ValidateDcLinkAssignmentInput(new DCLinkInformationForInput("dc1", "DC link 1", null), [Axis("ax1"), Axis("ax2")],
            new Dictionary<string, IConverterDataForDclink> { ["ax1"] = converter });

        var result = new VS_ValidateDcLinkAssignment(Infrastructure).RequestSync(input);

        // ax2, the axis without a converter, is left out, so the one assignment holds ax1 alone.
        Assert.Equal("ax1", Assert.Single(Assert.Single(result.AssignedAxes).Axes).Id);
    }

    [Fact]
    public void BrakingModules_OnlyTheUnsuitableOneIsFlagged()
    {
        // The database knows only bm-ok, so bm-bad has no data to validate against.
        var database = Fake<IDBAdapterForFreqConv>.Of((name, _) => name == "GetBrakingModules"
            ? new List<BrakingModuleData>
            {
                new("bm-ok", "6SL3100-1AE31-0AB0", "", "Braking Module", 1, false, default, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null)
            }
            : null);
        // The power suitability input is empty throughout, so only the braking module data differs
        // between the two checks.
        var powerData = new ValidateDcLinkPowerSuitabilityInput(new Dictionary<string, IConverterDataForDclink>(), [], [], [], [], false, []);
        // Both modules use the same braking resistor and differ only in the braking module they
        // name.
        var input = new ValidateDcLinkBrakingResistorInput(powerData,
            [new BrakingModuleValidationData("c-bad", "bm-bad", "br-1"), new BrakingModuleValidationData("c-ok", "bm-ok", "br-1")],
            new DCLinkDataForBrakingModule([], [], 600), null);

        var results = new VS_ValidateDcLinkBrakingResistor(Infrastructure, database).RequestSync(input).BrakingModuleValidationResults;

        // The unknown module is flagged as not supported, while the known one passes with the flag
        // clear.
        Assert.True(results.Single(r => r.ModuleDeviceId == "c-bad").ValidationFlags.DevicesNotSupportBrakingModule);
        var suitable = results.Single(r => r.ModuleDeviceId == "c-ok");
        Assert.Equal(ValidationResult.Ok, suitable.ValidationResult);
        Assert.False(suitable.ValidationFlags.DevicesNotSupportBrakingModule);
    }
}
