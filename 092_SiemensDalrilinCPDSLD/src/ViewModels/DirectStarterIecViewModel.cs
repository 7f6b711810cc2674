/*
 * Builds the diagram block for a direct starter: one contactor with a short connection line above
 * and below it. Each constructor first creates the contactor view model. InitComponents, InitView
 * and SetStarterConnection then run in that order, because the block's size depends on the
 * contactor and its connection points depend on that size. If the feeder-based constructor gets a
 * null feeder, it only logs a warning, so the block has no contactor, no size and no connections.
 */
using System;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Represents the view model for a direct starter configuration of an IEC feeder.
    /// </summary>
    internal class DirectStarterIecViewModel : StartConfigViewModel
    {
        /// <summary>
        /// The only component of this block. It is set once by a constructor and read by every Init
        /// method, so it stays null when the feeder is null.
        /// </summary>
        private readonly SldComponentViewModel m_Contactor;

        /// <summary>
        /// Represents the property margin of a control.
        /// </summary>
        /// <value>
        /// The property margin.
        /// </value>
        public Thickness PropertyMargin { get; set; } = new Thickness(left: 0, top: 10, right: 0, bottom: 10);

        /// <summary>
        /// Represents a constructor for the <see cref="DirectStarterIecViewModel"/> class.
        /// </summary>
        public DirectStarterIecViewModel(double left, double top, IFeederIec feeder, ICpdService cpdService = null, bool showProperties = false)
            : base()
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "DirectStarterProperties";
            AutomationIdSymbol = "DirectStarterView";

            if (feeder != null)
            {
                // The contactor sits at x 0 and one ConnectionLength down, which leaves room for
                // the incoming line above it.
                m_Contactor = CreateContactor(feeder, cpdService, showProperties);

                InitComponents();
                InitView();
                SetStarterConnection();
            }
            else
            {
                CPDLogger.Warn("Cannot add Direct starter due to NULL Feeder object", false, true);
            }
        }

        /// <summary>
        /// Represents a constructor for the <see cref="DirectStarterIecViewModel"/> class.
        /// </summary>
        public DirectStarterIecViewModel(double left, double top, ICpdFeederDeviceProperties contactorProperties, ICpdService cpdService = null, bool showProperties = false)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "DirectStarterProperties";
            AutomationIdSymbol = "DirectStarterView";

            // Without a feeder there is no start type or voltage to check, so this constructor
            // always uses the plain contactor symbol.
            var contactorIcon = new ContactorIcon();
            m_Contactor = new ContactorViewModel(
                0,
                SldConstants.ConnectionLength,
                contactorIcon,
                null,
                contactorProperties,
                cpdService,
                showProperties,
                string.Empty);

            InitComponents();
            InitView();
            SetStarterConnection();
        }

        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                // The contactor is added as the block's single component. If the collection is
                // null, nothing is added and no success message is logged.
                ComponentCollection.Add(m_Contactor);

                CPDLogger.Debug("Direct starter component creation successful", false, true);
            }
        }

        private void SetStarterConnection()
        {
            // This must run after InitView, because the output point is placed at Top + Height.
            InitConnectionPoints();

            // The stub end points lie one ConnectionLength above the contactor's input and one
            // below its output. For example, with a ConnectionLength of 20, an input at (15, 20)
            // gives a stub ending at (15, 0).
            var inputStartConnectionPoint = new Point(m_Contactor.ConnectionPointInput.X, m_Contactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            var outputStartConnectionPoint = new Point(m_Contactor.ConnectionPointOutput.X, m_Contactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            ConnectionCollection.Add(new ConnectionViewModel(m_Contactor.ConnectionPointInput, inputStartConnectionPoint));
            ConnectionCollection.Add(new ConnectionViewModel(m_Contactor.ConnectionPointOutput, outputStartConnectionPoint));
        }

        private static SldComponentViewModel CreateContactor(IFeederIec feeder, ICpdService cpdService, bool showProperties)
        {
            UIElement contactorIcon;
            // The semiconductor contactor symbol is chosen only for a soft starter whose load net
            // has a maximum nominal voltage equal to 400 V. A missing load, another start type or
            // any other voltage gives the plain contactor symbol.
            if (feeder.StartType == StartType.SoftStarter && feeder.AssociatedLoad is not null && feeder.AssociatedLoad.ElectricalNet.NominalVoltage.Maximum.Equals(Cyravex.Shared.Units.ValueWithUnit.Create(400, Cyravex.Shared.Units.Unit.Volt)))
            {
                contactorIcon = new SemiConductorContactorIcon();
            }
            else
            {
                contactorIcon = new ContactorIcon();
            }

            // Device data comes from the feeder's main contactor. The type icon argument is null
            // here, unlike the reversing and star-delta contactors, which pass a type icon.
            return new ContactorViewModel(
                0,
                SldConstants.ConnectionLength,
                contactorIcon,
                null,
                feeder.GetMainContactor(),
                cpdService,
                showProperties,
                string.Empty);
        }

        private void InitConnectionPoints()
        {
            // The input and output points sit at the horizontal centre of one contactor width, on
            // the block's top and bottom edges.
            ConnectionPointInput = new Point(Left + (SldConstants.ContactorWidth / Constants.Const_Two), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / Constants.Const_Two), Top + Height);
        }

        private void InitView()
        {
            // Height is the contactor plus one connection stub above, one stub below and the line
            // thickness. Width is that of the single contactor.
            Height = m_Contactor.Height + (SldConstants.ConnectionLength * Constants.Const_Two) + SldConstants.ConnectionThickness;
            Width = m_Contactor.Width;
        }
    }
}
