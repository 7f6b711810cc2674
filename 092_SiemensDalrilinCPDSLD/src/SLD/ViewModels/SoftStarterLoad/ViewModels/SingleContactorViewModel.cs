/*
 * Builds the diagram block for one contactor with an icon supplied by the caller. The constructor
 * stores its inputs, and InitComponents places the contactor below the top lead, sizes the block,
 * sets centred terminals and draws one incoming and one outgoing lead line. GetAdditionalHeight
 * lets the same code serve IEC and UL icons by setting how far the leads overlap the contactor
 * terminals.
 */
using System.Windows;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels
{
    internal class SingleContactorViewModel : SldConfigViewModel
    {
        private readonly ICpdFeederDeviceProperties m_ContactorProperties;
        private readonly ICpdService m_CpdService;
        private readonly bool m_ShowProperties;
        private readonly UIElement m_Icon;
        public Thickness PropertyMargin { get; set; } = new Thickness(left: 0, top: 10, right: 0, bottom: 10);
        public SingleContactorViewModel(double left, double top, ICpdFeederDeviceProperties contactorProperties, ICpdService cpdService, bool showProperties, UIElement icon)
        {
            AutomationIdProperties = "DirectStarterProperties";
            AutomationIdSymbol = "DirectStarterView";
            m_ContactorProperties = contactorProperties;
            m_CpdService = cpdService;
            m_ShowProperties = showProperties;
            m_Icon = icon;
            Left = left;
            Top = top;
            InitComponents();
        }

        private void InitComponents()
        {
            var contactor = new ContactorViewModel(0, SldConstants.ConnectionLength, m_Icon, null, m_ContactorProperties, m_CpdService, m_ShowProperties);
            ComponentCollection.Add(contactor);
            // Height uses the same formula as the two-contactor series block, so room for two
            // sections is reserved even though only one contactor is placed.
            Height = ((SldConstants.ContactorHeight + SldConstants.ConnectionLength) * Constants.Const_Two) + SldConstants.ConnectionLength;
            Width = contactor.Width;
            ConnectionPointInput = new Point(Left + SldConstants.ContactorWidth / Constants.Const_Two, Top);
            ConnectionPointOutput = new Point(Left + SldConstants.ContactorWidth / Constants.Const_Two, Top + Height);
            // For an IEC icon the offset is zero and the leads start exactly at the contactor
            // terminals. For a UL icon the input lead starts that far lower and the output lead
            // that far higher, inside the symbol.
            var additionalHeightForUl = GetAdditionalHeight();
            var contactorConnectionInput = Point.Add(contactor.ConnectionPointInput, new Vector(x: 0, additionalHeightForUl));
            var contactorInputToForCbBorderLine = new Point(contactor.ConnectionPointInput.X, contactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            var contactorConnectionOutput = Point.Subtract(contactor.ConnectionPointOutput, new Vector(x: 0, additionalHeightForUl));
            // The outgoing lead ends ConnectionThickness above the block's bottom edge, in local
            // coordinates.
            var contactorOutputFromForCbBorderLine = new Point(contactor.ConnectionPointOutput.X, Height - SldConstants.ConnectionThickness);
            ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionInput, contactorInputToForCbBorderLine));
            ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionOutput, contactorOutputFromForCbBorderLine));
        }

        private double GetAdditionalHeight()
        {
            // Only the icon's runtime type decides the offset: a ContactorUlIcon gets Const_Four
            // plus Const_Four, while any other icon, including null, gets Const_Zero.
            if (m_Icon is ContactorUlIcon ulIcon)
            {
                return Constants.Const_Four + Constants.Const_Four;
            }

            return Constants.Const_Zero;
        }
    }
}
