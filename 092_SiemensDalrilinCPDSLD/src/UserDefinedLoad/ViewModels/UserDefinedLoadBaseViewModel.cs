/*
 * Holds the text and visibility state of a user-defined load's symbol in the diagram: a list of
 * property lines, a warning view model and visibility flags driven by the load status. Derived
 * classes set m_LoadStatus and then call the IEC or UL method to fill the list. Both methods add
 * the name and kind of load first, then either values and poles when the status is Ok, or a
 * warning otherwise. The list is only ever appended to, so calling a fill method twice duplicates
 * its lines.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels
{
    public class UserDefinedLoadBaseViewModel : SldComponentViewModel
    {
        private protected readonly UserDefinedLoadModel UserDefinedLoad;
        private readonly ICpdElectricalLoad? m_ElectricalLoad;
        private protected INavigator? DeviceNavigator;
        private readonly ITextProvider? m_TextProvider;
        protected readonly CultureInfo? m_CurrentCulture;

        /// <summary>
        /// Nothing in this class sets it; it is only passed on to the warning view model.
        /// </summary>
        protected bool m_IsFromReport = false;

        public UIElement? LoadIcon { get; set; }

        public string? LoadFeederName { get; set; }

        /// <summary>
        /// m_LoadStatus starts as InvalidConfiguration, so the error is visible and the properties
        /// hidden until a derived class sets the status to Ok.
        /// </summary>
        public Visibility IsErrorVisible => m_LoadStatus != LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed;

        public Visibility IsPropertyVisible => m_LoadStatus == LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed;

        public WarningViewModel? WarningViewModel { get; set; }
        /// <summary>
        /// A new command object is created on every read of this property.
        /// </summary>
        public ICommand NavigateCommand => new DelegateCommand(NavigateCommandAction);

        public virtual void NavigateCommandAction() { }

        public Thickness PropertyMargin { get; set; }

        protected LoadStatus m_LoadStatus = LoadStatus.InvalidConfiguration;

        public IList<string> PropertiesToDisplay { get; } = new List<string>();

        public TextWrapping PropertiesTextWrapping { get; set; } = TextWrapping.NoWrap;

        protected UserDefinedLoadBaseViewModel(UserDefinedLoadModel userDefinedLoad, ICpdElectricalLoad? electricalLoad, ITextProvider? textProvider)
        {
            AutomationIdProperties = "UserLoadTypeProperties";
            AutomationIdSymbol = "UserLoadTypeView";
            Height = SldConstants.LoadViewHeight;
            Width = SldConstants.LoadWidth;

            UserDefinedLoad = userDefinedLoad;
            m_ElectricalLoad = electricalLoad;
            m_TextProvider = textProvider;
            // The culture is captured once here and used for all value formatting below; it is
            // null when there is no text provider.
            m_CurrentCulture = textProvider?.GetCurrentCulture();
            PropertyMargin = SldConstants.LoadPropertyMargin;
            PropertyDeviceConfigured = true;
        }

        public void AddIecPropertiesToDisplay(IElectricalLoadIec? electricalLoadIec, ICpdService? cpdService)
        {
            if (electricalLoadIec is null)
            {
                return;
            }

            AddDefaultProperties(electricalLoadIec.DisplayName, ElectricalStandard.Iec);
            // The status must be set before this call, because it decides between value lines and
            // the warning.
            if (m_LoadStatus == LoadStatus.Ok)
            {
                // Power is converted to kilowatts before formatting. A null power or current
                // leaves only the prefix text, such as "P = ".
                PropertiesToDisplay.Add("P = " + electricalLoadIec.Power?.AsUnit(Cyravex.Shared.Units.Unit.KiloWatt)?.AsString(m_CurrentCulture));
                PropertiesToDisplay.Add("I = " + electricalLoadIec.Current?.AsString(m_CurrentCulture));
                if (electricalLoadIec.ElectricalNet is not null)
                {
                    // For single-phase loads, the net's minimum nominal voltage is divided by √3
                    // and truncated: 400 V gives 400 / 1.732 = 230.9, shown as 230 V. Otherwise
                    // the minimum is shown unchanged.
                    var voltage = ValueWithUnit.Create(LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad) ? (int)(electricalLoadIec.ElectricalNet.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt) / Math.Sqrt(3))
                                                           : electricalLoadIec.ElectricalNet.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt),
                        Cyravex.Shared.Units.Unit.Volt);
                    PropertiesToDisplay.Add("Un = " + voltage.AsString(m_CurrentCulture));
                }
                AddPoleProperties();
            }
            else
            {
                WarningViewModel = new WarningViewModel(cpdService?.PopupService, Utility.GetCurrentCultureText(m_TextProvider, "LoadWarningMessage"), Utility.GetCurrentCultureText(m_TextProvider, "Warning"), m_IsFromReport);
            }
        }

        public void AddUlPropertiesToDisplay(IElectricalLoadUl? electricalLoadUl, ICpdService? cpdService)
        {
            if (electricalLoadUl is null)
            {
                return;
            }

            AddDefaultProperties(electricalLoadUl.DisplayName, ElectricalStandard.UL);
            if (m_LoadStatus == LoadStatus.Ok)
            {
                PropertiesToDisplay.Add("P = " + electricalLoadUl.Power?.AsString(m_CurrentCulture));
                PropertiesToDisplay.Add("I = " + electricalLoadUl.CurrentFla?.AsString(m_CurrentCulture));
                if (electricalLoadUl.ElectricalNet is not null)
                {
                    // For single-phase loads, the voltage from CableDataUl is divided by √3 and
                    // truncated: 480 gives 277.1, shown as "AC 277 V". Otherwise the enum's
                    // description text is shown with a V suffix.
                    PropertiesToDisplay.Add(LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad)
                        ? $"Un = AC {(int)(CableDataUl.GetVoltage(electricalLoadUl.ElectricalNet.NominalVoltage) / Math.Sqrt(3))} V"
                        : "Un = " + EnumUtility.GetDescription(electricalLoadUl.ElectricalNet.NominalVoltage) + " V");
                }
                AddPoleProperties();
            }
            else
            {
                WarningViewModel = new WarningViewModel(cpdService?.PopupService, Utility.GetCurrentCultureText(m_TextProvider, "LoadWarningMessage"), Utility.GetCurrentCultureText(m_TextProvider, "Warning"), m_IsFromReport);
            }
        }

        private void AddDefaultProperties(string? displayName, ElectricalStandard electricalStandard)
        {
            // The null-forgiving operators only silence warnings: a null name or a missing text
            // provider adds null entries. A standard other than IEC or UL adds just the name.
            PropertiesToDisplay.Add(displayName!);
            if (electricalStandard == ElectricalStandard.Iec)
            {
                PropertiesToDisplay.Add(m_TextProvider?.GetCurrentCultureText(UserDefinedLoad.KindOfLoad.GetIecTranslationId())!);
            }
            else if (electricalStandard == ElectricalStandard.UL)
            {
                PropertiesToDisplay.Add(m_TextProvider?.GetCurrentCultureText(UserDefinedLoad.KindOfLoad.GetUlTranslationId())!);
            }
        }

        private void AddPoleProperties()
        {
            // The pole enum's name is used as a translation id. m_ElectricalLoad must be non-null
            // here because it is dereferenced directly. With no text provider, the line becomes a
            // single space.
            PropertiesToDisplay.Add(m_TextProvider?.GetCurrentCultureText(m_ElectricalLoad!.Pole.ToString()) + " " + m_TextProvider?.GetCurrentCultureText("Pole"));
        }
    }
}
