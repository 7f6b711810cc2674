/*
 * Builds the caption lines, icon and cable length shown for an electrical load on a single-line
 * diagram. The load may be of the IEC or the UL kind. The public GetLoadTypeSymbol overloads route
 * a load to a type-specific builder, which returns a LoadTypeViewModel. GetLoadSymbol routes to a
 * builder that returns a LoadViewModel or, for star-delta, a LoadDualConnectViewModel. Every
 * builder first writes the shared fields m_LoadIcon, m_PropertiesToDisplay and, for type symbols,
 * m_CableLength. A final constructor call then reads those fields. A builder given a null load
 * skips the writes, so the view model is built from whatever the previous call left in the fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses
{
    /// <summary>
    /// Holds per-call results in instance fields rather than locals. One instance therefore carries
    /// the last icon, caption list and cable length from one call into the next.
    /// </summary>
    public class LoadFactory
    {
        /// <summary>
        /// Comes from the service passed in and is null when that service is null, in which case
        /// every translated caption comes back null.
        /// </summary>
        private readonly ITextProvider m_TextProvider;
        /// <summary>
        /// Caption lines in display order; each builder replaces it with a new list before filling
        /// it.
        /// </summary>
        private IList<string> m_PropertiesToDisplay;
        /// <summary>
        /// Icon chosen by the last builder that ran with a non-null load.
        /// </summary>
        private UIElement m_LoadIcon;
        /// <summary>
        /// Culture-formatted total cable length; only the type-symbol builders set it, and only
        /// LoadTypeViewModel receives it.
        /// </summary>
        private string m_CableLength;
        /// <summary>
        /// Used for every value-with-unit caption; null when no text provider is available.
        /// </summary>
        private readonly CultureInfo m_CurrentCulture;
        private readonly ICpdService m_CpdService;

        /// <summary>
        /// A null service is accepted, and the text provider and culture are then null too.
        /// </summary>
        public LoadFactory(ICpdService cpdService)
        {
            m_CpdService = cpdService;
            m_TextProvider = cpdService?.TextProvider;
            m_CurrentCulture = m_TextProvider?.GetCurrentCulture();
        }
        /// <summary>
        /// Dispatches on the IEC load type. A null load yields a null LoadType, which falls to the
        /// default branch; the generic builder then skips filling the fields and reuses the current
        /// ones.
        /// </summary>
        public SldConfigViewModel GetLoadTypeSymbol(IElectricalLoadIec electricalLoad)
        {
            switch (electricalLoad?.LoadType)
            {
                case CpdElectricalLoadType.UserDefinedLoad:
                    return GetUserDefinedLoadSymbol(electricalLoad);
                case CpdElectricalLoadType.PowerSupply:
                    return GetPowerSupplyLoadSymbol(electricalLoad);
                case CpdElectricalLoadType.PowerSocket:
                    return GetPowerSocketLoadSymbol(electricalLoad);
                case CpdElectricalLoadType.MotorSinamicsControlled:
                    return GetMotionControlledLoadSymbol(electricalLoad);
                default:
                    return GetElectricalLoadSymbol(electricalLoad);
            }
        }
        /// <summary>
        /// The UL side separates only user-defined loads; every other UL type, and null, gets the
        /// generic UL caption set.
        /// </summary>
        public SldConfigViewModel GetLoadTypeSymbol(IElectricalLoadUl electricalLoad)
        {
            return electricalLoad?.LoadType == CpdElectricalLoadType.UserDefinedLoad ? GetUserDefinedLoadSymbol(electricalLoad) : GetElectricalLoadSymbol(electricalLoad);
        }

        /// <summary>
        /// Anything that is not IEC is cast with as. A load of neither kind becomes a null UL load
        /// and ends in the generic UL builder with no field updates.
        /// </summary>
        public SldConfigViewModel GetLoadTypeSymbol(ICpdElectricalLoad electricalLoad)
        {
            if (electricalLoad is IElectricalLoadIec ElectricalLoadIec)
            {
                return GetLoadTypeSymbol(ElectricalLoadIec);
            }

            return GetLoadTypeSymbol(electricalLoad as IElectricalLoadUl);
        }

        /// <summary>
        /// Short-circuit lines are passed on only for IEC loads. The left and top coordinates
        /// matter only when isStartDelta selects the dual-connect view model. A load of neither
        /// kind returns null.
        /// </summary>
        public LoadViewModel GetLoadSymbol(ICpdElectricalLoad electricalLoad, IList<string> shortCircuitValuesForLoadProperty = null, bool isStartDelta = false, double left = 0, double top = 0)
        {
            if (electricalLoad is IElectricalLoadIec electricalLoadIec)
            {
                return GetIecLoadSymbol(electricalLoadIec, shortCircuitValuesForLoadProperty, isStartDelta, left,
                    top);
            }

            if (electricalLoad is IElectricalLoadUl electricalLoadUl)
            {
                return GetUlMotorDirectOnlineLoad(electricalLoadUl, isStartDelta, left, top);
            }

            return null;
        }

        private SldConfigViewModel GetElectricalLoadSymbol(IElectricalLoadIec electricalLoad)
        {
            if (electricalLoad != null)
            {
                m_LoadIcon = IconFactory.GetLoadIcon();
                // The length string is null when the helper returns no length, and the type symbol
                // then gets a null cable length.
                m_CableLength = LoadIecHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);
                // A null power or current still produces the prefix alone, such as "P = ", because
                // concatenating null adds nothing. The voltage line shows only the minimum of the
                // net's nominal voltage range.
                m_PropertiesToDisplay = new List<string>
                {
                    electricalLoad.DisplayName,
                    "P = " + electricalLoad.Power?.AsUnit(Unit.KiloWatt)?.AsString(m_CurrentCulture),
                    "Ir = " + electricalLoad.Current?.AsString(m_CurrentCulture),
                    "Un = " + electricalLoad.ElectricalNet?.NominalVoltage?.Minimum.AsString(m_CurrentCulture)
                };
            }
            return GetLoadTypeSymbol();
        }

        private SldConfigViewModel GetPowerSupplyLoadSymbol(IElectricalLoadIec electricalLoad)
        {
            if (electricalLoad != null)
            {
                // The icon depends on the load's pole count.
                m_LoadIcon = IconFactory.GetPowerSupplyLoadIcon(electricalLoad.Pole);
                m_CableLength = LoadIecHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);
                m_PropertiesToDisplay = new List<string>
                {
                    electricalLoad.PowerSupply.Name,
                    electricalLoad.PowerSupply.SelectedSitopDevice?.ArticleNumber
                };
                // A lifted comparison: a missing device or a missing current makes it false, so no
                // voltage/current line is added.
                if (electricalLoad.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent > 0)
                {
                    // The displayed voltage is derived from the net's minimum nominal voltage as
                    // an integer, adjusted for the load's pole count by IecNetVoltage.
                    var effectiveVoltage = new IecNetVoltage(electricalLoad.ElectricalNet.NominalVoltage.Minimum.AsInt()).GetEffectiveVoltage(electricalLoad.Pole);
                    // Produces a line such as "<voltage> V / <current> A" from the effective
                    // voltage and the device's main circuit current.
                    m_PropertiesToDisplay.Add($"{effectiveVoltage} V / {electricalLoad.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent} A");
                }
                // Always appended, as an empty string when no device is selected, so the caption
                // list always ends with a type line.
                m_PropertiesToDisplay.Add(electricalLoad.PowerSupply.SelectedSitopDevice?.PowerSupplyType ?? "");
            }
            return GetLoadTypeSymbol();
        }

        private SldConfigViewModel GetPowerSocketLoadSymbol(IElectricalLoadIec electricalLoad)
        {
            if (electricalLoad != null)
            {
                m_LoadIcon = IconFactory.GetPowerSocketLoadIcon();
                m_CableLength = LoadIecHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);
                AddPowerSocketLoadProperties(electricalLoad);
            }
            return GetLoadTypeSymbol();
        }

        private SldConfigViewModel GetElectricalLoadSymbol(IElectricalLoadUl electricalLoad)
        {
            if (electricalLoad != null)
            {
                m_LoadIcon = IconFactory.GetLoadIcon();
                m_CableLength = LoadUlHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);

                // Unlike the IEC version, power stays in its own unit, and the voltage line uses
                // the nominal voltage's description instead of a numeric minimum.
                m_PropertiesToDisplay = new List<string>
                {
                    electricalLoad.DisplayName,
                    "P = " + electricalLoad.Power?.AsString(m_CurrentCulture),

                    // Only display FLC for motors (not for other load types => property value will be "0")
                    electricalLoad.CurrentFlc?.GetDouble(Unit.Ampere).IsZero() == false ? "FLC = " + electricalLoad.CurrentFlc?.AsString(m_CurrentCulture) : "FLC = -",

                    "FLA = " + electricalLoad.CurrentFla?.AsString(m_CurrentCulture),
                    "Un = " + electricalLoad.ElectricalNet?.NominalVoltage.GetDescription()
                };
            }
            return GetLoadTypeSymbol();
        }

        /// <summary>
        /// Caption lines for a user-defined load are, in order: name, translated kind of load,
        /// power, current, voltage (only when a net is assigned) and pole count. The cable length
        /// is taken from the load.
        /// </summary>
        private SldConfigViewModel GetUserDefinedLoadSymbol(IElectricalLoadIec electricalLoad)
        {
            // Requires the UserDefinedLoad part; without it nothing is written, and the previous
            // fields are reused.
            if (electricalLoad?.UserDefinedLoad != null)
            {
                // The icon is chosen from both the kind of load and the pole count.
                m_LoadIcon = IconFactory.GetIecLoadIcon(electricalLoad.UserDefinedLoad.KindOfLoad, electricalLoad.Pole);
                m_CableLength = LoadIecHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);
                m_PropertiesToDisplay = new List<string>();
                m_PropertiesToDisplay.Add(electricalLoad.DisplayName);
                // The kind of load is turned into a translation key, and that key is looked up in
                // the current culture.
                m_PropertiesToDisplay.Add(GetCurrentCultureText(electricalLoad.UserDefinedLoad.KindOfLoad.GetIecTranslationId()));

                m_PropertiesToDisplay.Add("P = " + electricalLoad.Power?.AsUnit(Unit.KiloWatt)?.AsString(m_CurrentCulture));
                m_PropertiesToDisplay.Add("I = " + electricalLoad.Current?.AsString(m_CurrentCulture));
                // Without an assigned net no voltage line is added, so the pole line directly
                // follows the current line.
                if (electricalLoad.ElectricalNet != null)
                {
                    // For single-phase loads the line-to-line minimum is divided by √3 and
                    // truncated by the int cast. For example, 400 V gives 400 / 1.732 ≈ 230.9,
                    // shown as 230 V. Other loads show the minimum unchanged.
                    var voltage = ValueWithUnit.Create(
                       (int)(electricalLoad.IsSinglePhaseLoad() ?
                           electricalLoad.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt) / Math.Sqrt(3) :
                           electricalLoad.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt)),
                       Unit.Volt);

                    m_PropertiesToDisplay.Add("Un = " + voltage.AsString(m_CurrentCulture));
                }
                // The pole value's text form is itself used as a translation key, followed by the
                // translated word for "Pole".
                m_PropertiesToDisplay.Add(GetCurrentCultureText(electricalLoad.Pole.ToString()) +" "+ GetCurrentCultureText("Pole"));
            }
            return GetLoadTypeSymbol();
        }

        private SldConfigViewModel GetUserDefinedLoadSymbol(IElectricalLoadUl electricalLoad)
        {
            if (electricalLoad?.UserDefinedLoad != null)
            {
                // The icon comes from the UL variant, built from the kind of load and the pole
                // count.
                m_LoadIcon = IconFactory.GetUlLoadIcon(electricalLoad.UserDefinedLoad.KindOfLoad, electricalLoad.Pole);
                m_CableLength = LoadUlHelpers.GetCompleteCableLength(electricalLoad)?.AsString(m_CurrentCulture);
                m_PropertiesToDisplay = new List<string>();
                m_PropertiesToDisplay.Add(electricalLoad.DisplayName);
                m_PropertiesToDisplay.Add(GetCurrentCultureText(electricalLoad.UserDefinedLoad.KindOfLoad.GetUlTranslationId()));

                m_PropertiesToDisplay.Add("P = " + electricalLoad.Power?.AsString(m_CurrentCulture));
                // The UL current line uses the FLA value.
                m_PropertiesToDisplay.Add("I = " + electricalLoad.CurrentFla?.AsString(m_CurrentCulture));
                if (electricalLoad.ElectricalNet != null)
                {
                    // Single-phase UL loads show "Un = AC n V", where n is the voltage from
                    // CableDataUl divided by √3 and truncated. Other loads show the nominal
                    // voltage description followed by " V".
                    m_PropertiesToDisplay.Add(electricalLoad.IsSinglePhaseLoad() ?
                        $"Un = AC {(int)(CableDataUl.GetVoltage(electricalLoad.ElectricalNet.NominalVoltage) / Math.Sqrt(3))} V"
                        : "Un = " + electricalLoad.ElectricalNet.NominalVoltage.GetDescription() + " V");
                }
                m_PropertiesToDisplay.Add(GetCurrentCultureText(electricalLoad.Pole.ToString()) + " " + GetCurrentCultureText("Pole"));
            }
            return GetLoadTypeSymbol();
        }

        private SldConfigViewModel GetMotionControlledLoadSymbol(IElectricalLoadIec electricalLoadIec)
        {
            if (electricalLoadIec != null)
            {
                // Looks up the frequency converter connected to the load's device; its series name
                // becomes the first caption.
                ILineSideDevice frequencyConverter = m_CpdService.SinamicsLoadHelper.GetConnectedFrequencyConverter(electricalLoadIec.Device);
                m_LoadIcon = IconFactory.GetMotionControlledLoadIcon();
                m_CableLength = LoadIecHelpers.GetCompleteCableLength(electricalLoadIec)?.AsString(m_CurrentCulture);

                // Falls back to a translated generic label when no converter is found.
                m_PropertiesToDisplay = new List<string>
                {
                    frequencyConverter?.NameOfSeries ?? GetCurrentCultureText("Cpd_FrequencyConverter")
                };

                // The order number and the type are shown only when both are non-empty. The type
                // is added as a second line only when it differs from the order number, which
                // avoids showing the same text twice.
                if (!string.IsNullOrEmpty(electricalLoadIec.OrderNumber))
                {
                    if (!string.IsNullOrEmpty(electricalLoadIec.SinamicsLoad?.SinamicsType))
                    {
                        m_PropertiesToDisplay.Add(electricalLoadIec.OrderNumber);
                        if (electricalLoadIec.SinamicsLoad.SinamicsType != electricalLoadIec.OrderNumber)
                        {
                            m_PropertiesToDisplay.Add(electricalLoadIec.SinamicsLoad.SinamicsType.ToUserFriendlyString());
                        }
                    }
                }

                m_PropertiesToDisplay.Add("P = " + electricalLoadIec.Power?.AsUnit(Unit.KiloWatt)?.AsString(m_CurrentCulture));
                m_PropertiesToDisplay.Add("I = " + electricalLoadIec.Current?.AsString(m_CurrentCulture));
            }
            return GetLoadTypeSymbol();
        }

        /// <summary>
        /// Reads the shared fields as they are now, so each caller must set them first. A null
        /// caption list is possible if no builder has filled it yet.
        /// </summary>
        private SldConfigViewModel GetLoadTypeSymbol()
        {
            return new LoadTypeViewModel(m_PropertiesToDisplay, m_LoadIcon, m_CableLength);
        }

        /// <summary>
        /// Returns null when there is no text provider, and callers then add null or partial
        /// captions.
        /// </summary>
        private string GetCurrentCultureText(string text)
        {
            return m_TextProvider?.GetCurrentCultureText(text);
        }

        private LoadViewModel GetIecLoadSymbol(IElectricalLoadIec electricalLoadIec, 
                                               IList<string> addShortCircuitValuesToLoadProperty = null, bool isStarDelta = false, double left = 0, double top = 0)
        {
            // Power sockets and motion-controlled motors get their own builders. Every other IEC
            // type, and a null load, goes to the direct-online builder.
            if (electricalLoadIec != null && electricalLoadIec.LoadType == CpdElectricalLoadType.PowerSocket)
                return GetPowerSocketLoad(electricalLoadIec, addShortCircuitValuesToLoadProperty?.ToList());

            if (electricalLoadIec != null && electricalLoadIec.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
                return GetMotionControlledLoad(electricalLoadIec);

            return GetIecMotorDirectOnlineLoad(electricalLoadIec, addShortCircuitValuesToLoadProperty?.ToList(), isStarDelta, left, top);
        }

        /// <summary>
        /// Unlike the type-symbol version, this one always adds the order number, even when it is
        /// null or empty. It adds the type whenever SinamicsLoad exists and differs from the order
        /// number, and it sets no cable length.
        /// </summary>
        private LoadViewModel GetMotionControlledLoad(IElectricalLoadIec electricalLoadIec)
        {
            // The null-conditional on the service means a missing service or helper gives no
            // converter, and the fallback label is used.
            ILineSideDevice frequencyConverter = m_CpdService?.SinamicsLoadHelper?.GetConnectedFrequencyConverter(electricalLoadIec.Device);
            m_LoadIcon = IconFactory.GetMotionControlledLoadIcon();

            m_PropertiesToDisplay = new List<string>
            {
                frequencyConverter?.NameOfSeries ?? GetCurrentCultureText("Cpd_FrequencyConverter"),

                // Display the selected order number of the motor in the properties
                electricalLoadIec?.OrderNumber
            };

            if (electricalLoadIec?.SinamicsLoad != null && electricalLoadIec.SinamicsLoad.SinamicsType != electricalLoadIec.OrderNumber)
            {
                m_PropertiesToDisplay.Add(electricalLoadIec.SinamicsLoad.SinamicsType.ToUserFriendlyString());
            }

            m_PropertiesToDisplay.Add("P = " + electricalLoadIec?.Power?.AsUnit(Unit.KiloWatt)?.AsString(m_CurrentCulture));
            m_PropertiesToDisplay.Add("I = " + electricalLoadIec?.Current?.AsString(m_CurrentCulture));

            // The view model gets the load itself as well as the captions and icon.
            return new LoadViewModel(m_CpdService, electricalLoadIec, m_PropertiesToDisplay, m_LoadIcon);
        }

        /// <summary>
        /// The short-circuit lines are appended after the socket captions.
        /// </summary>
        private LoadViewModel GetPowerSocketLoad(IElectricalLoadIec electricalLoadIec, List<string> shortCircuitProperties)
        {
            m_LoadIcon = IconFactory.GetPowerSocketLoadIcon();
            AddPowerSocketLoadProperties(electricalLoadIec);
            // When the socket voltage is unsupported, the caption list is empty, and the symbol
            // then shows only these short-circuit lines, if any.
            if (!shortCircuitProperties.IsNullOrEmpty())
            {
                shortCircuitProperties.ForEach(x => m_PropertiesToDisplay.Add(x));
            }
            return new LoadViewModel(m_CpdService, electricalLoadIec, m_PropertiesToDisplay, m_LoadIcon);
        }

        /// <summary>
        /// Short-circuit lines follow the name, power and current captions.
        /// </summary>
        private LoadViewModel GetIecMotorDirectOnlineLoad(IElectricalLoadIec electricalLoadIec,
            List<string> shortCircuitProperties, bool isStarDelta, double left, double top)
        {
            m_LoadIcon = IconFactory.GetLoadIcon();
            AddMotorDirectOnlineIecLoadProperties(electricalLoadIec);
            if (!shortCircuitProperties.IsNullOrEmpty())
            {
                shortCircuitProperties.ForEach(x => m_PropertiesToDisplay.Add(x));
            }
            
            // Star-delta loads get the dual-connect view model placed at the given left/top
            // position. Other loads get a plain LoadViewModel.
            return isStarDelta ? new LoadDualConnectViewModel(left, top, m_CpdService, electricalLoadIec, m_PropertiesToDisplay, m_LoadIcon)
                               : new LoadViewModel(m_CpdService, electricalLoadIec, m_PropertiesToDisplay, m_LoadIcon);
        }

        /// <summary>
        /// UL loads take no short-circuit lines here.
        /// </summary>
        private LoadViewModel GetUlMotorDirectOnlineLoad(IElectricalLoadUl electricalLoadUl, bool isStarDelta, double left, double top)
        {
            m_LoadIcon = IconFactory.GetLoadIcon();
            AddMotorDirectOnlineUlLoadProperties(electricalLoadUl);

            return isStarDelta ? new LoadDualConnectViewModel(left, top, m_CpdService, electricalLoadUl, m_PropertiesToDisplay, m_LoadIcon) 
                               : new LoadViewModel(m_CpdService, electricalLoadUl, m_PropertiesToDisplay, m_LoadIcon);
        }

        /// <summary>
        /// Starts a fresh list so no captions from the previous load leak in.
        /// </summary>
        private void AddPowerSocketLoadProperties(IElectricalLoadIec electricalLoadIec)
        {
            m_PropertiesToDisplay = new List<string>();

            // Only create information for interchangeable power socket
            if (LoadIecHelpers.IsPowerSocketSupported(electricalLoadIec.ElectricalNet.NominalVoltage))
            {
                m_PropertiesToDisplay.Add(electricalLoadIec.DisplayName);

                // The selected socket's Mlfb is passed through Mlfb.Format; the line is added only
                // when the formatted result is non-null.
                var mlfb = electricalLoadIec.PowerSocket.SelectedPowerSocketProperties?.Mlfb;
                mlfb = Mlfb.Format(mlfb);
                if (mlfb != null)
                {
                    m_PropertiesToDisplay.Add(mlfb);
                }

                // Null values interpolate as empty text. A missing selection yields lines such as
                // "I =  A" and "Un =  V" rather than no line.
                m_PropertiesToDisplay.Add($"I = {electricalLoadIec.PowerSocket.SelectedPowerSocketProperties?.RatedCurrent} A");
                m_PropertiesToDisplay.Add($"Un = {electricalLoadIec.PowerSocket.SelectedPowerSocketProperties?.Voltage} V");
                // As with loads, the pole value's text form is used as a translation key.
                m_PropertiesToDisplay.Add($"{GetCurrentCultureText(electricalLoadIec.PowerSocket.SelectedPowerSocketProperties?.Pole.ToString())} {GetCurrentCultureText("Pole")}");
            }
        }

        /// <summary>
        /// Captions for the plain IEC load symbol are the name, the power only when positive, and
        /// the current only when the load status is Ok.
        /// </summary>
        private void AddMotorDirectOnlineIecLoadProperties(IElectricalLoadIec electricalLoadIec)
        {
            m_PropertiesToDisplay = new List<string>();

            // With no data provider the status is null, which never equals Ok, so the current line
            // is left out.
            var status = m_CpdService.CpdDataProvider?.GetStatusForLoad(electricalLoadIec);
            m_PropertiesToDisplay.Add(electricalLoadIec?.DisplayName);

            // Rounded to whole watts, so a power below half a watt counts as zero and is hidden. A
            // null power makes the lifted comparison false.
            if (electricalLoadIec?.Power?.GetRoundedDouble(Unit.Watt) > 0)
                m_PropertiesToDisplay.Add("P = " + electricalLoadIec?.Power?.AsUnit(Unit.KiloWatt)?.AsString(m_CurrentCulture));

            // In case of operational current available show it in the device properties
            if (status == LoadStatus.Ok && electricalLoadIec != null)
                m_PropertiesToDisplay.Add("Ir = " + electricalLoadIec?.Current?.AsString(m_CurrentCulture));
        }

        /// <summary>
        /// Mirrors the IEC version for UL loads, but shows FLC and FLA instead of a single current.
        /// </summary>
        private void AddMotorDirectOnlineUlLoadProperties(IElectricalLoadUl electricalLoadUl)
        {
            m_PropertiesToDisplay = new List<string>();

            // A missing data provider gives a null status, so no FLC or FLA lines are added.
            var status = m_CpdService.CpdDataProvider?.GetStatusForLoad(electricalLoadUl);
            m_PropertiesToDisplay.Add(electricalLoadUl?.DisplayName);

            // Here the raw value of the power is compared with zero, not watts rounded as on the
            // IEC side.
            if (electricalLoadUl?.Power?.AsDouble() > 0)
                m_PropertiesToDisplay.Add("P = " + electricalLoadUl?.Power?.AsString(m_CurrentCulture));
            // Both current lines depend on the Ok status; the null check on the load lets the
            // lines below dereference it directly.
            if (status == LoadStatus.Ok && electricalLoadUl != null)
            { 
                // Only display FLC for motors (not for other load types => property value will be "0")
                m_PropertiesToDisplay.Add(electricalLoadUl.CurrentFlc?.GetDouble(Unit.Ampere).IsZero() == false
                    ? "FLC = " + electricalLoadUl.CurrentFlc?.AsString(m_CurrentCulture)
                    : "FLC = -");
                // A null FLA still gives the line "FLA = " with no value.
                m_PropertiesToDisplay.Add("FLA = " + electricalLoadUl.CurrentFla?.AsString(m_CurrentCulture));
            }
        }
    }
}
