/*
 * Builds the caption and value strings for a report section about one UL electrical load, read
 * from an ElectricalLoadUlModel that is kept for the object's lifetime. Text_ properties fetch
 * translated captions from TextProvider. Value_ properties format model data with CurrentCulture,
 * and most of them pass the result through PlaceholderIfNullOrEmpty. Several captions and values
 * branch three ways: user-defined AC3_VFD loads, other user-defined loads, and standard loads. The
 * constructor computes the two table-visibility flags once, so later changes to the model do not
 * update them.
 */
using System;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using ConcurrencyGroup = Siemens.Dalrilin.CPD.Common.ConcurrencyGroup;
using KindOfLoad = Siemens.Dalrilin.CPD.Common.KindOfLoad;
using MathRounding = System.MidpointRounding;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

internal class ElectricalLoadUlSettingsResources : ReportResourceHelper
{
    /// <summary>
    /// Assigned only in the constructor and read by every Value_ property and by the caption
    /// properties that branch on the load.
    /// </summary>
    private readonly ElectricalLoadUlModel m_Load;

    public string Text_ElectricalLoadSettings
    {
        get { return TextProvider.GetText("LoadConfigHeadLine"); }
    }

    public string Text_ElectricalLoadAdvancedSettings
    {
        get { return TextProvider.GetText("AdvancedConfiguration"); }
    }

    public string Text_TypeOfLoad
    {
        get { return TextProvider.GetText("Cpd_TypeOfLoad"); }
    }

    /// <summary>
    /// The chained conditional picks the caption: a user-defined AC3_VFD load gets VFD electrical
    /// power in kW, any other user-defined load gets line-side power in kW, and a standard load
    /// gets mechanical power in hp. A user-defined load with a null UserDefinedLoad takes the
    /// line-side branch, because the lifted comparison null != AC3_VFD is true.
    /// </summary>
    public string Text_MechanicalPower =>
        m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad == KindOfLoad.AC3_VFD
            ? TextProvider.GetText("ElectricalPowerOfVFD_kW")
            : m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad != KindOfLoad.AC3_VFD
                ? TextProvider.GetText("ElectricalPowerLineSide_kW")
                : TextProvider.GetText("MechanicalPowerHp");

    /// <summary>
    /// This uses the same three-way choice as Text_MechanicalPower but gives the companion unit: hp
    /// for user-defined loads and kW for standard loads, matching Value_RatedPowerConverted.
    /// </summary>
    public string Text_MechanicalPowerConverted =>
        m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad == KindOfLoad.AC3_VFD
            ? TextProvider.GetText("ElectricalPowerOfVFD_Hp")
            : m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad != KindOfLoad.AC3_VFD
                ? TextProvider.GetText("ElectricalPowerLineSide_Hp")
                : TextProvider.GetText("MechanicalPowerKW");

    public string Text_CableLength
    {
        get { return TextProvider.GetText("CableLength_m"); }
    }

    public string Text_Manufacturer
    {
        get { return TextProvider.GetText("Manufacturer"); }
    }

    public string Text_ArticleNumber
    {
        get { return TextProvider.GetText("ArticleNumber"); }
    }

    public string Text_ReferenceDesignation
    {
        get { return TextProvider.GetText("ReferenceDesignation"); }
    }

    public string Text_StandardCurrentFLC
    {
        get { return TextProvider.GetText("StandardCurrentFLC"); }
    }

    /// <summary>
    /// This uses the same branching as the power captions. Value_RatedCurrent shows CurrentFla in
    /// amperes whichever caption is chosen.
    /// </summary>
    public string Text_RatedCurrent =>
        m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad == KindOfLoad.AC3_VFD
            ? TextProvider.GetText("InputCurrentVFD_A")
            : m_Load.IsUserDefinedLoad && m_Load.UserDefinedLoad?.KindOfLoad != KindOfLoad.AC3_VFD
                ? TextProvider.GetText("CurrentLineSide")
                : TextProvider.GetText("RatedCurrent_A");

    public string Text_CurrentFLA
    {
        get { return TextProvider.GetText("CurrentFLA"); }
    }

    public string Text_EfficiencyFactorPercent
    {
        get { return TextProvider.GetText("EfficiencyFactorPercent"); }
    }

