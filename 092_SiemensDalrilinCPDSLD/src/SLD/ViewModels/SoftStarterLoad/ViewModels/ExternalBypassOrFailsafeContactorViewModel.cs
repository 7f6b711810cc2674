/*
 * Builds the diagram block for one external bypass or failsafe contactor. The constructor creates
 * a contactor view model, adds it to the component collection, sizes the block from it and then
 * sets the connection points. This order matters: the connection points and UL lead lines read
 * Height, which InitView sets, and they read the contactor's own terminals. For UL loads, two lead
 * lines join the contactor's inset terminals to the block edges; for IEC loads no lines are added.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels
{
    internal class ExternalBypassOrFailsafeContactorViewModel : StartConfigViewModel
    {
        public Thickness PropertyMargin { get; set; } = new Thickness(left: 0, top: 10, right: 0, bottom: 0);
        private readonly SldComponentViewModel m_Contactor;
        private const int m_CorrectionFactor = 2;

        public ExternalBypassOrFailsafeContactorViewModel(double left, double top, ICpdFeederDeviceProperties contactorProperties, ICpdService cpdService = null, bool showProperties = false, bool isLoadIec = true)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "ExternalBypassOrFailsafeContactorViewModel";
            AutomationIdSymbol = "DirectStarterView";
            // isLoadIec picks the icon here and decides again in InitConnectionPoints whether the
            // UL lead lines are drawn.
            UIElement contactorIcon = !isLoadIec ? new ContactorUlIcon() : new ContactorIcon();
            // The contactor sits at the block's left edge, one ConnectionLength below its top,
            // which leaves room for the incoming lead.
            m_Contactor = new ContactorViewModel(0, SldConstants.ConnectionLength, contactorIcon, null, contactorProperties, cpdService, showProperties, automationId:"ExternalByPassOrFailsafeContactor");
            InitComponents();
            InitView();
            SetStarterConnection(isLoadIec);
        }

        private void InitComponents()
        {
            // If ComponentCollection is null, the contactor is not added and nothing is logged.
            if (ComponentCollection != null)
            {
                ComponentCollection.Add(m_Contactor);
                CPD.Common.Logger.CPDLogger.Debug("ExternalBypassOrFailsafe Contactor component creation successful");
            }
        }

        private void SetStarterConnection(bool isLoadIec)
        {
            InitConnectionPoints(isLoadIec);
        }

        private void InitConnectionPoints(bool isLoadIec)
        {
            // Both block terminals are centred horizontally; with a ContactorWidth of 40 and Left
            // of 100, for example, they sit at x = 120.
            ConnectionPointInput = new Point(Left + SldConstants.ContactorWidth / 2, Top);
            ConnectionPointOutput = new Point(Left + SldConstants.ContactorWidth / 2, Top + Height);
            if (!isLoadIec)
            {
                var additionalHeightForUl = Constants.Const_Eight;
                var contactorConnectionInput = Point.Add(m_Contactor.ConnectionPointInput, new Vector(x: 0, additionalHeightForUl));
                var contactorInputToForCbBorderLine = new Point(m_Contactor.ConnectionPointInput.X, m_Contactor.ConnectionPointInput.Y - (SldConstants.ConnectionLength / 2));
                var contactorConnectionOutput = Point.Subtract(m_Contactor.ConnectionPointOutput, new Vector(x: 0, additionalHeightForUl));
                var contactorOutputFromForCbBorderLine = new Point(m_Contactor.ConnectionPointOutput.X, Height - SldConstants.ConnectionThickness);
                ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionInput, contactorInputToForCbBorderLine));
                ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionOutput, contactorOutputFromForCbBorderLine));
            }
        }

        private void InitView()
        {
            Height = SldConstants.ContactorHeight + SldConstants.ConnectionLength;
            Width = m_Contactor.Width;
        }
    }
}
