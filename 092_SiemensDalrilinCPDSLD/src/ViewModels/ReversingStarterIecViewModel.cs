/*
 * Builds the diagram block for a reversing starter: a forward contactor and, for the Reversing and
 * SoftStarter start types, a reverse contactor beside it, joined by short horizontal lines at top
 * and bottom. The constructor picks the contactors and icons from the feeder's start type.
 * InitComponents, InitView and SetStarterConnection then run in that order, since the width counts
 * the added contactors and the connection points need the height. InitComponents and
 * SetStarterConnection use the reverse contactor only for those two start types. A null feeder
 * only logs a warning and leaves the block empty.
 */
using System;
using System.Linq;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using static Siemens.Dalrilin.CPD.Common.Utility;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Represents the view model for a reversing starter configuration of an IEC feeder.
    /// </summary>
    internal class ReversingStarterIecViewModel : StartConfigViewModel
    {
        /// <summary>
        /// The direct contactor used in the reversing starter.
        /// </summary>
        private readonly SldComponentViewModel m_DirectContactor;

        /// <summary>
        /// The reverse contactor used in the reversing starter.
        /// </summary>
        private readonly SldComponentViewModel m_ReverseContactor;

        /// <summary>
        /// The feeder object used in the view model.
        /// </summary>
        private readonly IFeederIec m_Feeder;

        /// <summary>
        /// The correction factor value.
        /// </summary>
        private const int m_CorrectionFactor = 2;

        /// <summary>
        /// Gets or sets a value indicating whether the soft starter is reversing.
        /// </summary>
        /// <value>
        /// <c>true</c> if the soft starter is reversing; otherwise, <c>false</c>.
        /// </value>
        public bool IsSoftStarterReversing { get; set; }

        /// <summary>
        /// The margin of the property value, represented as a Thickness object.
        /// </summary>
        /// <value>
        /// The property margin.
        /// </value>
        public Thickness PropertyMargin { get; set; } = new Thickness(left: -10, top: 0, right: 0, bottom: 0);

        /// <summary>
        /// Constructs a new instance of the ReversingStarterIecViewModel class.
        /// </summary>
        public ReversingStarterIecViewModel(double left, double top, IFeederIec feeder, ICpdService cpdService, bool showProperties = false, bool isSoftStarterReversing = false)
        {
            Left = left;
            Top = top;
            m_Feeder = feeder;
            AutomationIdProperties = "ReversingStarterProperties";
            AutomationIdSymbol = "ReversingStarterView";

            if (feeder == null)
            {
                CPDLogger.Warn("Cannot add Reversing starter due to NULL Feeder object", false, true);
                // Returning here leaves both contactors null and skips all layout, so the block
                // has no components, size or connections.
                return;
            }

            // With semiconductor reversing only one contactor is created. m_ReverseContactor stays
            // null, and the later start type checks keep it out of the components and connections.
            if (m_Feeder.StartType == StartType.ReversingWithSemiconductor)
            {
                m_DirectContactor = new ContactorViewModel(
                    0,
                    SldConstants.ConnectionLength,
                    GetSemiConductorReversingContactorIcon(),
                    null,
                    feeder.GetMainContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);
            }
            else if (m_Feeder.StartType == StartType.SoftStarter)
            {
                // For a soft starter both contactors come from the feeder's switching devices: the
                // second-to-last is the forward contactor and the last is the reverse one. With
                // fewer than two devices, ElementAtOrDefault yields null for the forward contactor
                // instead of throwing.
                m_DirectContactor = new ContactorViewModel(
                    0,
                    SldConstants.ConnectionLength,
                    new ContactorForwardIcon(),
                    new ContactorForwardTypeIcon(),
                    m_Feeder.SwitchingDevices.ElementAtOrDefault(m_Feeder.SwitchingDevices.Count() - 2),
                    cpdService,
                    showProperties,
                    string.Empty);

                // The reverse contactor is placed one contactor width to the right of the forward
                // one. SetStarterConnection relies on this position when it offsets x by
                // m_ReverseContactor.Left.
                m_ReverseContactor = new ContactorViewModel(
                    m_DirectContactor.Width,
                    SldConstants.ConnectionLength,
                    new ContactorReverseIcon(),
                    new ContactorReverseTypeIcon(),
                    m_Feeder.SwitchingDevices?.LastOrDefault(),
                    cpdService,
                    showProperties,
                    string.Empty);

                // Only this branch takes the caller's flag. For every other start type,
                // IsSoftStarterReversing keeps its default of false.
                IsSoftStarterReversing = isSoftStarterReversing;
            }
            else
            {
                // Every remaining start type builds a forward and a reverse contactor from the
                // main and reversing contactors. InitComponents adds the reverse one only for
                // StartType.Reversing, so any other type here shows just the forward contactor.
                m_DirectContactor = new ContactorViewModel(
                    left: 0,
                    SldConstants.ConnectionLength,
                    new ContactorForwardIcon(),
                    new ContactorForwardTypeIcon(),
                    feeder.GetMainContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);

                m_ReverseContactor = new ContactorViewModel(
                    m_DirectContactor.Width,
                    SldConstants.ConnectionLength,
                    new ContactorReverseIcon(),
                    new ContactorReverseTypeIcon(),
                    feeder.GetReversingContactor(),
                    cpdService,
                    showProperties,
                    string.Empty);
            }

            InitComponents();
            InitView();
            SetStarterConnection();
        }

        /// <summary>
        /// Initializes the view for the ReversingStarterIecViewModel.
        /// </summary>
        private void InitView()
        {
            // Height is the contactor plus m_CorrectionFactor connection stubs (one above, one
            // below) and the line thickness. Width is one contactor width times the number of
            // contactors in the collection, for example two for Reversing and one for
            // ReversingWithSemiconductor. InitComponents must therefore run first.
            Height = m_DirectContactor.Height + (SldConstants.ConnectionLength * m_CorrectionFactor) + SldConstants.ConnectionThickness;
            Width = m_DirectContactor.Width * ComponentCollection.Count(x => x is ContactorViewModel);
        }

        /// <summary>
        /// Initializes the components for the ReversingStarterIecViewModel.
        /// </summary>
        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                ComponentCollection.Add(m_DirectContactor);

                // This is the same start type test that SetStarterConnection uses, so the
                // components and the connection lines always agree on whether a reverse contactor
                // is drawn.
                if (m_Feeder.StartType == StartType.Reversing || m_Feeder.StartType == StartType.SoftStarter)
                {
                    ComponentCollection.Add(m_ReverseContactor);
                }

                CPDLogger.Debug("Reversing starter component creation successful", false, true);
            }
        }

        /// <summary>
        /// Initializes the connection points for the ReversingStarterIecViewModel.
        /// </summary>
        private void InitConnectionPoints()
        {
            // Both points sit at the centre of the first contactor, at the block's top and at Top
            // + Height. InitView must have set Height before this runs.
            ConnectionPointInput = new Point(Left + (SldConstants.ContactorWidth / 2), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / 2), Top + Height);
        }

        /// <summary>
        /// Sets the starter connection for the ReversingStarterIecViewModel.
        /// </summary>
        private void SetStarterConnection()
        {
            InitConnectionPoints();

            // These are the forward contactor's stub ends, one ConnectionLength beyond its input
            // and output. The reverse contactor's stubs and both bridges are measured from these
            // two points.
            var inputStartConnectionPoint = new Point(m_DirectContactor.ConnectionPointInput.X, m_DirectContactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            var outputStartConnectionPoint = new Point(m_DirectContactor.ConnectionPointOutput.X, m_DirectContactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            ConnectionCollection.Add(new ConnectionViewModel(m_DirectContactor.ConnectionPointInput, inputStartConnectionPoint));
            ConnectionCollection.Add(new ConnectionViewModel(m_DirectContactor.ConnectionPointOutput, outputStartConnectionPoint));

            if (m_Feeder.StartType == StartType.Reversing || m_Feeder.StartType == StartType.SoftStarter)
            {
                // The reverse contactor's stub ends are the forward stub ends shifted right by its
                // Left. For example, with forward stubs at x 15 and the reverse contactor at Left
                // 30, they end at x 45, directly above and below it.
                var dcEnd = new Point(inputStartConnectionPoint.X + m_ReverseContactor.Left, inputStartConnectionPoint.Y);
                var dcoEnd = new Point(outputStartConnectionPoint.X + m_ReverseContactor.Left, outputStartConnectionPoint.Y);

                ConnectionCollection.Add(new ConnectionViewModel(m_ReverseContactor.ConnectionPointInput, dcEnd));
                ConnectionCollection.Add(new ConnectionViewModel(m_ReverseContactor.ConnectionPointOutput, dcoEnd));

                // The top bridge between the two stubs is drawn ConnectionThickness lower than the
                // stub ends, while the bottom bridge that follows uses the stub ends as they are.
                ConnectionCollection.Add(new ConnectionViewModel(
                    Point.Add(inputStartConnectionPoint, new Vector(0, SldConstants.ConnectionThickness)),
                    Point.Add(dcEnd, new Vector(0, SldConstants.ConnectionThickness))));

                ConnectionCollection.Add(new ConnectionViewModel(outputStartConnectionPoint, dcoEnd));
            }
        }

        /// <summary>
        /// Gets the semi-conductor reversing contactor icon.
        /// </summary>
        /// <returns>The semi-conductor reversing contactor icon as a UIElement.</returns>
        private UIElement GetSemiConductorReversingContactorIcon()
        {
            // The semiconductor reversing symbol is returned only when the load exists and its
            // net's maximum nominal voltage equals 400 V. Otherwise the plain contactor symbol is
            // used.
            if (m_Feeder.AssociatedLoad is null || !m_Feeder.AssociatedLoad.ElectricalNet.NominalVoltage.Maximum.Equals(Cyravex.Shared.Units.ValueWithUnit.Create(400, Cyravex.Shared.Units.Unit.Volt)))
            {
                return new ContactorIcon();
            }

            return new SemiConductorReversingContactorIcon();
        }
    }
}
