/*
 * Builds the single-line-diagram symbol for a UL star-delta starter: three contactor view models
 * for the feeder's main, delta and star contactors, laid out left to right in one row one
 * connection length below the top. The constructor adds them to ComponentCollection, sizes the
 * starter from constants and then draws the connection lines. Besides the usual input and output
 * points, it publishes a second output point under the delta contactor.
 */
using System.Windows;
using System.Linq;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class StarDeltaStarterUlViewModel : StartConfigViewModel
    {
        private readonly SldComponentViewModel m_DirectContactor;
        private readonly SldComponentViewModel m_DeltaContactor;
        private readonly SldComponentViewModel m_StarContactor;
        private Point m_StarDeltaConnectionPointOutput;
        public const int CorrectionFactor = 2;

        /// <summary>
        /// Provide access the
        /// connection point output of delta
        /// </summary>
        public Point StarDeltaConnectionPointOutput
        {
            get => m_StarDeltaConnectionPointOutput;
            // The setter raises PropertyChanged so that anything bound to the delta output point
            // sees the value set in InitConnectionPoints.
            set
            {
                m_StarDeltaConnectionPointOutput = value;
                OnPropertyChanged(nameof(StarDeltaConnectionPointOutput));
            }
        }

        public StarDeltaStarterUlViewModel(double left, double top, IFeederUl feeder, ICpdService cpdService = null, bool showProperties = false)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "StarDeltaStarterProperties";
            AutomationIdSymbol = "StarDeltaStarterView";
            if(feeder != null)
            {
                // Each contactor's x is the right edge of the one before it: the delta starts at
                // the main contactor's width, and the star starts at the delta's Left plus its
                // Width. For example, a width of 40 places them at 0, 40 and 80.
                m_DirectContactor = new ContactorViewModel(
                   0, SldConstants.ConnectionLength, new ContactorIcon(), null,
                   feeder.GetMainContactor(), cpdService, showProperties);
                m_DeltaContactor = new ContactorViewModel(
                    m_DirectContactor.Width, SldConstants.ConnectionLength,
                    new ContactorDeltaIcon(), new ContactorDeltaTypeIcon(),
                    feeder.GetDeltaContactor(), cpdService, showProperties);
                m_StarContactor = new ContactorViewModel(
                    m_DeltaContactor.Left + m_DeltaContactor.Width, SldConstants.ConnectionLength,
                    new ContactorStarIcon(), new ContactorStarTypeIcon(),
                    feeder.GetStarContactor(), cpdService, showProperties);
                
                InitComponents();
                InitView();
                SetStarterConnection();
            }
            else
            {
                // With no feeder, nothing is created, sized or connected.
                CPDLogger.Warn("Cannot add Star Delta starter due to NULL Feeder object", true);
            }
        }

        /// <summary>
        /// Draws a stub above and below each contactor. The main input bar runs only from the main
        /// input to the delta input, and the delta and star outputs are joined. The star point is a
        /// horizontal bar one connection length wide, centred on the star input and one line
        /// thickness down; for example, a length of 20 spans x − 10 to x + 10.
        /// </summary>
        private void SetStarterConnection()
        {
            // This call uses Height, so it has to run after InitView.
            InitConnectionPoints();
            //From load feeder to input of contactor
            var newInput = new Point(m_DirectContactor.ConnectionPointInput.X,
                m_DirectContactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            //From output of contactor to load starter.
            var newOutput = new Point(m_DirectContactor.ConnectionPointOutput.X,
                m_DirectContactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            //Load feeder to contactor input
            ConnectionCollection.Add(new ConnectionViewModel(
                m_DirectContactor.ConnectionPointInput, newInput));

            //contactor output to load feeder
            ConnectionCollection.Add(new ConnectionViewModel(
                m_DirectContactor.ConnectionPointOutput, newOutput));

            //Calculate position for star and delta contactor
            var deltaNewInput = new Point(newInput.X + m_DeltaContactor.Left,
                newInput.Y);
            var deltaNewOutput = new Point(newOutput.X + m_DeltaContactor.Left,
                newOutput.Y);
            // The star stubs use the same offset by the star contactor's Left. For example, a stub
            // x of 20 with the star at Left 80 gives 100.
            var starNewInput = new Point(newInput.X + m_StarContactor.Left,
                newInput.Y);
            var starNewOutput = new Point(newOutput.X + m_StarContactor.Left,
                newOutput.Y);
            //Connect star and delta contactor components
            ConnectionCollection.Add(new ConnectionViewModel(m_DeltaContactor.ConnectionPointInput,
                deltaNewInput));
            ConnectionCollection.Add(new ConnectionViewModel(m_DeltaContactor.ConnectionPointOutput,
                deltaNewOutput));
            ConnectionCollection.Add(new ConnectionViewModel(m_StarContactor.ConnectionPointInput,
                starNewInput));
            ConnectionCollection.Add(new ConnectionViewModel(m_StarContactor.ConnectionPointOutput,
               starNewOutput));

            //Main path to contactor input
            ConnectionCollection.Add(new ConnectionViewModel(Point.Add(newInput, new Vector(0, SldConstants.ConnectionThickness)),
                Point.Add(deltaNewInput, new Vector(0, SldConstants.ConnectionThickness))));

            //Connect delta to star
            ConnectionCollection.Add(new ConnectionViewModel(deltaNewOutput, starNewOutput));

            //Star point at star contactor input
            ConnectionCollection.Add(
                new ConnectionViewModel(new Point(starNewInput.X - (SldConstants.ConnectionLength / 2), 
                starNewInput.Y + SldConstants.ConnectionThickness),
                new Point(starNewInput.X + (SldConstants.ConnectionLength / 2),
                starNewInput.Y + SldConstants.ConnectionThickness)));
        }

        /// <summary>
        /// Initialize connection points for starter
        /// </summary>
        private void InitConnectionPoints()
        {
            // The input point is centred on the main contactor's actual width, while the output
            // point uses the constant contactor width. The delta output point is the main output
            // shifted right by the delta contactor's Left.
            ConnectionPointInput = new Point(Left + (m_DirectContactor.Width / 2), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / 2),
                                             Top + Height);
            StarDeltaConnectionPointOutput = new Point(ConnectionPointOutput.X + m_DeltaContactor.Left,
                                                      ConnectionPointOutput.Y);
        }

        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                // The order matches the left-to-right placement set in the constructor.
                ComponentCollection.Add(m_DirectContactor);
                ComponentCollection.Add(m_DeltaContactor);
                ComponentCollection.Add(m_StarContactor);
                CPDLogger.Debug("Star Delta component creation successful");
            }
        }

        private void InitView()
        {
            // The size comes from constants, not from the created contactors. Height adds two
            // connection lengths and a line thickness to ContactorHeight, and width is
            // ContactorWidth times the number of contactors in ComponentCollection.
            Height = SldConstants.ContactorHeight + (2 * SldConstants.ConnectionLength) + SldConstants.ConnectionThickness;
            Width = SldConstants.ContactorWidth * ComponentCollection.Count(x => x is ContactorViewModel);
        }
    }
}
