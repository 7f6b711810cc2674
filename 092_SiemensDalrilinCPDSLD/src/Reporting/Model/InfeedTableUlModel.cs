/*
 * Fills one row of an infeed report table for a UL load feeder. Only LoadFeederUlModel inputs are
 * handled; any other model leaves the row as the base constructor set it. The constructor stores
 * the model, feeder and load, then picks a filler. User-defined loads get only the type and
 * rating. Soft-started and other motor loads also get overload, protection, switching devices and
 * cable cross-sections when ShowProperties passes.
 */
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Utility = Siemens.Dalrilin.CPD.Common.Utility;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Model;

internal class InfeedTableUlModel : InfeedTableBaseModel
{
    private readonly LoadFeederUlModel m_LoadFeederIUlModel;
    private readonly IElectricalLoadUl m_LoadModel;
    /// <summary>
    /// Set only in the load feeder branch; the fillers check it before reading it.
    /// </summary>
    private readonly IFeederUl? m_Feeder;

    public InfeedTableUlModel(IFeederGroup? model, ICpdService? cpdService) : base(cpdService)
    {
        if (model == null)
        {
            return;
        }

        if (model is LoadFeederUlModel loadFeederIUl)
        {
            m_LoadFeederIUlModel = loadFeederIUl;
            m_Feeder = loadFeederIUl.Feeder;
            m_LoadModel = loadFeederIUl.ElectricalLoad;

            LoadFeederName = m_LoadFeederIUlModel.LoadFeederName;

            // The user-defined flag is tested before the load type, so it takes precedence even
            // for a soft-started load.
            if (loadFeederIUl.IsUserDefinedLoad)
            {
                AddUserDefinedLoad();
            }
            else if (loadFeederIUl.ElectricalLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                AddMotorSoftStartedLoad();
            }
            else
            {
                AddMotorDirectOnLineLoad();
            }
        }
    }

    private void AddUserDefinedLoad()
    {
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("UserDefinedLoad"));
        AddPowerCurrentRating(GetPowerCurrentRating());
    }

    private void AddMotorDirectOnLineLoad()
    {
        if (m_Feeder != null && m_CpdService != null)
        {
            // Uses the raw enum name of the start type, e.g. "StarDelta", without a localized
            // lookup.
            var loadFeederType = m_LoadFeederIUlModel.Feeder.StartType.ToString();
            var starter = m_TextProvider.GetTstText("DalrilinPlantConfigurator.GlobalSettingsIecPage.Starter");
            AddLoadFeederType(string.Join(" ", loadFeederType, starter));
            AddPowerCurrentRating(GetPowerCurrentRating());
            if (ShowProperties())
            {
                // InMCB shows a localized text; any other setting shows the overload device's
                // order number, or null if there is none.
                var overloadProtection = m_Feeder.OverloadProtection == CpdOverloadProtection.InMCB ? m_CpdService.TextProvider.GetCurrentCultureText("InMCB") : m_Feeder.OverloadProtectionDevice?.OrderNumber;
                AddOverloadProtection(overloadProtection);
                AddProtection(m_Feeder.ShortCircuitProtectionDevice?.OrderNumber);

                // A null device list skips the column, while an empty list gives an empty string.
                var controlDevices = m_Feeder.SwitchingDevices?.Select(x => x.OrderNumber);
                if (controlDevices != null)
                {
                    AddControlDevice(string.Join("\n", controlDevices));
                }

                AddCableProperties();
            }
        }
    }

    private void AddMotorSoftStartedLoad()
    {
        if (m_Feeder != null && m_CpdService != null)
        {
            AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("SoftStarterLoad"));
            AddPowerCurrentRating(GetPowerCurrentRating());
            if (ShowProperties())
            {
                // Here the localized text replaces the order number only for ThermalOverloadRelay;
                // other settings show the device's order number.
                var overloadProtection = m_Feeder.OverloadProtection == CpdOverloadProtection.ThermalOverloadRelay ? m_CpdService.TextProvider.GetCurrentCultureText("Cpd_ThermalOverloadRelay") : m_Feeder.OverloadProtectionDevice?.OrderNumber;
                AddOverloadProtection(overloadProtection);
                AddProtection(m_Feeder.ShortCircuitProtectionDevice?.OrderNumber);

                var controlDevices = m_Feeder.SwitchingDevices?.Select(x => x.OrderNumber);
                if (controlDevices != null)
                {
                    AddControlDevice(string.Join("\n", controlDevices));
                }

                AddCableProperties();
            }
        }
    }

    private string? GetPowerCurrentRating()
    {
        // Uses the unrounded power value: zero, negative or missing power gives null. Otherwise
        // the power and the full-load current are joined with " / ".
        return m_LoadModel?.Power?.AsDouble() > 0 ? m_LoadModel?.Power?.AsString(m_Culture) + " / " + m_LoadModel?.CurrentFla?.AsString(m_Culture) : null;
    }

    private void AddCableProperties()
    {
        // Reached only after ShowProperties succeeded, so the data provider is non-null. Both
        // cross-sections are taken as descriptions, with no zero check on the outside value.
        var result = m_CpdDataProvider.GetCalculationResult(m_Feeder);
        if (result != null)
        {
            if (result.InsideCalculationStatus == CalculationStatus.Ok &&
                result.OutsideCalculationStatus == CalculationStatus.Ok)
            {
                InsideCrossSection = result.CrossSectionInside.GetDescription();
                OutsideCrossSection = result.CrossSectionOutside.GetDescription();
            }
            else
            {
                InsideCrossSection = OutsideCrossSection = "-";
            }
        }
    }

    private bool ShowProperties()
    {
        if (m_CpdDataProvider == null || m_LoadFeederIUlModel == null)
        {
            return false;
        }

        // The load status comes from the service's load validator, and all three conditions must
        // hold.
        return m_LoadFeederIUlModel.IsControlDeviceStatusOk
               && !m_CpdDataProvider.HasFeederMissingDevices(m_Feeder)
               && m_CpdService.LoadValidator.Validate(m_LoadFeederIUlModel.ElectricalLoad) == LoadStatus.Ok;
    }
}
