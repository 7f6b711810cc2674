/*
 * UL variant of the infeed source view model. It sets the UL infeed icon and, after the base
 * lines, adds nominal voltage with frequency and the IkMax short-circuit current. Unlike the IEC
 * variant, missing settings do not skip these lines. They are still added, with empty parts.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;

internal class InfeedSourceUlViewModel : InfeedSourceViewModel
{
    private readonly InfeedUlModel m_Infeed;

    internal InfeedSourceUlViewModel(InfeedUlModel infeed, ICpdService cpdService, bool isFromMainCircuitModule) :
        base(infeed, cpdService, isFromMainCircuitModule)
    {
        InfeedImage = new InfeedUlIcon();
        m_Infeed = infeed;
        SetPropertiesToDisplay();
    }

    internal sealed override void SetPropertiesToDisplay()
    {
        if (m_Infeed != null)
        {
            base.SetPropertiesToDisplay();
            string frequency = "[" + m_Infeed.InfeedSettings?.ElectricalNet?.Frequency?.AsString(m_CurrentCulture, false) +
                               " Hz]";
            // The voltage text is the description of NominalVoltage with its first three
            // characters removed, so the description must have at least three characters. A null
            // description leaves the voltage part empty.
            string nominalVoltage = m_Infeed.InfeedSettings?.ElectricalNet?.NominalVoltage.GetDescription();
            PropertiesToDisplay.Add(Strings.Un + " = " +
                                    $"{nominalVoltage?.Substring(3, nominalVoltage.Length - 3)}" +
                                    " V " + frequency);
            PropertiesToDisplay.Add(Strings.Ikmax + " = " +
                                    (m_Infeed.InfeedSettings as ICpdInfeed)?.IkMax.FormatIkCurrent(m_CurrentCulture));
        }
    }
}
