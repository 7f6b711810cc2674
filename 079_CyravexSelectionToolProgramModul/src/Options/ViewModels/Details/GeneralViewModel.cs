/*
 * Backs the general options tab. It offers fixed lists of choices (start views, save locations,
 * price sources, update options, supported cultures) and writes each selection straight into the
 * shared AppSettings, raising a change notification so bound controls refresh. The constructor
 * keeps the popup service for the reset confirmation, builds the four commands, then fills
 * Cultures once from LocaleAppComponent.SupportedCultures. Path properties resolve the application
 * assembly location and a log file under the entry assembly folder, and the open-path commands
 * hand that file's directory to explorer.exe. Choosing a culture switches the application culture
 * and, with mall access, the commercial service language too.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Reflection;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Microsoft.Practices.Prism.Commands;
using Core;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

/// <summary>
/// The shortcut and open-path handlers catch every Exception and log it through GLog, which is what
/// this analyzer rule would otherwise flag.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
internal class GeneralViewModel : OptionsTabItemViewModel
{
    /// <summary>
    /// These are text keys, not display text; TextProvider resolves both when the reset
    /// confirmation popup is shown.
    /// </summary>
    private const string ResetSettingsTitle = "Settings.General.AppSettings.ResetDialog.Title";
    private const string ResetSettingsText = "Settings.General.ResetAppSettings.Dialog.Info";

    /// <summary>
    /// Created lazily by the Cultures getter, so Cultures never returns null.
    /// </summary>
    private IList<CultureInfoViewModel> _cultures;

    private readonly IPopupService _popupService;

    private string _proxyPassword;

    private string _proxyPort;

    private string _proxyUrl;

    private string _proxyUsername;

    /// <summary>
    /// The base constructor runs first and resolves AppSettings, LocaleAppComponent and the other
    /// services, so they are usable here; commands are created before the culture list is filled.
    /// </summary>
    public GeneralViewModel(IPopupService popupService, string header) : base(header)
    {
        _popupService = popupService;
        CreateCommands();
        Cultures.AddRange(LocaleAppComponent.SupportedCultures
            .Select(culture => new CultureInfoViewModel(culture)).ToList());
    }

    /// <summary>
    /// Resolved from the service locator on every read rather than cached.
    /// </summary>
    public string ApplicationFilePath
    {
        get { return ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyLocation; }
    }

    /// <summary>
    /// Only these three values are stored unchanged by SelectedAppStartView; anything else falls
    /// back to the portal view.
    /// </summary>
    public IEnumerable<string> AppStartViews
    {
        get
        {
            yield return "Settings.View.Last";
            yield return "Settings.View.Portal";
            yield return "Settings.View.Project";
        }
    }

    /// <summary>
    /// Yields the framework's string forms of true and false, "True" and "False".
    /// </summary>
    public IEnumerable<string> AutomaticUpdateOptions
    {
        get
        {
            yield return bool.TrueString;
            yield return bool.FalseString;
        }
    }

    /// <summary>
    /// Updates are offered whenever the catalog mode reported by CommercialService differs from
    /// "CA01"; it is re-read on every get.
    /// </summary>
    public bool CanUseUpdate => CommercialService.GetCatalogMode() != "CA01";

    public DelegateCommand CreateApplicationShortCutCommand { get; set; }

    public IList<CultureInfoViewModel> Cultures
    {
        // Typed as IList but backed by an ObservableCollection, so a bound list sees the items
        // added in the constructor.
        get => _cultures ?? (_cultures = new ObservableCollection<CultureInfoViewModel>());
    }

    /// <summary>
    /// Pass-through to AppSettings without an equality check, so every set raises a notification,
    /// even for an unchanged value.
    /// </summary>
    public string DefaultEditorUser
    {
        get => AppSettings.DefaultEditorUser;
        set
        {
            AppSettings.DefaultEditorUser = value;
            RaisePropertyChanged(nameof(DefaultEditorUser));
        }
    }

    public IEnumerable<string> DefaultSaveLocations
    {
        get
        {
            yield return "FileTypes_Cloud";
            yield return "FileTypes_Local";
            yield return "FileTypes_Recent";
        }
    }

    /// <summary>
    /// Same location as ApplicationFilePath, shortened by OptionsHelper.GetShortPath with a limit
    /// of 60 for display; the unshortened path is what the open command uses.
    /// </summary>
    public string DisplayApplicationFilePath
        => OptionsHelper.GetShortPath(ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyLocation, 60);

    public string DisplayLogFilePath
        => OptionsHelper.GetShortPath($"{AssemblyHelper.GetEntryAssemblyFolder()}\\Logging\\LogFile.log", 60);

    /// <summary>
    /// Built from the entry assembly folder plus Logging\LogFile.log;
    /// OnOpenLogFilePathCommandExecute uses only its directory part.
    /// </summary>
    public string LogFilePath => $"{AssemblyHelper.GetEntryAssemblyFolder()}\\Logging\\LogFile.log";

    public DelegateCommand OpenApplicationPathCommand { get; set; }

    public DelegateCommand OpenLogFilePathCommand { get; set; }

    public IEnumerable<string> PriceSources
    {
        get
        {
            yield return "Settings.PriceSource.List";
            yield return "Settings.PriceSource.User";
        }
    }

    /// <summary>
    /// The four proxy properties live only in their backing fields and notify on every set; unlike
    /// the other settings, this class does not write them to AppSettings.
    /// </summary>
    public string ProxyPassword
    {
        get => _proxyPassword;
        set
        {
            _proxyPassword = value;
            RaisePropertyChanged(nameof(ProxyPassword));
        }
    }

    public string ProxyPort
    {
        get => _proxyPort;
        set
        {
            _proxyPort = value;
            RaisePropertyChanged(nameof(ProxyPort));
        }
    }

    public string ProxyUrl
    {
        get => _proxyUrl;
        set
        {
            _proxyUrl = value;
            RaisePropertyChanged(nameof(ProxyUrl));
        }
    }

    public string ProxyUsername
    {
        get => _proxyUsername;
        set
        {
            _proxyUsername = value;
            RaisePropertyChanged(nameof(ProxyUsername));
        }
    }

    public DelegateCommand ResetTiaSettingsCommand { get; set; }

    /// <summary>
    /// The switch normalises input: the three known view names are stored as given and any other
    /// string stores "Settings.View.Portal". For example, setting "X" stores the portal view and
    /// still raises the notification.
    /// </summary>
    public string SelectedAppStartView
    {
        get => AppSettings.StartView;
        set
        {
            // An equal value returns early without a notification. Equals is called on the current
            // setting, so AppSettings.StartView must not be null; a null argument is simply
            // unequal and reaches the default branch.
            if (AppSettings.StartView.Equals(value))
            {
                return;
            }

            switch (value)
            {
                case "Settings.View.Portal":
                    AppSettings.StartView = "Settings.View.Portal";
                    break;
                case "Settings.View.Project":
                    AppSettings.StartView = "Settings.View.Project";
                    break;
                case "Settings.View.Last":
                    AppSettings.StartView = "Settings.View.Last";
                    break;
                default:
                    AppSettings.StartView = "Settings.View.Portal";
                    break;
            }

            RaisePropertyChanged(nameof(SelectedAppStartView));
        }
    }

    /// <summary>
    /// The getter matches on the two-letter ISO language name, so a current culture of de-AT
    /// selects the first listed culture whose language is "de"; with no match it returns null.
    /// </summary>
    public CultureInfoViewModel SelectedCulture
    {
        get
        {
            var neutralCultureName = LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName;
            return Cultures.FirstOrDefault(culture => culture.Culture.TwoLetterISOLanguageName == neutralCultureName);
        }
        set
        {
            // Null selections are ignored, so the culture is never cleared.
            if (value == null)
            {
                return;
            }

            LocaleAppComponent.CurrentCulture = value.Culture;
            // Only with mall access is the commercial language switched and its cached commercial
            // data cleared, dropping data held under the previous language.
            if (CommercialService.HasMallAccess())
            {
                CommercialService.SetLanguage(value.Culture);
                CommercialService.ClearCommercialDataCache();
            }

            RaisePropertyChanged(nameof(SelectedCulture));
        }
    }

    /// <summary>
    /// Same pattern as SelectedAppStartView: equal values return silently and unknown values fall
    /// back to "Settings.PriceSource.List".
    /// </summary>
    public string SelectedPriceSource
    {
        get => AppSettings.PriceSource;
        set
        {
            if (AppSettings.PriceSource.Equals(value))
            {
                return;
            }

            switch (value)
            {
                case "Settings.PriceSource.List":
                    AppSettings.PriceSource = "Settings.PriceSource.List";
                    break;
                case "Settings.PriceSource.User":
                    AppSettings.PriceSource = "Settings.PriceSource.User";
                    break;
                default:
                    AppSettings.PriceSource = "Settings.PriceSource.List";
                    break;
            }

            RaisePropertyChanged(nameof(SelectedPriceSource));
        }
    }

    /// <summary>
    /// Equal values return without a notification; unknown values fall back to "FileTypes_Cloud".
    /// </summary>
    public string SelectedSaveLocations
    {
        get => AppSettings.DefaultSaveLocation;
        set
        {
            if (AppSettings.DefaultSaveLocation.Equals(value))
            {
                return;
            }

            switch (value)
            {
                case "FileTypes_Cloud":
                    AppSettings.DefaultSaveLocation = "FileTypes_Cloud";
                    break;
                case "FileTypes_Local":
                    AppSettings.DefaultSaveLocation = "FileTypes_Local";
                    break;
                case "FileTypes_Recent":
                    AppSettings.DefaultSaveLocation = "FileTypes_Recent";
                    break;
                default:
                    AppSettings.DefaultSaveLocation = "FileTypes_Cloud";
                    break;
            }

            RaisePropertyChanged(nameof(SelectedSaveLocations));
        }
    }

    /// <summary>
    /// Runs from the constructor before Cultures is filled. Only the shortcut command has a
    /// can-execute callback, and that callback always returns true.
    /// </summary>
    private void CreateCommands()
    {
        CreateApplicationShortCutCommand = new DelegateCommand(OnCreateApplicationShortCutCommandExecute,
            OnCreateApplicationShortCutCommandCanExecute);
        ResetTiaSettingsCommand = new DelegateCommand(OnResetTiaSettingsCommandExecute);
        OpenApplicationPathCommand = new DelegateCommand(OnOpenApplicationPathCommandExecute);
        OpenLogFilePathCommand = new DelegateCommand(OnOpenLogFilePathCommandExecute);
    }

    public bool OnCreateApplicationShortCutCommandCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Creates a desktop shortcut named with the assembly title, passing null for the other two
    /// arguments; any exception is logged and swallowed.
    /// </summary>
    private void OnCreateApplicationShortCutCommandExecute()
    {
        try
        {
            var appEnvironmentServices = ServiceLocator.Current.GetInstance<IAppAssemblyService>();
            ShortcutService.CreateTstShortcutOnDesktop(appEnvironmentServices.AssemblyTitle, null, null);
        }
        catch (Exception ex)
        {
            GLog.Error(this, ex);
        }
    }

    /// <summary>
    /// Path.GetDirectoryName strips the file name, so explorer opens the folder that contains the
    /// executable rather than launching it.
    /// </summary>
    public void OnOpenApplicationPathCommandExecute()
    {
        var directoryPath = Path.GetDirectoryName(ApplicationFilePath);
        OpenPath(directoryPath);
    }

    private void OnOpenLogFilePathCommandExecute()
    {
        var directoryPath = Path.GetDirectoryName(LogFilePath);
        OpenPath(directoryPath);
    }

    /// <summary>
    /// Shows a Yes/No warning popup. Only a close state of PopupCloseStates.Result goes on to
    /// restore AppSettings defaults; any other close returns with nothing changed.
    /// </summary>
    private void OnResetTiaSettingsCommandExecute()
    {
        var result = _popupService.ShowMessage(
            TextProvider.GetText(ResetSettingsTitle),
            TextProvider.GetText(ResetSettingsText),
            PopupButtons.YesNo,
            PopupIcon.Warning);

        if (result.ResultState != PopupCloseStates.Result)
        {
            return;
        }

        AppSettings.ResetDefaultSettings();
    }

    /// <summary>
    /// A null or empty path, which GetDirectoryName returns for a root or null input, returns
    /// without starting a process.
    /// </summary>
    private void OpenPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        try
        {
            // A failure to start explorer is wrapped with a message and logged, not rethrown.
            ProcessHelper.StartProcess("explorer.exe", path);
        }
        catch (Exception e)
        {
            GLog.Error(this, new Exception("file path could not open.", e));
        }
    }
}
