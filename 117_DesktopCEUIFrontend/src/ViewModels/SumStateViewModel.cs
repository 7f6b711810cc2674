/*
 * Holds the summary state of one control unit's configuration for display: whether a configuration
 * exists, whether a bug icon or an error status icon shows, and a reset command. Update recomputes
 * these flags from a configuration object, clearing them first, and a null configuration shows
 * only the bug icon. The reset command raises ResetConfiguration and cannot execute while the bug
 * icon is visible.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Globalization;
using System.Windows.Input;
using System.Windows.Media;

namespace Desktop.CE.UI.Frontend.ViewModels
{
    public class SumStateViewModel : BindableBase, IViewModel
    {
        #region Fields
        private bool _bugIconIsVisible;
        private bool _statusIconIsVisible;
        private bool _hasConfig;
        private readonly ISizerDesktopGlobalization _globalization;
        /// <summary>
        /// Starts as an empty bitmap so StatusIcon is not null before an error result sets a real
        /// icon.
        /// </summary>
        private ImageSource _statusIcon = new System.Windows.Media.Imaging.BitmapImage();
        private readonly IControlUnitAdapter _controlUnitAdapter;
        private bool _dimensioningStateIsError;
        #endregion Fields

        #region Events
        /// <summary>
        /// Event is fired on a reset configuration
        /// </summary>
        public event EventHandler ResetConfiguration;
        #endregion Events

        #region Properties
        public ICommand ResetConfigurationCommand { get; set; }
        public string DeviceID => _controlUnitAdapter.Id;
        public ImageSource BugIcon { get; private set; }

        /// <summary>
        /// Determines whether there is any valid configuration for the control unit. If not, any
        /// dimensioning data available will be deleted and the SUM icon is shown instead.
        /// </summary>
        public bool HasConfig
        {
            get => _hasConfig;
            set => SetProperty(ref _hasConfig, value);
        }

        public bool BugIconIsVisible
        {
            get => _bugIconIsVisible;
            set => SetProperty(ref _bugIconIsVisible, value);
        }
        public bool DimensioningStateIsError
        {
            get => _dimensioningStateIsError;
            set => SetProperty(ref _dimensioningStateIsError, value);
        }

        public ImageSource StatusIcon
        {
            get => _statusIcon;
            set => SetProperty(ref _statusIcon, value);
        }

        public bool StatusIconIsVisible
        {
            get => _statusIconIsVisible;
            set => SetProperty(ref _statusIconIsVisible, value);
        }
        #endregion Properties

        #region Construction
        public SumStateViewModel(ISizerDesktopGlobalization globalization, IControlUnitAdapter controlUnitAdapter, bool hasConfig)
        {
            _globalization = globalization;
            _controlUnitAdapter = controlUnitAdapter;
            // Set on the field directly, so construction raises no change notification.
            _hasConfig = hasConfig;
            // The bug icon is loaded once with the invariant culture and reused for every display.
            BugIcon = _globalization.GetTranslatedPicture("ID_iconBug", CultureInfo.InvariantCulture);
            // The can-execute check reads the bug icon field each time it is queried, so the
            // command cannot execute while the bug icon is visible.
            ResetConfigurationCommand = new DelegateCommand(() => ResetConfiguration?.Invoke(this, EventArgs.Empty), () => !_bugIconIsVisible);
            _bugIconIsVisible = false;
            _statusIconIsVisible = false;
        }

        #endregion

        #region Initialization

        public virtual void Initialize()
        {
        }

        #endregion

        #region Deinitialization

        public virtual void Deinitialize()
        {
            // No deinitialization needed
        }

        #endregion

        #region Logic

        internal virtual void Update(IConfiguration configuration, bool hasConfig)
        {
            // All three flags are cleared first, so nothing from a previous Update carries over.
            // Example: an Error result followed by a non-error result leaves
            // DimensioningStateIsError and StatusIconIsVisible false after the second call.
            BugIconIsVisible = false;
            StatusIconIsVisible = false;
            DimensioningStateIsError = false;

            // With no configuration, only the bug icon shows, and the method returns before
            // HasConfig is touched, so HasConfig keeps its previous value.
            if (configuration == null)
            {
                BugIconIsVisible = true;
                return;
            }

            // Error is flagged only when the result state is Error. A missing ResultStatus counts
            // as not in error.
            DimensioningStateIsError = configuration?.ResultStatus?.State == ResultState.Error;
            if (configuration?.ResultStatus?.State == ResultState.Error)
            {
                StatusIconIsVisible = true;
                // A new ImageProvider creates the error icon each time an error result arrives.
                StatusIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error);
            }

            // Both branches copy hasConfig into HasConfig, and SetProperty raises a change
            // notification only when the value differs.
            if (hasConfig == false)
            {
                HasConfig = false;
            }
            else
            {
                HasConfig = true;
            }
        }
        #endregion
    }
}
