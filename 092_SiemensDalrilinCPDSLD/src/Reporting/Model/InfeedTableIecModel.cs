/*
 * Fills one row of an infeed report table for an IEC feeder group, read either from a load group
 * or from a single load feeder. The constructor picks the branch by the model's runtime type. For
 * a load feeder it also picks a filler by electrical load type. Each load feeder filler first
 * writes the feeder type text and the rating. Protection, control device, overload and cable
 * cross-section columns are added only when ShowProperties passes. The two readonly fields are set
 * only in the load feeder branch and are shared by every helper below.
 */
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Model;

internal class InfeedTableIecModel : InfeedTableBaseModel
{
    /// <summary>
    /// Stays null for load groups and for a null model, so the helpers that read it are reached
    /// only from the load feeder branch.
    /// </summary>
    private readonly LoadFeederIecModel m_LoadFeederIecModel;
    private readonly IFeederIec m_Feeder;

    public InfeedTableIecModel(IFeederGroup? model, ICpdService? cpdService) : base(cpdService)
    {
        // A null model leaves the row exactly as the base constructor set it.
        if (model == null)
        {
            return;
        }

        // Load groups are matched first; a model that is neither a load group nor a load feeder
        // gets no row values here.
        if (model is LoadGroupIecModel loadGroupIec)
        {
            LoadFeederName = loadGroupIec.GroupName;
            AddLoadGroupDetails(loadGroupIec);
        }
        else if (model is LoadFeederIecModel loadFeederIec)
        {
            m_LoadFeederIecModel = loadFeederIec;
            m_Feeder = m_LoadFeederIecModel?.Feeder;

            LoadFeederName = m_LoadFeederIecModel?.LoadFeederName;
            // A null load or load type falls to the default case, which adds nothing when the
            // feeder or service is null.
            switch (m_LoadFeederIecModel?.ElectricalLoad?.LoadType)
            {
                case CpdElectricalLoadType.UserDefinedLoad:
                    AddUserDefinedLoad();
                    break;
                case CpdElectricalLoadType.MotorSoftStarted:
                    AddSoftStarterLoad();
                    break;
                case CpdElectricalLoadType.PowerSupply:
                    AddPowerSupplyLoad();
                    break;
                case CpdElectricalLoadType.PowerSocket:
                    AddPowerSocketLoad();
                    break;
                case CpdElectricalLoadType.MotorSinamicsControlled:
                    AddMotorSinamicsControlledLoad();
                    break;
                default:
                    AddMotorDirectOnLineLoad();
                    break;
            }
        }
    }

    private void AddMotorSinamicsControlledLoad()
    {
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("MotorSinamicsControlled"));
        // The type and rating are written before the status gate, so the row shows them even when
        // the detail columns stay empty.
        AddPowerCurrentRating(GetPowerCurrentRating());

        if (m_CpdDataProvider == null || !ShowProperties())
        {
            return;
        }

