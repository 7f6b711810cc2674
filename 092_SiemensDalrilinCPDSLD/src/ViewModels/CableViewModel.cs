/*
 * Builds the view model for a cable symbol in the diagram: a fixed-size element whose
 * pole-dependent icon comes from IconFactory, with an input point at its top centre and an output
 * point at its bottom centre so connection lines can join it vertically. The cross-section text is
 * listed only when properties are shown.
 */
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using System.Collections.Generic;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class CableViewModel : SldComponentViewModel
    {
        private readonly bool m_ShowProperties;

        public UIElement CableImageSource { get; }

        public Thickness CablePropertyMargin { get; set; }

        public Visibility IsPropertyVisible => m_ShowProperties ? Visibility.Visible : Visibility.Collapsed;

        public List<string> PropertiesToDisplay { get; } = new ();

        public CableViewModel(double left, double top, string crossSection = null, bool showProperties = false, Poles numberOfPoles = Poles.One)
        {
            Left = left;
            Top = top;
            Height = SldConstants.CableHeight;
            Width = SldConstants.CableWidth;
            m_ShowProperties = showProperties;
            AutomationIdProperties = "CableProperties";
            AutomationIdSymbol = "CableSymbol";
            CableImageSource = new CableOnePole();
            PropertyDeviceConfigured = showProperties;
            CableImageSource = IconFactory.GetCableIcon(numberOfPoles);
            // The cross-section is added as given, even if null, and only when properties are
            // shown; otherwise the list stays empty and IsPropertyVisible collapses the text.
            if (showProperties)
            {
                PropertiesToDisplay.Add(crossSection);
            }

            // Both points share the horizontal centre left + CableWidth / 2; the output lies one
            // cable height below the input.
            ConnectionPointInput = new Point(left + SldConstants.CableWidth / 2, top);
            ConnectionPointOutput = new Point(left + SldConstants.CableWidth / 2, top + Height);
            CablePropertyMargin = new Thickness(7, 0, 0, 0);
        }
    }
}
