/*
 * Builds the single-line-diagram symbol for a UL reversing starter from the feeder's switching
 * devices. A semiconductor reversing start is drawn as one combined contactor, and every other
 * start type is drawn as two contactors side by side, one with the forward symbol and one with the
 * reverse symbol. The constructor fills ComponentCollection, sizes the starter from what was added
 * and then lays out the connection lines, so the number of contactors present decides both the
 * width and which lines are drawn.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class ReversingStarterUlViewModel : StartConfigViewModel
    {
        private readonly SldComponentViewModel m_DirectContactor;
        private readonly SldComponentViewModel m_ReverseContactor;
        private readonly IFeederUl m_Feeder;
        private const int m_CorrectionFactor = 2;

        /// <inheritdoc/>
        public Thickness PropertyMargin { get; set; } = new Thickness(5, 0, 0, 0);

        /// <summary>
        /// The feeder may be null and is checked before any device is read; cpdService and
        /// showProperties are passed unchanged to every contactor view model.
        /// </summary>
        public ReversingStarterUlViewModel(double left, double top, IFeederUl feeder, ICpdService cpdService, bool showProperties = false)
        {
            Left = left;
            Top = top;
            m_Feeder = feeder;
            AutomationIdProperties = "ReversingStarterProperties";
            AutomationIdSymbol = "ReversingStarterView";
            if (m_Feeder == null)
            {
                // Returning here leaves both contactors null and adds no components, size or
                // connection lines.
                CPDLogger.Warn("Cannot add Reversing starter due to NULL Feeder object");
                return;
            }

            if(m_Feeder.StartType == StartType.ReversingWithSemiconductor)
            {
                // Only the first switching device is shown here and m_ReverseContactor stays null.
                // As a result, InitComponents adds one contactor and SetStarterConnection draws
                // only the two stubs.
                m_DirectContactor = new ContactorViewModel(0, SldConstants.ConnectionLength,
                                                          new SemiConductorReversingContactorIcon(),
                                                          null,
                                                          feeder.SwitchingDevices.FirstOrDefault(), cpdService, showProperties);
            }
            else
            {
                // second to last device for semiconductor reversing, else 1st
                var reverseContactor = m_Feeder.StartType == StartType.ReversingWithSemiconductor
                    ? feeder.SwitchingDevices.ElementAtOrDefault(m_Feeder.SwitchingDevices.Count() - 2)
                    : feeder.SwitchingDevices.FirstOrDefault();

                // for semiconductor take the last, else 2nd
                var directContactor = m_Feeder.StartType != StartType.ReversingWithSemiconductor
                    ? feeder.SwitchingDevices.ElementAtOrDefault(1)
                    : feeder.SwitchingDevices?.LastOrDefault();
                               
                // Inside this branch the start type is never semiconductor reversing. The first
                // switching device is therefore shown with the forward symbol at x = 0, and the
                // device at index 1 is shown with the reverse symbol. ElementAtOrDefault yields
                // null when the feeder has fewer than two devices.
                m_DirectContactor = new ContactorViewModel(0, SldConstants.ConnectionLength,
                                                          new ContactorForwardUlIcon(),
                                                          new ContactorForwardTypeIcon(),
                                                          reverseContactor, cpdService, showProperties);
                // The second contactor starts exactly one contactor width to the right, and its
                // Left is reused later as the horizontal offset of its connection points.
                m_ReverseContactor = new ContactorViewModel(m_DirectContactor.Width,
                                                           SldConstants.ConnectionLength,
                                                           new ContactorReverseUlIcon(),
                                                           new ContactorReverseTypeIcon(),
                                                           directContactor, cpdService, showProperties);
            }

            InitComponents();
            InitView();
            SetStarterConnection();
        }

        private void InitView()
        {
            Height = m_DirectContactor.Height + (SldConstants.ConnectionLength * 2) +
                     SldConstants.ConnectionThickness;
            // Width multiplies the first contactor's width by the number of contactors added. For
            // example, a width of 40 gives 40 in the semiconductor case and 80 for two contactors.
            Width = m_DirectContactor.Width * ComponentCollection.Count(x => x is ContactorViewModel);
        }

        private void InitComponents()
        {
            if (ComponentCollection != null)
            {
                ComponentCollection.Add(m_DirectContactor);
                // The reverse contactor is null in the semiconductor case, so it is added only
                // when it exists.
                if(m_ReverseContactor != null)
                    ComponentCollection.Add(m_ReverseContactor);
                CPDLogger.Debug("Reversing starter component creation successful");
            }
        }

        private void InitConnectionPoints()
        {
            ConnectionPointInput = new Point(Left + (SldConstants.ContactorWidth / 2), Top);
            ConnectionPointOutput = new Point(Left + (SldConstants.ContactorWidth / 2),
                                             Top + Height);
        }
        private void SetStarterConnection()
        {
            // The connection points use Height, so this call has to follow InitView.
            InitConnectionPoints();
            //From load feeder to input of direct contactor
            var newInput = new Point(m_DirectContactor.ConnectionPointInput.X,
                m_DirectContactor.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            //From output of direct contractor to load feeder
            var newOutput = new Point(m_DirectContactor.ConnectionPointOutput.X,
                m_DirectContactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength);

            //Load feeder to direct contactor input
            ConnectionCollection.Add(
                new ConnectionViewModel(m_DirectContactor.ConnectionPointInput, newInput));
            //direct contactor output to load feeder
            ConnectionCollection.Add(
                new ConnectionViewModel(m_DirectContactor.ConnectionPointOutput, newOutput));

            // Everything from here on is drawn only for the two-contactor layout.
            if (m_ReverseContactor != null)
            {   //Connect direct to reverse contactor
                // The reverse contactor's stubs mirror the direct ones, shifted right by its Left.
                // For example, a direct stub at x = 20 with the reverse contactor at Left 40 gives
                // x = 60 for the reverse stub.
                var reverseNewInput = new Point(newInput.X + m_ReverseContactor.Left, newInput.Y);
                var reverseNewOutput = new Point(newOutput.X + m_ReverseContactor.Left, newOutput.Y);

                //Main path to directContactorInput
                ConnectionCollection.Add(
                    new ConnectionViewModel(newInput,
                                            new Point(newInput.X,
                                                      newInput.Y + SldConstants.ConnectionLength + 8)));

                //Connectiong DirectContactor Output to load feeder
                ConnectionCollection.Add(
                    new ConnectionViewModel(
                        new Point(m_DirectContactor.ConnectionPointOutput.X, m_DirectContactor.ConnectionPointOutput.Y - 8),
                        m_DirectContactor.ConnectionPointOutput));

                //Connection from direct contactor to reverse contactor
                ConnectionCollection.Add(
                    new ConnectionViewModel(m_ReverseContactor.ConnectionPointInput, reverseNewInput));
                ConnectionCollection.Add(
                    new ConnectionViewModel(m_ReverseContactor.ConnectionPointOutput, reverseNewOutput));

                //Main path to reverse contactor input
                ConnectionCollection.Add(
                    new ConnectionViewModel(reverseNewInput,
                                            new Point(reverseNewInput.X,
                                                      reverseNewInput.Y + SldConstants.ConnectionLength + 8)));

                //Connecting ReverseContactor Out to DirectContactor
                ConnectionCollection.Add(
                    new ConnectionViewModel(
                        new Point(m_ReverseContactor.ConnectionPointOutput.X, m_ReverseContactor.ConnectionPointOutput.Y - 8),
                        m_ReverseContactor.ConnectionPointOutput));

                // Joins the two input stubs with a horizontal line moved down by one line
                // thickness, so both contactors hang from one shared input path.
                var startupPoint = Point.Add(reverseNewInput, new Vector(0, SldConstants.ConnectionThickness));
                ConnectionCollection.Add(
                    new ConnectionViewModel(Point.Add(newInput, new Vector(0, SldConstants.ConnectionThickness)),
                                            startupPoint));

                // Joins the two output stubs at their lower ends so that both contactors lead to
                // the same output.
                ConnectionCollection.Add(
                    new ConnectionViewModel(newOutput, reverseNewOutput));
            }
        }
    }
}
