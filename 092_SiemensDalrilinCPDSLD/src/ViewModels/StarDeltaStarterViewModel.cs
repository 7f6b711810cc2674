/*
 * Builds the diagram block for a star-delta starter: main, delta and star contactors side by side,
 * each with a stub above and below, plus the lines that join them. The constructor places the
 * three contactors left to right. InitComponents, InitView and SetStarterConnection then run in
 * that order, because the connection points depend on Height. Besides the usual input and output
 * points, the block exposes StarDeltaConnectionPointOutput, the output point below the delta
 * contactor. A null feeder only logs a warning and leaves the block empty.
 */
using System.Linq;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Represents a view model for a Star-Delta (Wye-Delta) starter.
    /// </summary>
    internal class StarDeltaStarterViewModel : StartConfigViewModel
    {
        /// <summary>
        /// Represents the main (line) contactor of the Star-Delta starter.
        /// </summary>
        /// <seealso cref="SldComponentViewModel" />
        private readonly SldComponentViewModel m_DirectContactor;

        /// <summary>
        /// Represents the contactor for the delta connection in a Star-Delta starter.
        /// </summary>
        private readonly SldComponentViewModel m_DeltaContactor;

        /// <summary>
        /// Represents a contactor for the star connection in a Star-Delta (Wye-Delta) starter.
        /// </summary>
        private readonly SldComponentViewModel m_StarContactor;

        /// <summary>
        /// Represents the connection point for a Star-Delta view model's output.
        /// </summary>
        private Point m_StarDeltaConnectionPointOutput;

        /// <summary>
        /// Represents the correction factor value.
        /// </summary>
        public const int CorrectionFactor = 2;

        /// <summary>
        /// Gets or sets the connection point for the output of a Star Delta Starter.
        /// </summary>
        /// <value>
        /// The connection point output.
        /// </value>
        public Point StarDeltaConnectionPointOutput
        {
            get
            {
                return m_StarDeltaConnectionPointOutput;
            }

            set
            {
                m_StarDeltaConnectionPointOutput = value;
                // Notifies listeners with the property's name each time the point is assigned,
                // including during InitConnectionPoints.
                OnPropertyChanged(nameof(StarDeltaConnectionPointOutput));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StarDeltaStarterViewModel"/> class.
        /// </summary>
        public StarDeltaStarterViewModel(double left, double top, IFeederIec feeder, ICpdService cpdService = null, bool showProperties = false)
            : base()
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "StarDeltaStarterProperties";
            AutomationIdSymbol = "StarDeltaStarterView";

            if (feeder != null)
            {
                m_DirectContactor = new ContactorViewModel(
                    left: 0,
                    top: SldConstants.ConnectionLength,
                    contactorIcon: new ContactorIcon(),
                    null,
                    feeder.GetMainContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);

                // The delta contactor starts where the main contactor ends, at an x equal to the
                // main contactor's width.
                m_DeltaContactor = new ContactorViewModel(
                    left: m_DirectContactor.Width,
                    top: SldConstants.ConnectionLength,
                    contactorIcon: new ContactorDeltaIcon(),
                    new ContactorDeltaTypeIcon(),
                    feeder.GetDeltaContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);

                // The star contactor follows the delta one, so with equal widths W the three
                // contactors start at x 0, W and 2W.
                m_StarContactor = new ContactorViewModel(
                    left: m_DeltaContactor.Left + m_DeltaContactor.Width,
                    top: SldConstants.ConnectionLength,
                    contactorIcon: new ContactorStarIcon(),
                    new ContactorStarTypeIcon(),
                    feeder.GetStarContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);

                InitComponents();
                InitView();
                SetStarterConnection();
            }
            else
            {
                CPDLogger.Warn("Cannot add Star Delta starter due to NULL Feeder object", true, true);
            }
        }   

        /// <summary>
        /// Sets the starter connection.
        /// </summary>
        private void SetStarterConnection()
        {
            InitConnectionPoints();

            // These are the main contactor's stub ends, one ConnectionLength beyond its input and
            // output. The delta and star stub ends are these points shifted right by each
            // contactor's Left.
            var inputStartConnectionPoint = new Point(m_DirectContactor.ConnectionPointInput.X, m_DirectContactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            var outputStartConnectionPoint = new Point(m_DirectContactor.ConnectionPointOutput.X, m_DirectContactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            ConnectionCollection.Add(new ConnectionViewModel(m_DirectContactor.ConnectionPointInput, inputStartConnectionPoint));
            ConnectionCollection.Add(new ConnectionViewModel(m_DirectContactor.ConnectionPointOutput, outputStartConnectionPoint));

            // With the main stub at x 15 and the delta contactor at Left 30, the delta stubs end
            // at x 45. With the star contactor at Left 60, the star stubs end at x 75.
            var deltaInputConnection = new Point(inputStartConnectionPoint.X + m_DeltaContactor.Left, inputStartConnectionPoint.Y);
            var deltaOutputConnection = new Point(outputStartConnectionPoint.X + m_DeltaContactor.Left, outputStartConnectionPoint.Y);

            ConnectionCollection.Add(new ConnectionViewModel(m_DeltaContactor.ConnectionPointInput, deltaInputConnection));
            ConnectionCollection.Add(new ConnectionViewModel(m_DeltaContactor.ConnectionPointOutput, deltaOutputConnection));

            var starInputConnection = new Point(inputStartConnectionPoint.X + m_StarContactor.Left, inputStartConnectionPoint.Y);
            var starOutputConnection = new Point(outputStartConnectionPoint.X + m_StarContactor.Left, outputStartConnectionPoint.Y);

            ConnectionCollection.Add(new ConnectionViewModel(m_StarContactor.ConnectionPointInput, starInputConnection));
            ConnectionCollection.Add(new ConnectionViewModel(m_StarContactor.ConnectionPointOutput, starOutputConnection));

            // The top bridge joins only the main and delta stubs and is drawn ConnectionThickness
            // below their ends; the star input is not joined to it.
            ConnectionCollection.Add(new ConnectionViewModel(
                Point.Add(inputStartConnectionPoint, new Vector(0, SldConstants.ConnectionThickness)),
                Point.Add(deltaInputConnection, new Vector(0, SldConstants.ConnectionThickness))));

            // The bottom bridge joins only the delta and star outputs; the main contactor's output
            // stub is not connected to them.
            ConnectionCollection.Add(new ConnectionViewModel(deltaOutputConnection, starOutputConnection));

            // This is a short horizontal bar one ConnectionLength wide, centred on the star input
            // stub end and shifted down by ConnectionThickness. For example, a stub at x 75 with a
            // length of 20 gives a bar from x 65 to 85.
            ConnectionCollection.Add(new ConnectionViewModel(
                new Point(starInputConnection.X - (SldConstants.ConnectionLength / 2), starInputConnection.Y + SldConstants.ConnectionThickness),
                new Point(starInputConnection.X + (SldConstants.ConnectionLength / 2), starInputConnection.Y + SldConstants.ConnectionThickness)));
        }

        /// <summary>
        /// Initializes the connection points.
        /// </summary>
        private void InitConnectionPoints()
        {
            // The input is centred on the main contactor's own width and the output on
            // SldConstants.ContactorWidth. Both sit over the leftmost contactor, at Top and at Top
            // + Height.
            ConnectionPointInput = new Point(Left + (m_DirectContactor.Width / 2), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / 2), Top + Height);
            // The star-delta output lies below the delta contactor: it is the block output shifted
            // right by the delta contactor's Left.
            StarDeltaConnectionPointOutput = new Point(ConnectionPointOutput.X + m_DeltaContactor.Left, ConnectionPointOutput.Y);
        }

        /// <summary>
        /// Initializes the components of the StarDeltaStarterViewModel.
        /// </summary>
        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                // Insertion order is main, delta, star, and InitView counts these entries to get
                // the width.
                ComponentCollection.Add(m_DirectContactor);
                ComponentCollection.Add(m_DeltaContactor);
                ComponentCollection.Add(m_StarContactor);

                CPDLogger.Debug("Star Delta component creation successful", false, true);
            }
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        private void InitView()
        {
            // Height uses the constant contactor height instead of the created contactor's own
            // height, plus two stubs and the line thickness. Width is the constant contactor width
            // times the number of contactors, which is three after InitComponents has added them.
            Height = SldConstants.ContactorHeight + (2 * SldConstants.ConnectionLength) + SldConstants.ConnectionThickness;
            Width = SldConstants.ContactorWidth * ComponentCollection.Count(x => x is ContactorViewModel);
        }       
    }
}
