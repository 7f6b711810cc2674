/*
 * IEC variant of the infeed source view model. It sets the IEC infeed icon and builds the text
 * lines shown for the infeed. After the base lines it adds nominal voltage with frequency, then
 * Ik1min from the settings. Next comes an Ik1max computed by IkIec from the minimum nominal
 * voltage and IkMax. Last is Ik3max, taken straight from the settings' IkMax.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;

internal class InfeedSourceIecViewModel : InfeedSourceViewModel
{
    private readonly InfeedIecModel m_Infeed;

    internal InfeedSourceIecViewModel(InfeedIecModel infeed, ICpdService cpdService,
        bool isFromMainCircuitModule) :
        base(infeed, cpdService, isFromMainCircuitModule)
    {
        // Must be set before SetPropertiesToDisplay is called, because that method adds nothing
        // while the field is null.
        m_Infeed = infeed;
        InfeedImage = new InfeedIcon();
        SetPropertiesToDisplay();
    }

    internal sealed override void SetPropertiesToDisplay()
    {
        if (m_Infeed != null)
        {
            base.SetPropertiesToDisplay();
            // Without infeed settings, only the base lines appear.
            if (m_Infeed?.InfeedSettings == null)
            {
                return;
            }

            // A missing net or frequency leaves the brackets empty, giving "[ Hz]".
            string frequency = "[" + m_Infeed.InfeedSettings.ElectricalNet?.Frequency?.AsString(m_CurrentCulture, false) +
                               " Hz]";
            PropertiesToDisplay.Add(Strings.Un + " = " +
                                    m_Infeed.InfeedSettings.ElectricalNet?.NominalVoltage?.Minimum.AsString(
                                        m_CurrentCulture, false)
                                    + " V " + frequency);
            PropertiesToDisplay.Add(Strings.Ik1min + " = " + ((ICpdInfeed)m_Infeed.InfeedSettings).IkMin.FormatIkCurrent(m_CurrentCulture));
            
            double ik1max = 0;
            double ik3max = 0;
            // Voltage and IkMax are passed as integers and fall back to 0 when absent. The two
            // results come back through ref variables that start at 0, and the remaining outputs
            // are discarded.
            IkIec.CalculateIksAtInfeed(m_Infeed.InfeedSettings.ElectricalNet?.NominalVoltage?.Minimum?.AsInt() ?? 0, 
                ((ICpdInfeed)m_Infeed.InfeedSettings).IkMax?.AsInt() ?? 0, ref ik1max, ref ik3max, out _, out _);
            // The computed value is wrapped as amperes so FormatIkCurrent formats it like the
            // stored currents.
            var ik1maxValue = ValueWithUnit.Create(ik1max, Unit.Ampere);
            PropertiesToDisplay.Add(Strings.Ik1max + " = " + ik1maxValue.FormatIkCurrent(m_CurrentCulture));

            PropertiesToDisplay.Add(Strings.Ik3max + " = " + ((ICpdInfeed)m_Infeed.InfeedSettings).IkMax.FormatIkCurrent(m_CurrentCulture));
        }
    }
}
