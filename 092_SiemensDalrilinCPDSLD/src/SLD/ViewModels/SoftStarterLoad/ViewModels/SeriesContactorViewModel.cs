/*
 * Builds a block of two contactors stacked in series for a soft starter load. Their device
 * properties come from the first and second entries of the supplied sequence. The constructor
 * stores its inputs and fixes the size. InitComponents then places both contactors, adds them to
 * the component collection and draws the lead lines between and around them. For any standard
 * other than IEC, extra lines bridge the gaps left by the inset UL contactor terminals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

using ElectricalStandard = Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels
{
    internal class SeriesContactorViewModel : SldConfigViewModel
    {
        public Thickness PropertyMargin { get; set; } = new Thickness(left: 0, top: 20, right: 0, bottom: 20);
        private readonly IEnumerable<ICpdFeederDeviceProperties> m_Devices;
        private readonly ICpdService m_CpdService;
        private readonly bool m_ShowProperties;
        private readonly ElectricalStandard m_ElectricalStandard;

        public SeriesContactorViewModel(double left, double top, IEnumerable<ICpdFeederDeviceProperties> devices, ICpdService cpdService, bool showProperties, ElectricalStandard electricalStandard)
        {
            m_Devices = devices;
            m_CpdService = cpdService;
            m_ShowProperties = showProperties;
            m_ElectricalStandard = electricalStandard;
            Left = left;
            Top = top;
            // Height covers two contactor-plus-lead sections (their sum multiplied by Const_Two)
            // plus one more ConnectionLength. It is set before InitComponents because the last
            // lead line there is measured from it.
            Height = ((SldConstants.ContactorHeight + SldConstants.ConnectionLength) * Constants.Const_Two) + SldConstants.ConnectionLength;
            Width = SldConstants.ContactorWidth;
            InitComponents();
        }

        private void InitComponents()
        {
            double left = 0;
            double top = SldConstants.ConnectionLength;
            // ElementAtOrDefault leaves the properties null when the sequence is null or has fewer
            // than two entries; both contactors are still created.
            var firstContactorViewModel = new ContactorViewModel(left, top, SldUtility.GetContactorIcon(m_ElectricalStandard), null, m_Devices?.ElementAtOrDefault(0), m_CpdService, m_ShowProperties, automationId:"ContactorForNonfailsafeSoftStarter");
            // The second contactor starts below the first by the first one's height plus Const_Two
            // lead lengths, leaving room for the lead between them.
            double secondTop = firstContactorViewModel.Height + (SldConstants.ConnectionLength * Constants.Const_Two);
            double secondLeft = 0;
            var secondContactorViewModel = new ContactorViewModel(secondLeft, secondTop, SldUtility.GetContactorIcon(m_ElectricalStandard), null, m_Devices?.ElementAtOrDefault(1), m_CpdService, m_ShowProperties, automationId:"ContactorForNonfailsafeSoftStarter2");
            // The null-conditional adds skip the components when ComponentCollection is null, but
            // ConnectionCollection below is used without that guard.
            ComponentCollection?.Add(firstContactorViewModel);
            ComponentCollection?.Add(secondContactorViewModel);
            // This point lies one ConnectionLength above the first contactor's input; the line
            // built from it is the incoming lead at the top of the block.
            var firstContactorOutputToSecToInput = new Point(firstContactorViewModel.ConnectionPointInput.X, firstContactorViewModel.ConnectionPointInput.Y - SldConstants.ConnectionLength);
            var firstContactorInputToSoftStarterInput = new Point(firstContactorViewModel.ConnectionPointOutput.X, firstContactorViewModel.ConnectionPointOutput.Y + (SldConstants.ConnectionLength /Constants.Const_Two));
            // The last lead ends ConnectionThickness above the block's bottom edge, in the block's
            // local coordinates, so it stays inside the block.
            var secondContactorToSwitchBoardInput = new Point(secondContactorViewModel.ConnectionPointOutput.X, Height - SldConstants.ConnectionThickness);
            ConnectionCollection.Add(new ConnectionViewModel(firstContactorViewModel.ConnectionPointInput, firstContactorOutputToSecToInput));
            ConnectionCollection.Add(new ConnectionViewModel(firstContactorViewModel.ConnectionPointOutput, firstContactorInputToSoftStarterInput));
            ConnectionCollection.Add(new ConnectionViewModel(secondContactorViewModel.ConnectionPointOutput, secondContactorToSwitchBoardInput));
            // The block terminals use Left and Top, whereas the lead lines above are in the
            // block's local coordinates.
            ConnectionPointInput = new Point(Left + SldConstants.ContactorWidth / Constants.Const_Two, Top);
            ConnectionPointOutput = new Point(Left + SldConstants.ContactorWidth / Constants.Const_Two, Top + Height);
            // Every non-IEC standard takes this branch. Each contactor input is moved down by
            // Const_Eight and joined to a point one ConnectionLength above the unmoved input. The
            // first contactor's output, moved up, is joined to the second contactor's moved input.
            // The second contactor's output, moved up, is joined to a point Const_Eight below its
            // unmoved output.
            if (m_ElectricalStandard != ElectricalStandard.Iec)
            {
                var contactorConnectionInput = Point.Add(firstContactorViewModel.ConnectionPointInput, new Vector(x: 0, Constants.Const_Eight));
                var contactorInputToForCbBorderLine = new Point(firstContactorViewModel.ConnectionPointInput.X, firstContactorViewModel.ConnectionPointInput.Y - SldConstants.ConnectionLength);

                var secondContactorConnectionInput = Point.Add(secondContactorViewModel.ConnectionPointInput, new Vector(x: 0, Constants.Const_Eight));
                var secondContactorInputToForCbBorderLine = new Point(secondContactorViewModel.ConnectionPointInput.X, secondContactorViewModel.ConnectionPointInput.Y - SldConstants.ConnectionLength);
                ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionInput, contactorInputToForCbBorderLine));
                ConnectionCollection.Add(new ConnectionViewModel(secondContactorConnectionInput, secondContactorInputToForCbBorderLine));

                var contactorConnectionOutput = Point.Subtract(firstContactorViewModel.ConnectionPointOutput, new Vector(x: 0, Constants.Const_Eight));
                var contactorOutputFromForCbBorderLine = Point.Subtract(secondContactorViewModel.ConnectionPointOutput, new Vector(x: 0, Constants.Const_Eight));
                var secondContactorOutputFromForCbBorderLine = new Point(secondContactorViewModel.ConnectionPointOutput.X, secondContactorViewModel.ConnectionPointOutput.Y + Constants.Const_Eight);
                ConnectionCollection.Add(new ConnectionViewModel(contactorConnectionOutput, secondContactorConnectionInput));
                ConnectionCollection.Add(new ConnectionViewModel(contactorOutputFromForCbBorderLine, secondContactorOutputFromForCbBorderLine));
            }
        }
    }
}
