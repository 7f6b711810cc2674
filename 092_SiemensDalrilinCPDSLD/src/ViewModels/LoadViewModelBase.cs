/*
 * Base class for load symbols in the diagram. It places the symbol at a fixed size and stores the
 * load status, display flag and feeder name. It also takes the navigator, text provider and
 * culture from the service. The status decides whether the property text or the error view is
 * visible, and NavigateCommand passes the load set by a derived class to the navigator.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class LoadViewModelBase : SldComponentViewModel
    {
        #region Variables

        internal readonly LoadStatus LoadStatus;
        internal readonly bool ShowProperties;
        internal readonly System.Globalization.CultureInfo CurrentCulture;
        protected readonly INavigator m_DeviceNavigator;
        protected readonly ITextProvider m_TextProvider;
        /// <summary>
        /// This field is not set here; derived classes assign it, and until they do, navigation
        /// passes null.
        /// </summary>
        private protected ICpdElectricalLoad m_ElectricalLoad;

        #endregion

        #region Properties

        public ICpdService CpdService { get; }

        public IList<string> PropertiesToDisplay { get; } = new List<string>();

        public string LoadFeederName { get; }

        public WarningViewModel WarningViewModel { get; set; }

        public TextWrapping PropertiesTextWrapping { get; set; } = TextWrapping.NoWrap;

        /// <summary>
        /// Each access creates a new icon, so every view gets its own element instance.
        /// </summary>
        public static UIElement LoadIcon => new LoadIcon();

        public Thickness PropertyMargin { get; }

        public Visibility IsPropertyVisible
        {
            // This property and IsErrorVisible are complementary: for any status, exactly one of
            // them is Visible.
            get { return LoadStatus == LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed; }
        }
        public Visibility IsErrorVisible
        {
            get
            {
                return LoadStatus != LoadStatus.Ok ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// A new command object is built on every read; if there is no navigator, executing it does
        /// nothing.
        /// </summary>
        public ICommand NavigateCommand =>
            new DelegateCommand(() =>
            {
                m_DeviceNavigator?.Navigate(m_ElectricalLoad);
            });
        #endregion

        public LoadViewModelBase(double left, double top, ICpdService cpdService, LoadStatus loadStatus, bool showProperties, string loadFeederName)
        {
            Left = left;
            Top = top;
            Height = SldConstants.LoadViewHeight;
            Width = SldConstants.LoadWidth;
            AutomationIdProperties = "LoadProperties";
            AutomationIdSymbol = "LoadSymbol";
            LoadStatus = loadStatus;
            ShowProperties = showProperties;
            CpdService = cpdService;
            LoadFeederName = loadFeederName;
            PropertyMargin = SldConstants.LoadPropertyMargin;
            // With a null service, the navigator, text provider and culture all stay null.
            if (cpdService != null)
            {
                m_DeviceNavigator = cpdService.Navigator;
                m_TextProvider = cpdService.TextProvider;
            }
            PropertyDeviceConfigured = true;
            // The input point sits at the horizontal centre, 20 units below Top.
            ConnectionPointInput = new System.Windows.Point(Width * 0.5 + Left, Top + 20);
            if (cpdService != null)
            {
                CurrentCulture = cpdService.TextProvider?.GetCurrentCulture();
            }
        }
    }
}
