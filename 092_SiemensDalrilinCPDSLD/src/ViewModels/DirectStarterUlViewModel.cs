/*
 * Builds the single-line-diagram symbol for a UL direct starter: one contactor view model for the
 * feeder's main contactor, placed one connection length below the starter's top, plus the line
 * segments that join it to the feeder above and the load below. The constructor runs the setup in
 * a fixed order: the contactor goes into ComponentCollection, the starter's height and width are
 * taken from it, and only then are connection points and lines computed, because the output point
 * depends on Height.
 */
using System.Windows;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Cyravex.Plugin.Product;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class DirectStarterUlViewModel : StartConfigViewModel
    {
        private readonly SldComponentViewModel m_Contactor;
        private const int m_CorrectionFactor = 2;

        /// <summary>
        /// Provide access to the feeder attached to this starter
        /// </summary>
        public IFeederUl FeederUl { get; }
        
        /// <inheritdoc/>
        public Thickness PropertyMargin { get; set; } = new Thickness(0, 10, 0, 0);

        public DirectStarterUlViewModel(double left, double top, IFeederUl feeder, ICpdService cpdService = null, bool showProperties = false) 
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "DirectStarterUlProperties";
            AutomationIdSymbol = "DirectStarterUlView";
            FeederUl = feeder;
            if (FeederUl != null)
            {
                // A Direct start shows the UL contactor symbol and any other start type shows the
                // semiconductor contactor symbol; the device, the position and the properties flag
                // are the same in both branches.
                if(FeederUl.StartType == StartType.Direct)
                {
                    UIElement elementIcon = new ContactorUlIcon();
                    m_Contactor = new ContactorViewModel(
                        0, SldConstants.ConnectionLength, elementIcon, null,
                        feeder.GetMainContactor(), cpdService, showProperties);
                }
                else
                {
                    UIElement elementIcon = new SemiConductorContactorIcon();
                    m_Contactor = new ContactorViewModel(
                        0, SldConstants.ConnectionLength, elementIcon, null,
                        feeder.GetMainContactor(), cpdService, showProperties);
                }
                InitComponents();
                InitView();
                SetStarterConnection();
            }
            else
            {
                // With no feeder the starter stays empty: no contactor is created and no size or
                // connection lines are set.
                CPDLogger.Warn("Cannot add Direct starter due to NULL Feeder object");
            }
        }

        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                ComponentCollection.Add(m_Contactor);
                CPDLogger.Debug("Direct starter component creation successful");
            }
        }

        private void SetStarterConnection()
        {
            InitConnectionPoints();
            //From load feeder to input of contactor
            var newInput = new Point(m_Contactor.ConnectionPointInput.X,
                m_Contactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            //From output of contactor to load starter.
            var newOutput = new Point(m_Contactor.ConnectionPointOutput.X,
                m_Contactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            //Load feeder to contactor input
            ConnectionCollection.Add(new ConnectionViewModel(
                m_Contactor.ConnectionPointInput, newInput));

            //contactor output to load feeder
            ConnectionCollection.Add(new ConnectionViewModel(
                m_Contactor.ConnectionPointOutput, newOutput));

            // For a semiconductor reversing start only the two stubs above and below the contactor
            // are drawn, and the extended vertical paths below are skipped.
            if(FeederUl?.StartType == StartType.ReversingWithSemiconductor)
            {
                return;
            }

            //Main path to contactor input
            ConnectionCollection.Add(new ConnectionViewModel(newInput,
                new Point(newInput.X, newInput.Y + SldConstants.ConnectionLength + 8)));

            //Connecting Contactor Output to load feeder coming from bottom for UL projects
            ConnectionCollection.Add(new ConnectionViewModel(
                new Point(m_Contactor.ConnectionPointOutput.X, m_Contactor.ConnectionPointOutput.Y - 8),
                m_Contactor.ConnectionPointOutput));
        }
        private void InitConnectionPoints()
        {
            // Both points sit on the contactor's centre line, at half the constant contactor
            // width. The output point uses Height, so InitView has to run first or the point would
            // land at Top.
            ConnectionPointInput = new Point(Left + (SldConstants.ContactorWidth / 2), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / 2),
                                             Top + Height);
        }

        private void InitView()
        {
            // Height leaves one connection length above and below the contactor plus a line
            // thickness. For example, a contactor 40 high with a length of 10 and a thickness of 2
            // gives 62. Width is just the contactor's width.
            Height = m_Contactor.Height + (SldConstants.ConnectionLength * 2) +
                     SldConstants.ConnectionThickness;
            Width = m_Contactor.Width;
        }
    }
}
