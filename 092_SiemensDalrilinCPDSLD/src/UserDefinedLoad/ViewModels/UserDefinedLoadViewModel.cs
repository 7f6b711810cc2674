/*
 * Provides the user-defined load view models for IEC and UL feeders. Both constructors pass the
 * load and its user-defined model to UserDefinedLoadBaseViewModel and record the report flag,
 * navigator, feeder name and load status. Only when both the load and its model exist do they pick
 * the load icon and add the property lines for their standard. Only the IEC variant can add
 * short-circuit current lines, through a separate AddShortCircuitValues call made after
 * construction with a cable dimensioning result.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using SldConstants = Siemens.Dalrilin.CPD.SLD.Common.SldConstants;

namespace Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;

/// <summary>
/// IEC User-Defined Load Display View Model
/// </summary>
public class UserDefinedLoadIecViewModel : UserDefinedLoadBaseViewModel
{
    private readonly IElectricalLoadIec m_ElectricalLoadIec;
    private readonly ICpdService m_CpdService;
    private readonly bool m_IsUserDefinedLoadVfd;

    public UserDefinedLoadIecViewModel(IElectricalLoadIec electricalLoadIec, ICpdService cpdService, string loadFeederName, bool isFromReport = false) 
        : base(electricalLoadIec?.UserDefinedLoad, electricalLoadIec, cpdService?.TextProvider)
    {
        m_IsFromReport = isFromReport;
        m_CpdService = cpdService;
        DeviceNavigator = cpdService?.Navigator;
        m_ElectricalLoadIec = electricalLoadIec;
        LoadFeederName = loadFeederName;
        // A missing service or data provider leaves the status NotConfigured, and that status
        // later blocks the short-circuit lines.
        m_LoadStatus = m_CpdService?.CpdDataProvider?.GetStatusForLoad(m_ElectricalLoadIec) ?? LoadStatus.NotConfigured;
        if (m_ElectricalLoadIec is not null && UserDefinedLoad is not null)
        {
            LoadIcon = IconFactory.GetIecLoadIcon(UserDefinedLoad.KindOfLoad, m_ElectricalLoadIec.Pole);

            // The VFD flag is set only here; if the load or its model is null it stays false, and
            // AddShortCircuitValues then adds nothing.
            m_IsUserDefinedLoadVfd = IsUserDefinedLoadVfd(m_ElectricalLoadIec?.UserDefinedLoad);
            AddIecPropertiesToDisplay(m_ElectricalLoadIec, m_CpdService);
        }
    }

    public override void NavigateCommandAction()
    {
        DeviceNavigator?.Navigate(m_ElectricalLoadIec);
    }

    public void AddShortCircuitValues(ICpdElectricalLoad electricalLoadIec, CableDimensioningSavingResult cableDimensioningSavingResult, bool showProperties)
    {

        // All four conditions must hold: a result exists, IsUserDefinedLoadVfd counts the load
        // kind as VFD, properties are shown and the status is Ok.
        if (cableDimensioningSavingResult != null && m_IsUserDefinedLoadVfd && showProperties && m_LoadStatus == LoadStatus.Ok)
        {
            var ikMinValue = TryGetValueOrNoValueText(cableDimensioningSavingResult.Ikmin, Cyravex.Shared.Units.Unit.Ampere, out bool hasIkMinValue);
            var ikMaxValue = TryGetValueOrNoValueText(cableDimensioningSavingResult.Ikmax, Cyravex.Shared.Units.Unit.Ampere, out bool hasIkMaxValue);

            // A zero current gives the NoValue text, which is null without a service. Lines are
            // added only when both texts exist and at least one current is non-zero, so two zeros
            // add nothing.
            if (ikMaxValue != null && ikMinValue != null && (hasIkMinValue || hasIkMaxValue))
            {
                // The minimum is always labelled Ik1min; the maximum is Ik1max for a single-pole
                // load and Ik3max otherwise, including when the load argument is null.
                var ikMax = electricalLoadIec != null && electricalLoadIec.Pole == Poles.One ? Strings.Ik1max : Strings.Ik3max;
                PropertyMargin = SldConstants.LoadPropertyMarginVfd;
                PropertiesToDisplay.Add(Strings.Ik1min + " = " + ikMinValue);
                PropertiesToDisplay.Add(ikMax + " = " + ikMaxValue);
            }
        }
    }

    private string TryGetValueOrNoValueText(ValueWithUnit value, Unit unit, out bool hasValue)
    {
        // The zero test converts with the given unit, but the text is always in amperes, rounded
        // to whole numbers with midpoints away from zero. For example, 1234.5 A shows as 1235 with
        // the current culture's N0 grouping.
        var ikMinValueDouble = value.GetDouble(unit);
        hasValue = !Siemens.Dalrilin.CableDimensioning.Helpers.ValueExtensions.IsZero(ikMinValueDouble);
        if (hasValue)
        {
            return value.AsUnit(Unit.Ampere).Round(0, MidpointRounding.AwayFromZero)?.AsString(m_CurrentCulture, true, "N0");
        }

        return m_CpdService?.TextProvider.GetCurrentCultureText("NoValue");
    }

    private static bool IsUserDefinedLoadVfd(UserDefinedLoadModel userDefinedLoad)
    {
        return userDefinedLoad.KindOfLoad == KindOfLoad.AC3_VFD ||
               userDefinedLoad.KindOfLoad == KindOfLoad.AutoTransformerUservariable ||
               userDefinedLoad.KindOfLoad == KindOfLoad.StarDeltaStarterUservariable;
    }
}

/// <summary>
/// UL User-Defined Load Display View Model
/// </summary>
public class UserDefinedLoadUlViewModel : UserDefinedLoadBaseViewModel
{
    private readonly IElectricalLoadUl m_ElectricalLoadUl;

    /// <summary>
    /// The UL variant keeps no service field and does no VFD check, so it never adds short-circuit
    /// lines.
    /// </summary>
    public UserDefinedLoadUlViewModel(IElectricalLoadUl electricalLoadUl, ICpdService cpdService, string loadFeederName, bool isFromReport = false) : 
        base(electricalLoadUl?.UserDefinedLoad, electricalLoadUl, cpdService?.TextProvider)
    {
        m_IsFromReport = isFromReport;
        DeviceNavigator = cpdService?.Navigator;
        m_ElectricalLoadUl = electricalLoadUl;
        m_LoadStatus = cpdService?.CpdDataProvider?.GetStatusForLoad(m_ElectricalLoadUl) ?? LoadStatus.NotConfigured;
        LoadFeederName = loadFeederName;
        if (m_ElectricalLoadUl is not null && UserDefinedLoad is not null)
        {
            LoadIcon = IconFactory.GetUlLoadIcon(UserDefinedLoad.KindOfLoad, m_ElectricalLoadUl.Pole);
            AddUlPropertiesToDisplay(m_ElectricalLoadUl, cpdService);
        }
    }

    public override void NavigateCommandAction()
    {
        DeviceNavigator?.Navigate(m_ElectricalLoadUl);
    }
}