        AddProtection(m_Feeder?.ShortCircuitProtectionDevice?.OrderNumber);
        AddCableProperties();
    }

    private void AddPowerSocketLoad()
    {
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("PowerSocket"));
        var powerRating = m_LoadFeederIecModel?.ElectricalLoad?.Current?.AsString(m_Culture);
        AddPowerCurrentRating(powerRating);
        if (m_CpdDataProvider == null || !ShowProperties())
        {
            return;
        }

        AddProtection(m_Feeder?.ShortCircuitProtectionDevice?.OrderNumber);
        AddCableProperties();
    }

    private void AddLoadGroupDetails(LoadGroupIecModel? loadGroupIec)
    {
        if (loadGroupIec == null)
        {
            return;
        }

        // The type text joins the localized Direct text and the starter text with a space, e.g.
        // "Direct" and "Starter" give "Direct Starter".
        var loadFeederType = m_TextProvider.GetCurrentCultureText(StartType.Direct.ToString());
        var starter = m_TextProvider?.GetTstText("DalrilinPlantConfigurator.GlobalSettingsIecPage.Starter");
        AddLoadFeederType(string.Join(" ", loadFeederType, starter));
        var protection = loadGroupIec.LoadGroupProtector?.SelectedLoadGroupCbDeviceProperties?.OrderNumber;
        if (protection != null)
        {
            AddProtection(protection);
        }

        // The cross-section comes from the group's protector; a null result leaves
        // InsideCrossSection as it was.
        var result = LoadgroupSldHelper.GetCableCrossSection(loadGroupIec.LoadGroupProtector, m_CpdService);
        if (result != null)
        {
            InsideCrossSection = result;
        }
    }

    private void AddUserDefinedLoad()
    {
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("UserDefinedLoad"));
        AddPowerCurrentRating(GetPowerCurrentRating());

        // ShowProperties already returns false when the data provider is null, so this check also
        // covers the provider guard that the other load types write out.
        if (!ShowProperties())
        {
            return;
        }

        AddProtection(m_Feeder!.ShortCircuitProtectionDevice?.OrderNumber);
        AddCableProperties();
    }

    private void AddSoftStarterLoad()
    {
        if (m_Feeder == null)
        {
            return;
        }

        if (m_CpdService == null)
        {
            return;
        }

        var powerRating = GetPowerCurrentRating();
        AddPowerCurrentRating(powerRating);
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("SoftStarterLoad"));
        if (m_CpdDataProvider == null || !ShowProperties())
        {
            return;
        }

        AddProtection(m_Feeder.ShortCircuitProtectionDevice?.OrderNumber);
        AddControlDevice(GetControlDevice());
        AddCableProperties();
    }

    private void AddPowerSupplyLoad()
    {
        if (m_Feeder == null || m_CpdService == null)
        {
            return;
        }

        // For power supplies the rating column shows the selected device's power supply type, not
        // power and current.
        AddPowerCurrentRating(m_Feeder.AssociatedLoad?.PowerSupply?.SelectedSitopDevice?.PowerSupplyType);
        AddLoadFeederType(m_TextProvider?.GetCurrentCultureText("Cpd_PowerSupply"));
        if (m_CpdDataProvider != null && ShowProperties())
        {
            AddProtection(m_Feeder.ShortCircuitProtectionDevice?.OrderNumber);
            AddCableProperties();
        }

        // These are set after the gate, so power supply rows show "-" for control device and
        // overload even when the details are hidden.
        ControlDevice = "-";
        OverloadProtection = "-";
    }

    private void AddMotorDirectOnLineLoad()
    {
        if (m_Feeder == null || m_CpdService == null)
        {
            return;
        }

        // The resource key is built from the feeder's start type, e.g. StarDelta gives the key
        // "Cpd_StarDelta".
        var loadFeederType = m_TextProvider.GetCurrentCultureText($"Cpd_{m_Feeder.StartType}");
        var starter = m_TextProvider.GetTstText("DalrilinPlantConfigurator.GlobalSettingsIecPage.Starter");
        AddLoadFeederType(string.Join(" ", loadFeederType, starter));
        var powerRating = GetPowerCurrentRating();
        AddPowerCurrentRating(powerRating);
        if (m_CpdDataProvider != null && ShowProperties())
        {
            var protection = m_Feeder.ShortCircuitProtectionDevice?.OrderNumber;
            if (protection != null)
            {
                AddProtection(protection);
            }

            AddControlDevice(GetControlDevice());

            // InMCB shows a localized text instead of an order number; otherwise a missing
            // overload device gives null and the column is skipped.
            var overloadProtection = m_Feeder.OverloadProtection == CpdOverloadProtection.InMCB ? m_CpdService.TextProvider.GetTstText("GlobalSettings.OverloadProtection.InMcb") : m_Feeder.OverloadProtectionDevice?.OrderNumber;
            if (overloadProtection != null)
            {
                AddOverloadProtection(overloadProtection);
            }

            AddCableProperties();
        }
    }

    private void AddCableProperties()
    {
        // Callers reach this only after ShowProperties succeeded, which needs a non-null data
        // provider. A null result leaves both cross-section values unchanged.
        var result = m_CpdDataProvider.GetCalculationResult(m_Feeder);
        if (result != null)
        {
            var inOutInside = string.Empty;
            // Star-delta feeders list two inside cross-sections, e.g. star-delta value A and
            // inside value B give "A / B".
            if (((IFeederIec)m_Feeder).StartType == StartType.StarDelta)
            {
                inOutInside = result.CrossSectionInsideStarDelta?.AsString(m_Culture) + " / ";
            }

            // If either calculation status is not Ok, both cross-section columns show "-".
            if (result.OutsideCalculationStatus == CalculationStatus.Ok &&
                result.InsideCalculationStatus == CalculationStatus.Ok)
            {
                InsideCrossSection = inOutInside + result.CrossSectionInside?.AsString(m_Culture);
                // A missing outside cross-section, or one that is zero, is shown as "-".
                if (result.CrossSectionOutside != null && result.CrossSectionOutside.AsDouble().IsZero() == false)
                {
                    OutsideCrossSection = result.CrossSectionOutside?.AsString(m_Culture);
                }
                else
                {
                    OutsideCrossSection = "-";
                }
            }
            else
            {
                InsideCrossSection = OutsideCrossSection = "-";
            }
        }
    }

    private string? GetPowerCurrentRating()
    {
        // The rating appears only when the power, rounded to watts, is positive. It is written as
        // kilowatts, then " / ", then the current. A power that rounds to 0 W gives null.
        if (m_LoadFeederIecModel.ElectricalLoad != null &&
            (m_LoadFeederIecModel.ElectricalLoad?.Power?.GetRoundedDouble(Cyravex.Shared.Units.Unit.Watt) ?? 0) > 0)
        {
            return m_LoadFeederIecModel.ElectricalLoad?.Power?.AsUnit(Cyravex.Shared.Units.Unit.KiloWatt)
                ?.AsString(m_Culture) + " / " + m_LoadFeederIecModel.ElectricalLoad.Current?.AsString(m_Culture);
        }

        return null;
    }

    private string? GetControlDevice()
    {
        // Each switching device's order number goes on its own line. A null list gives null and an
        // empty list gives an empty string.
        var controlDevices = m_Feeder.SwitchingDevices?.Select(x => x.OrderNumber);
        return controlDevices == null ? null : string.Join("\n", controlDevices);
    }

    /// <summary>
    /// Gates all detail columns for single load feeders; load groups never call it.
    /// </summary>
    private bool ShowProperties()
    {
        if (m_CpdDataProvider == null || m_LoadFeederIecModel == null)
        {
            return false;
        }

        // All three must hold: the control device status is Ok, no device is missing, and the data
        // provider reports the load status as Ok.
        return m_LoadFeederIecModel.IsControlDeviceStatusOk &&
               !m_CpdDataProvider.HasFeederMissingDevices(m_Feeder) &&
               m_CpdDataProvider.GetStatusForLoad(m_Feeder.AssociatedLoad) == LoadStatus.Ok;
    }
}
