/*
 * Builds a multi-axis group with its DC link group and 24 V power supply device during project
 * migration, and derives one AxisPropertyContainer per axis for supply, DC-link voltage, cooling
 * and construction data. CreateMultiAxisGroup runs first, because the other two factory methods
 * attach their group or device under the group it returns. CreateDcLinkAxisPropertyContainers
 * reads values stored on each axis and looks up product data through the given database adapters.
 * Single axes take their data from a frequency converter device, and all other axes take it from a
 * motor module device. The class keeps no state between calls.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Commons.SerializationHelper;
using DCLink.PlugIn.Types.DcLinkGroup;
using Cyravex.Plugin;
using Multiaxis.Plugin.Types;
using Shared.Axis.DomainServices;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;

public static class MultiAxisGroupHandler
{
    public static IExtensibleGroup CreateMultiAxisGroup(IWriteVersionInfo versionWriter, IGroup parentGroup, MultiAxisGroupKind multiAxisGroupKind)
    {
        // The child group reuses the parent's name, and the stored kind enum is what later readers
        // use to tell multi-axis group variants apart.
        var multiAxisGroup = parentGroup.CreateGroup(parentGroup.GetName(), Desktop.Multiaxis.Plugin.Types.MultiAxisGroup.MultiAxisGroupType.GetInstance());
        multiAxisGroup.StoreEnum("MultiAxisGroupKind", multiAxisGroupKind);

        // The current sizer version is recorded against the new group's id, so the version
        // information belongs to this group rather than its parent.
        versionWriter.SetCurrentSizerVersion(new Shared.Common.Infrastructure.Commons.ProjectNavigation.SizerGroup(multiAxisGroup.Id));
        return multiAxisGroup;
    }

    public static IExtensibleGroup CreateDcLink(INameService nameService, IWriteVersionInfo versionWriter, IGroup multiAxisGroup) => new DcLinkGroupFactory(nameService, versionWriter, null).CreateGroup(multiAxisGroup, "ID_DCLink");

    public static IDevice CreatePowerSupply24VDevice(INameService nameService, IWriteVersionInfo versionWriter, IGroup multiAxisGroup) => new PowerSupply24VDeviceFactory(nameService, versionWriter).CreateDevice(multiAxisGroup, "ID_S120_24V_consumers");

    /// <summary>
    /// Property key for a device's stored data id string, which GetCoolingMethodFromDataId decodes
    /// for frequency converters.
    /// </summary>
    public const string DataId_Basetype = "DataId_Basetype";

    /// <summary>
    /// Produces one container per axis in input order, and an empty sequence gives an empty list;
    /// the adapters are passed through unchanged to each axis.
    /// </summary>
    public static IList<AxisPropertyContainer> CreateDcLinkAxisPropertyContainers(IEnumerable<IExtensibleGroup> axes, IDBAdapterForMotorModules momoDbAdapter, IDBAdapterForDcLink dcLinkDbAdapter, IDBAdapterForFreqConv dbAdapterForFreqConv)
    {
        var result = new List<AxisPropertyContainer>();
        foreach (var axis in axes)
        {
            var axisPropertyContainer = CreateAxisPropertyContainer(axis, momoDbAdapter, dcLinkDbAdapter, dbAdapterForFreqConv);
            result.Add(axisPropertyContainer);
        }

        return result;
    }

    private static AxisPropertyContainer CreateAxisPropertyContainer(IExtensibleGroup axis, IDBAdapterForMotorModules momoDbAdapter, IDBAdapterForDcLink dcLinkDbAdapter, IDBAdapterForFreqConv dbAdapterForFreqConv)
    {
        // The supply system stays UNKNOWN unless voltage, phase count and frequency are all stored
        // on the axis.
        var supplySystem = StandardSupplySystem.UNKNOWN;
        var standardVoltageOfSupplySystem = axis.RestoreSZDouble("StandardVoltageOfSupplySystem");
        var mainsPhases = axis.RestoreInt("MainsPhases");
        var mainsFrequency = axis.RestoreInt("MainsFrequency");
        if (standardVoltageOfSupplySystem.HasValue && mainsPhases.HasValue && mainsFrequency.HasValue)
        {
            // The cast truncates toward zero, so a stored 400.7 V is matched as 400 V.
            var voltage = (int)(double)standardVoltageOfSupplySystem.Value;
            var phases = mainsPhases.Value;
            var frequency = mainsFrequency.Value;
            supplySystem = StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues(voltage, phases, frequency);
        }

        string frameSize = null;
        var logicalGroup = 0;
        CoolingMethod? coolingMethod = CoolingMethod.UNKNOWN;
        TypeOfConstruction? typeOfConstruction = null;
        var permanentlyDivergentSupplyVoltage = axis.RestoreSZDouble("PermanentlyDivergentSupplyVoltage").Value.Value;
        var fluctuationPercentage = axis.RestoreInt("FluctionsPercent").GetValueOrDefault();
        var axisDriveType = axis.RestoreEnum<AxisDriveType>("AxisDriveType").GetValueOrDefault();
        var lineModule = axis.RestoreEnum<LineModule>("PortfolioLineModule").GetValueOrDefault();
        var almRegulationMode = axis.RestoreEnum<AlmRegulationMode>("AlmRegulationMode").GetValueOrDefault();
        // This is only a first estimate: with a standard voltage it depends on drive type, line
        // module and regulation mode; without one it falls back to the default motor voltages for
        // the divergent supply voltage. The single-axis branch below can replace it.
        var dcLinkVoltage = standardVoltageOfSupplySystem.HasValue
            ? new DcLinkVoltageCalculator(standardVoltageOfSupplySystem.Value.Value, permanentlyDivergentSupplyVoltage).CalculateDcLinkVoltage(axisDriveType, lineModule, almRegulationMode)
            : MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(new SZDouble(permanentlyDivergentSupplyVoltage)).DcLinkVoltage;

        if (axisDriveType == AxisDriveType.SingleAxis)
        {
            // Only the first device whose type id matches the frequency converter type is used;
            // any others are ignored.
            var frequencyConverter = axis.GetDevices().FirstOrDefault(ex => ex.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.SizerDeviceTypeId.ToString());
            if (frequencyConverter != null)
            {
                var freqConvOrderNmbBaseType = frequencyConverter.RestoreString("OrdNmb_Basetype");
                var freqConverter = dbAdapterForFreqConv.GetConverter(freqConvOrderNmbBaseType);
                // The converter's own DC-link ratio overrides the estimate made above.
                dcLinkVoltage = GetCalculatedDcLinkVoltage(freqConverter, permanentlyDivergentSupplyVoltage);

                var freqConvDataId = frequencyConverter.RestoreString(DataId_Basetype);
                coolingMethod = GetCoolingMethodFromDataId(freqConvDataId);

                // Once a frequency converter is found the line module is reported as Irrelevant,
                // whatever was stored on the axis.
                lineModule = LineModule.Irrelevant;
            }
        }
        else
        {
            var motorModule = axis.GetDevices().FirstOrDefault(ex => ex.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());
            // If the device or either adapter is missing, or the order number is empty, the
            // defaults remain: null frame size, logical group 0, UNKNOWN cooling and null
            // construction type.
            if (motorModule != null && momoDbAdapter != null && dcLinkDbAdapter != null)
            {
                var momoOrdNmbBaseType = motorModule.RestoreString("OrdNmb_Basetype");
                var forHostedControlUnit = ControlUnitGeneration.None;
                if (!string.IsNullOrEmpty(momoOrdNmbBaseType))
                {
                    var motorModuleData = momoDbAdapter.GetConverter(momoOrdNmbBaseType, forHostedControlUnit);
                    // The DC link record is found by the motor module's order number, short
                    // options and series id, and supplies the logical group.
                    var dcLinkData = dcLinkDbAdapter.GetDcLinkDataForConverter(motorModuleData.GeneralData.OrderNumber, motorModuleData.GeneralData.ShortOptions, motorModuleData.GeneralData.SeriesId);

                    frameSize = motorModuleData.GeneralData.FrameSize;
                    logicalGroup = dcLinkData.DcLinkLogicalGroup;
                    coolingMethod = motorModuleData.GeneralData.CoolingMethod;
                    typeOfConstruction = motorModuleData.GeneralData.TypeOfConstruction;
                }
            }
        }

        // Fluctuation voltage is derived from the divergent supply voltage and the stored
        // percentage, which is 0 when absent.
        return new AxisPropertyContainer(axis.Id,
            supplySystem,
            frameSize,
            logicalGroup,
            dcLinkVoltage,
            permanentlyDivergentSupplyVoltage,
            VoltageCalculatorForFluctuation.CalculateFluctuationVoltage(permanentlyDivergentSupplyVoltage, fluctuationPercentage),
            axis.RestoreBool("Fluctoations").GetValueOrDefault(),
            axisDriveType,
            axis.RestoreEnum<ProductCertificates>("ProductCertificates").GetValueOrDefault(),
            GetAmbientConditions(axis),
            lineModule,
            coolingMethod,
            typeOfConstruction);
    }

    /// <summary>
    /// Installation altitude and ambient temperature default to 0 when not stored, and the third
    /// value is always 0.
    /// </summary>
    private static AmbientConditions GetAmbientConditions(IReadOnlyPropertyContainer axis)
    {
        return new AmbientConditions(axis.RestoreInt("FreqConvInstAlt").GetValueOrDefault(),
            axis.RestoreInt("FreqConvAmbTemp").GetValueOrDefault(),
            0d);
    }

    /// <summary>
    /// Scales the divergent supply voltage by the product's DC-link to reference voltage ratio; for
    /// example 380 V with 540 V DC link and 400 V reference gives 380 × 1.35 = 513 V. Without
    /// product data it uses the same default as the non-standard-voltage path above.
    /// </summary>
    private static double GetCalculatedDcLinkVoltage(BaseProductData<Shared.Converter.DomainModel.FrequencyConverter.ProductData.GeneralData, Shared.Converter.DomainModel.FrequencyConverter.ProductData.ElectricalData> freqConvProductData, double permanentlyDivergentSupplyVoltage)
    {
        if (freqConvProductData == null)
        {
            return MotorVoltageCalculator
                .GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(new SZDouble(permanentlyDivergentSupplyVoltage))
                .DcLinkVoltage;
        }

        return permanentlyDivergentSupplyVoltage * (freqConvProductData.ElectricalData.DCLinkVoltage.Value / freqConvProductData.ElectricalData.ReferenceVoltage.Value);
    }

    /// <summary>
    /// Null or empty ids give UNKNOWN.
    /// </summary>
    private static CoolingMethod GetCoolingMethodFromDataId(string dataId)
    {
        if (string.IsNullOrEmpty(dataId))
        {
            return CoolingMethod.UNKNOWN;
        }

        var position = 37;
        // The cooling method is coded as a single character at index 37, the 38th character of the
        // id.
        var coolingMethodAbbreviation = dataId.Substring(position, 1);
        // An id whose 38th character is "L" yields Liquid, and any character not listed yields
        // UNKNOWN.
        var coolingMethod = coolingMethodAbbreviation switch
        {
            "W" => CoolingMethod.AirCooled,
            "C" => CoolingMethod.WaterCooledColdPlate,
            "L" => CoolingMethod.Liquid,
            "P" => CoolingMethod.AirCooledPushThrough,
            "E" => CoolingMethod.SelfVentilated,
            _ => CoolingMethod.UNKNOWN
        };
        return coolingMethod;
    }
}