    public string Text_ServiceFactor
    {
        get { return TextProvider.GetText("ServiceFactor"); }
    }

    public string Text_IntegrateInConcurrencyGroup
    {
        get { return TextProvider.GetText("IntegrateInConcurrencyGroup"); }
    }

    public string Text_MinCableCrossSection
    {
        get { return TextProvider.GetText("MinimumCrossSection"); }
    }

    /// <summary>
    /// For a standard load, the LoadType enum name is used as the translation key, so each enum
    /// member needs a matching text entry.
    /// </summary>
    public string Value_TypeOfLoad =>
        !m_Load.IsUserDefinedLoad
            ? PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load.LoadType.ToString()))
            : PlaceholderIfNullOrEmpty(TextProvider.GetText("UserDefinedLoad"));

    /// <summary>
    /// A standard load shows horsepower and a user-defined load shows kilowatts, in the same order
    /// as the Text_MechanicalPower captions, with no rounding.
    /// </summary>
    public string Value_RatedPower =>
        !m_Load.IsUserDefinedLoad
            ? PlaceholderIfNullOrEmpty(m_Load.GetPowerInHorsePower().ToString(CurrentCulture))
            : PlaceholderIfNullOrEmpty(m_Load.GetPowerInKiloWatts().ToString(CurrentCulture));

    /// <summary>
    /// A standard load treats Power.AsDouble() as horsepower and converts it to kW. Otherwise,
    /// horsepower is rounded to two decimals with Math.Round's default to-even mode, so 2.125
    /// becomes 2.12. A load not flagged user-defined but with LoadType UserDefinedLoad also takes
    /// the second branch.
    /// </summary>
    public string Value_RatedPowerConverted =>
        !m_Load.IsUserDefinedLoad && m_Load.LoadType != CpdElectricalLoadType.UserDefinedLoad
            ? PlaceholderIfNullOrEmpty(UlConstants.ConvertHorsePowerTokW(m_Load.Power.AsDouble()).ToString(
                CurrentCulture))
            : PlaceholderIfNullOrEmpty(Math.Round(m_Load.GetPowerInHorsePower(), 2).ToString(CurrentCulture));

    public string Value_CableLength
    {
        get
        {
            // The complete cable length is converted to meters to match the CableLength_m caption.
            return PlaceholderIfNullOrEmpty(
                m_Load.GetCompleteCableLength().AsUnit(Unit.Meter).ToString(CurrentCulture));
        }
    }

    public string Value_Manufacturer
    {
        get { return PlaceholderIfNullOrEmpty(m_Load.Manufacturer?.ToString(CurrentCulture)); }
    }

    public string Value_ArticleNumber
    {
        get { return PlaceholderIfNullOrEmpty(m_Load.OrderNumber?.ToString(CurrentCulture)); }
    }

    public string Value_ReferenceDesignation
    {
        get { return PlaceholderIfNullOrEmpty(m_Load.ReferenceDesignation?.ToString(CurrentCulture)); }
    }

    public string Value_StandardCurrentFLC
    {
        get { return PlaceholderIfNullOrEmpty(m_Load.CurrentFlc?.ToString(CurrentCulture)); }
    }

    public string Value_CurrentFLA
    {
        get { return PlaceholderIfNullOrEmpty(m_Load.CurrentFla?.ToString(CurrentCulture)); }
    }

    public string Value_EfficiencyFactorPercent
    {
        get
        {
            // EfficiencyFactor is held as a fraction and scaled to percent, then rounded to one
            // decimal away from zero. A scaled value of 87.25 therefore becomes 87.3, not 87.2.
            return m_Load == null ? string.Empty :
                PlaceholderIfNullOrEmpty(Math.Round((m_Load.EfficiencyFactor * 100), 1, MathRounding.AwayFromZero)
                                              .ToString(CurrentCulture));
        }
    }

    public string Value_ServiceFactor
    {
        // If the model is null, the conditional access yields null, which the placeholder helper
        // handles.
        get { return PlaceholderIfNullOrEmpty(m_Load?.ServiceFactor.ToString(CurrentCulture)); }
    }

    public string Value_IntegrateInConcurrencyGroup
    {
        get
        {
            if (m_Load == null)
            {
                return string.Empty;
            }

            var value = string.Empty;
            // Only None and Default are mapped. Any other ConcurrencyGroup value throws
            // NotSupportedException, so a new group needs a case here.
            switch (m_Load.ConcurrencyGroup)
            {
                case ConcurrencyGroup.None:
                    value = TextProvider.GetText("Cpd_No");
                    break;
                case ConcurrencyGroup.Default:
                    value = TextProvider.GetText("Cpd_Yes");
                    break;
                default:
                    throw new NotSupportedException();
            }

            return value;
        }
    }

    public string Value_MinCableCrossSection
    {
        get
        {
            var model = m_Load;
            // Unlike most values, this result is not wrapped in PlaceholderIfNullOrEmpty, so a
            // null model yields null rather than a placeholder.
            return model?.MinimumCableCrossSectionOutside.GetDescription().ToString(CurrentCulture);
        }
    }

    public string Text_KindOfLoad
    {
        get { return TextProvider.GetText("KindOfLoad"); }
    }

    public string Value_KindOfLoad
    {
        get
        {
            // KindOfLoad is mapped to its UL translation id before lookup, rather than using the
            // enum name directly.
            return PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.UserDefinedLoad?.KindOfLoad
                                                                      .GetUlTranslationId()));
        }
    }

    public string Text_PhaseToLine
    {
        get
        {
            return TextProvider.GetText("NumberOfPoles");
        }
    }
    
    public string Value_PhaseToLine
    {
        get
        {
            // The Pole enum name is the translation key, shown under the NumberOfPoles caption.
            return PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.Pole.ToString()));
        }
    }
    
    public string Text_Phase
    {
        get
        {
            return TextProvider.GetText("Phase");
        }
    }

    public string Value_Phase
    {
        get
        {
            // Phase is shown as its raw enum name and is not translated, unlike Pole and
            // LoadLocation.
            return PlaceholderIfNullOrEmpty(m_Load?.Phase.ToString());
        }
    }

    public string Text_LocationOfLoad
    {
        get { return TextProvider.GetText("LocationOfLoad"); }
    }

    public string Value_RatedCurrent
    {
        // This reads the same CurrentFla as Value_CurrentFLA, but as a plain double in amperes.
        get { return PlaceholderIfNullOrEmpty(m_Load?.CurrentFla?.GetDouble(Unit.Ampere).ToString(CurrentCulture)); }
    }
    
    public string Value_LocationOfLoad
    {
        get { return PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.LoadLocation.ToString())); }
    }

    public string Text_PartOfResultingCurrent
    {
        // This caption reuses the IntegrateInConcurrencyGroup key and is the only caption wrapped
        // in the placeholder helper.
        get { return PlaceholderIfNullOrEmpty(TextProvider.GetText("IntegrateInConcurrencyGroup")); }
    }

    public string Value_PartOfResultingCurrent
    {
        // Any ConcurrencyGroup other than zero counts as Yes, whereas
        // Value_IntegrateInConcurrencyGroup accepts only None and Default.
        get { return m_Load?.ConcurrencyGroup != 0 ? TextProvider.GetText("Cpd_Yes") : TextProvider.GetText("Cpd_No"); }
    }

    public string Text_LoadUlEfficiencyClass
    {
        get
        {
            return TextProvider.GetText("LoadIecEfficiencyClass");
        }
    }

    /// <summary>
    /// The constructor sets this flag, and the internal setter lets code in the same assembly
    /// override it.
    /// </summary>
    public bool ShowPhaseInTable { get; internal set; }
    
    public bool ShowPowerFactorInTable { get; internal set; }

    public ElectricalLoadUlSettingsResources(ICpdServiceContainer service, ElectricalLoadUlModel load) : base(
        service)
    {
        m_Load = load;
        // A phase row is shown only for single-phase loads.
        ShowPhaseInTable = m_Load.IsSinglePhaseLoad();
        // The power-factor row is shown only for user-defined kinds AC3_VFD and AC1. The
        // constructor dereferences load and UserDefinedLoad without null checks.
        ShowPowerFactorInTable = m_Load.UserDefinedLoad.KindOfLoad is KindOfLoad.AC3_VFD or KindOfLoad.AC1;
    }

}
