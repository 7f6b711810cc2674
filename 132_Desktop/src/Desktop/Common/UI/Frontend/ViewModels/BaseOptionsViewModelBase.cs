/*
 * Turns a configuration engine result into the bindable option tree of an options panel, and turns
 * user edits back into an option/value pair for derived classes. FillOptionCollection clears both
 * lists and hands off to MapConfiguration. MapConfiguration walks each option collection, builds
 * option view models with resolved help text and images, and files them into named groups shared
 * through the Options list. Every option view model's PropertyChanged feeds
 * SelectedItemOnPropertyChanged, which asks ChangeConfig to locate the edited option and value in
 * the Config field and passes them to the abstract RaiseSelectionChanged. Help images and pages
 * are file paths under the assembly directory, with a %lang% placeholder tried in the current
 * culture first and then English. Config is never assigned in this class, so derived classes must
 * set it before edits arrive, and Initialize must run to load the messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Desktop.Common.Infrastructure.Commons.Help;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.DataTypes;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    /// <summary>
    /// Abstract base for option panels; derived classes supply the messages, the base type and
    /// database checks, reset, and how a selection change is applied.
    /// </summary>
    public abstract class BaseOptionsViewModelBase : BindableBase, IViewModel
    {
        protected readonly ISizerPluginPopUpService _pluginPopupService;
        /// <summary>
        /// Built in the constructor around the injected expander store; reads and saves each
        /// collection's expanded state, keyed by collection name.
        /// </summary>
        protected readonly ConfigurationController ConfigurationController;
        protected readonly IConfigHelpDataFactory _configurationHelpFactory;

        /// <summary>
        /// Its two-letter language name replaces %lang% in help and image URLs.
        /// </summary>
        protected CultureInfo _cultureInfo;
        protected string _configMessage;
        protected bool _hasConfigMessage;
        protected string _notAvailableMessage;
        protected string _noItemSelectedMessage;
        protected string _notInDbMessage;


        /// <summary>
        /// Current engine configuration searched by ChangeConfig and read by UpdateConfigMessage.
        /// </summary>
        protected IConfiguration Config;

        protected bool _isBusy;
        protected bool _isCollectionEmpty;
        protected bool _showNoItemSelected;
        protected bool _showNotInDatabase;

        protected BaseOptionsViewModelBase(ISizerPluginPopUpService popupService, IExpanderStateStoreDevice expanderStateStoreDevice, IConfigHelpDataFactory configurationHelpFactory, CultureInfo cultureInfo)
        {
            Options = new BindingList<OptionGroupViewModel>();
            Collection = new BindingList<OptionCollectionViewModel>();
            _cultureInfo = cultureInfo;
            _pluginPopupService = popupService;
            _configurationHelpFactory = configurationHelpFactory;
            ConfigurationController = new ConfigurationController(expanderStateStoreDevice);
            FreeTextEnterCommand = new DelegateCommand<object>(OnExecuteFreeTextEnterCommand);
            // Reset and Repair share the same availability rule: a base type must be selected and
            // the item must be available in the database.
            ResetCommand = new DelegateCommand(ResetOptions, CanResetOptions);
            RepairCommand = new DelegateCommand(RepairConfig, CanRepairConfig);

            // Handed to every help popup opened by OnIButtonClick as its CloseCommand.
            ClosePopupCommand = new DelegateCommand(() => { }, () => true);
        }

        /// <summary>
        /// Called once from Initialize to fill NotAvailableMessage.
        /// </summary>
        protected abstract string GetNotAvailableMessage();


        protected abstract string GetNoItemSelectedMessage();

        /// <summary>
        /// Both lists are cleared first because MapConfiguration only appends. With no
        /// configuration or no collection list, the no-item message shows only when no base type is
        /// selected; otherwise the panel just stays empty.
        /// </summary>
        protected void FillOptionCollection(IConfiguration configuration)
        {
            Collection.Clear();
            Options.Clear();

            if (configuration == null || configuration.OptionCollectionList == null)
            {
                ShowNoItemSelected = !IsBaseTypeSelected();
                return;
            }

            MapConfiguration(configuration);
            ShowNoItemSelected = false;
        }

        /// <summary>
        /// Left untouched while the no-item message is showing. HasConfigMessage needs visible
        /// text: a message of only spaces sets ConfigMessage to the spaces but HasConfigMessage to
        /// false.
        /// </summary>
        protected void UpdateConfigMessage()
        {
            if (ShowNoItemSelected)
            {
                return;
            }

            HasConfigMessage = !string.IsNullOrWhiteSpace(Config?.ResultStatus?.Message);
            ConfigMessage = Config?.ResultStatus?.Message;
        }

        /// <summary>
        /// Receives only pairs where both the option and the value were found;
        /// SelectedItemOnPropertyChanged filters out the rest.
        /// </summary>
        protected abstract void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption);

        /// <summary>
        /// Appends to Collection and Options without clearing them, and expects
        /// OptionCollectionList to be non-null, which FillOptionCollection checks beforehand.
        /// </summary>
        protected void MapConfiguration(IConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // True when exactly one collection has a visible option. It is applied to every
            // collection below, so with collection A visible and collection B fully hidden, both A
            // and B start expanded.
            var expandFirstCollection = configuration.OptionCollectionList.Count(x => x.OptionList.Any(y => y.Visible)) == 1;
            var optionCollectionListToBeOpened = new List<string>();

            // Fetched once for all collections. Each option picks its own entry by OptionId below
            // and gets null when none matches; the help methods accept null.
            _configurationHelpFactory.TryGetHelpForOptions(configuration.OptionCollectionList, out var helpData);

            foreach (var optionCollection in configuration.OptionCollectionList)
            {
                var optionCollectionViewModel = new OptionCollectionViewModel();
                // CollectionOnExpandChanged saves this collection's state under its name whenever
                // the event is raised.
                optionCollectionViewModel.OnExpandChanged += CollectionOnExpandChanged;

                optionCollectionViewModel.CollectionName = optionCollection.CollectionName;
                // Outside the single-visible-collection case, the state saved earlier for this
                // collection name decides whether it opens.
                optionCollectionViewModel.IsExpanded = expandFirstCollection || ConfigurationController.GetExpanderState(optionCollectionViewModel.CollectionName);
                optionCollectionViewModel.GroupList = new BindingList<OptionGroupViewModel>();

                if (ConfigurationController.GetExpanderState(optionCollectionViewModel.CollectionName))
                {
                    optionCollectionListToBeOpened.Add(optionCollectionViewModel.CollectionName);
                }

                foreach (var option in optionCollection.OptionList)
                {
                    var currentHelpData = helpData.FirstOrDefault(x => x.OptionId.Equals(option.OptionId));
                    var optionViewModel = CreateOptionViewModel(option, currentHelpData);

                    // AddToGroup looks up groups across the whole panel. A group name used in two
                    // collections therefore yields one shared group object in both GroupLists, and
                    // the check below adds a group to a collection only once even when several
                    // options share it.
                    var group = AddToGroup(optionViewModel);
                    if (optionCollectionViewModel.GroupList.Where(g => g.GroupName == group.GroupName).FirstOrDefault() == null)
                    {
                        optionCollectionViewModel.GroupList.Add(group);
                    }
                }

                // A collection is shown only if some option in its groups is visible.
                optionCollectionViewModel.IsVisible = optionCollectionViewModel.GroupList.Any(x => x.Options.Any(y => y.IsVisible));

                Collection.Add(optionCollectionViewModel);
            }

            // Second pass, run after all collections exist: when exactly one collection has a
            // visible group, the first entry of Collection is expanded.
            if (Collection.Count((x) => x.GroupList.Any(y => y.IsVisible)) == 1)
            {
                Collection.FirstOrDefault().IsExpanded = true;
            }
        }

        /// <summary>
        /// Picks one help source in priority order. First the selected value's text URI, then the
        /// server's page for that value, the value's tooltip, the server's value or option tooltip,
        /// the option's page URI, and finally the server's option page. The image size starts at 32
        /// by 32 and is replaced by the pixel size of the first help image file that exists.
        /// </summary>
        protected HelpText CreateHelpText(IOption option, Shared.Common.DomainModel.Commons.Help.ConfigurationEngineHelpData helpData)
        {
            if (option == null)
            {
                throw new ArgumentNullException(nameof(option));
            }

            var imageWidth = 32;
            var imageHeight = 32;

            if (IsOptionHasHelpImages(option, helpData))
            {
                // Takes the first value whose ImageHelpUri resolves to an existing file, in either
                // the current language or English.
                var optionValueWithImageUri = option.OptionValueList
                    .Where(x => x.ImageHelpUri != null)
                    .FirstOrDefault(x => GetAbsoluteImagePathFromUrl(x.ImageHelpUri.OriginalString) != null)?.ImageHelpUri?.OriginalString;

                string absolutePath = null;
                if (!string.IsNullOrEmpty(optionValueWithImageUri))
                {
                    // If the OptionValue Api returned image Uri, we need to read that
                    absolutePath = GetAbsoluteImagePathFromUrl(optionValueWithImageUri);
                }
                else if (helpData != null)
                {
                    // The server values are tuples, so when none has an image FirstOrDefault
                    // yields a default tuple; its Item1 is null and no path is resolved.
                    var image = helpData.OptionValues.Values.FirstOrDefault(x => x.Item1 != null).Item1;
                    absolutePath = image != null ? GetAbsoluteImagePathFromUrl(image) : null;
                }

                if (!string.IsNullOrEmpty(absolutePath))
                {
                    // LocalPath turns the joined path into a file system path. The stream is
                    // disposed at the end of this if block, after the frame has given its pixel
                    // size.
                    using var fs = new FileStream(new Uri(absolutePath).LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    var bitmapFrame = BitmapFrame.Create(fs, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    imageWidth = bitmapFrame.PixelWidth;
                    imageHeight = bitmapFrame.PixelHeight;
                }
            }

            var selectedValueId = option.Selected?.Id;

            (string ImageUri, string TextUri, string HelpText) valueHelp = (null, null, null);
            // A failed TryGetValue leaves all three parts null, and the option-level tooltip then
            // stands in for the value's help text. If there is no help data or no selected value,
            // all three stay null.
            if (helpData != null && selectedValueId != null && !helpData.OptionValues.TryGetValue(selectedValueId, out valueHelp))
            {
                valueHelp.HelpText = helpData.TooltipHelpTextForOption;
            }

            // Value HelpText
            if (!string.IsNullOrEmpty(option.Selected?.TextHelpUri?.OriginalString))
            {
                return new HelpText(imageWidth, imageHeight, option.Selected.TextHelpUri);
            }

            // Value HelpPage Uri
            if (!string.IsNullOrEmpty(valueHelp.TextUri) && ConfigEngineHelpHelper.TryGetUri(valueHelp.TextUri, UriKind.Relative, out var valueTextUri))
            {
                return new HelpText(imageWidth, imageHeight, valueTextUri);
            }

            // Value Tooltip
            if (!string.IsNullOrEmpty(option.Selected?.TooltipHelpText))
            {
                return new HelpText(imageWidth, imageHeight, option.Selected.TooltipHelpText);
            }

            // Value Tooltip from Server
            if (!string.IsNullOrEmpty(valueHelp.HelpText))
            {
                return new HelpText(imageWidth, imageHeight, valueHelp.HelpText);
            }

            // Option HelpPage Uri
            if (!string.IsNullOrEmpty(option.HelpPageUri?.OriginalString))
            {
                return new HelpText(imageWidth, imageHeight, option.HelpPageUri);
            }

            // Option HelpPage Uri from Server
            if (!string.IsNullOrEmpty(helpData?.HelpPageUri) && ConfigEngineHelpHelper.TryGetUri(helpData.HelpPageUri, UriKind.Relative, out var helpPageUri))
            {
                return new HelpText(imageWidth, imageHeight, helpPageUri);
            }

            // No help source at all: only the image size is carried, so both the info button and
            // the tooltip end up hidden.
            return new HelpText(imageWidth, imageHeight);
        }

        /// <summary>
        /// Tests for the presence of image references, not whether the files exist. One value with
        /// any ImageHelpUri is enough, or any server value entry with a non-empty image path.
        /// </summary>
        protected bool IsOptionHasHelpImages(IOption option, Shared.Common.DomainModel.Commons.Help.ConfigurationEngineHelpData helpData)
        {
            ArgumentNullException.ThrowIfNull(option, nameof(option));

            // Check if the option has its ImageHelpUri set in the OptionValueList
            if (option.OptionValueList.Any(x => x.ImageHelpUri != null))
            {
                return true;
            };

            if (helpData == null)
            {
                return false;
            }

            return helpData.OptionValues.Values.Any(x => !string.IsNullOrEmpty(x.Item1));
        }

        /// <summary>
        /// Builds one option view model. Its help, its value list and the display rules below all
        /// depend on the same IsOptionHasHelpImages test.
        /// </summary>
        protected OptionViewModel CreateOptionViewModel(IOption option, Shared.Common.DomainModel.Commons.Help.ConfigurationEngineHelpData helpData)
        {
            if (option == null)
            {
                throw new ArgumentNullException(nameof(option));
            }

            var helpText = CreateHelpText(option, helpData);

            var (optionValueViewModels, selectedItem) = CreateOptionValueViewModels(option, helpText, helpData);

            // Value starts as the name of the first visible value, or null when no value is
            // visible.
            var optionVm = new OptionViewModel
            {
                GroupName = option.GroupName,
                IsReadOnly = option.ReadOnly,
                IsVisible = option.Visible,
                OptionName = option.OptionName,
                OptionId = option.OptionId,
                OptionValueList = optionValueViewModels,
                SelectedItem = selectedItem,
                HelpPath = helpText.HelpUri?.OriginalString,
                IButtonClickCommand = new DelegateCommand(() => OnIButtonClick(helpText.HelpUri?.OriginalString)),
                IsInfoButtonVisible = helpText.HelpUri != null,
                Tooltip = helpText.HelpTooltip,
                IsInfoTooltipVisible = helpText.HelpTooltip != null,
                RenderType = option.RenderType,
                Value = optionValueViewModels.FirstOrDefault()?.Name,
            };

            // QI00011743: only restyle static options with 1 fixed value and necessarily without helpimages
            if (optionValueViewModels.Count == 1 && option.RenderType == RenderTypes.None && !IsOptionHasHelpImages(option, helpData))
            {
                optionVm.IsLabelRenderingOn = true;
            }

            // Static Render Type option with only image help
            if (optionValueViewModels.Count == 1 && IsOptionHasHelpImages(option, helpData))
            {
                optionVm.IsReadOnly = true;
            }

            // QI00011743: checkboxes should have "Yes/No" as text instead of "True/False"
            if (option.RenderType == RenderTypes.Checkbox)
            {
                // When no visible value matched the selection, SelectedItem is the placeholder
                // with an empty Name, so Value becomes an empty string.
                optionVm.Value = optionVm.SelectedItem.Name;
            }

            // Subscribed only after all initial assignments, so building the view model never
            // starts ChangeConfig.
            optionVm.PropertyChanged += SelectedItemOnPropertyChanged;

            return optionVm;
        }

        /// <summary>
        /// Only visible values become view models. The selection is matched by comparing Value
        /// strings, not Ids.
        /// </summary>
        private (BindingList<OptionValueViewModel> OptionValueViewModels, OptionValueViewModel SelectedItem) CreateOptionValueViewModels(IOption option, HelpText helpText, Shared.Common.DomainModel.Commons.Help.ConfigurationEngineHelpData helpData)
        {
            if (option == null)
            {
                throw new ArgumentNullException(nameof(option));
            }

            var optionValueViewModels = new BindingList<OptionValueViewModel>();

            var enableImageHelp = IsOptionHasHelpImages(option, helpData);

            // Stays as the returned SelectedItem when no visible value matches the option's
            // selection.
            var selectedItem = new OptionValueViewModel
            {
                Name = string.Empty,
            };

            foreach (var optionValue in option.OptionValueList)
            {
                if (optionValue.Visible)
                {
                    var optionValueViewModel = new OptionValueViewModel
                    {
                        Manufacturer = optionValue.SecondaryOrderNumberData?.Manufacturer,
                        Name = optionValue.Value,
                        Id = optionValue.Id,
                        QuantityOfSecOrderNum = optionValue.SecondaryOrderNumberData?.Quantity ?? 0,
                        SecondaryOrderNumber = optionValue.SecondaryOrderNumberData?.OrderNumber,
                    };

                    // If two visible values share the selected text, the later one wins.
                    if (option.Selected != null && optionValue.Value.Equals(option.Selected.Value))
                    {
                        selectedItem = optionValueViewModel;
                    }

                    // When the option has any help images, every value gets a placeholder. All of
                    // them use the size taken from the option's first resolvable image.
                    if (enableImageHelp)
                    {
                        optionValueViewModel.IsHelpImagePlaceholderVisible = true;
                        optionValueViewModel.HelpImageWidth = helpText.ImageWidth;
                        optionValueViewModel.HelpImageHeight = helpText.ImageHeight;
                    }

                    // A value's own ImageHelpUri comes first. Otherwise the server entry keyed by
                    // the value Id is used, but only when the help data carries an OptionId.
                    string absolutePath = null;
                    // If the OptionValue Api returned image Uri, we need to read that
                    if (optionValue.ImageHelpUri != null)
                    {
                        absolutePath = GetAbsoluteImagePathFromUrl(optionValue.ImageHelpUri.OriginalString);
                    }
                    else if (!string.IsNullOrEmpty(helpData?.OptionId) &&
                             helpData.OptionValues.TryGetValue(optionValue.Id, out var image) &&
                             image.Item1 != null)
                    {
                        absolutePath = GetAbsoluteImagePathFromUrl(image.Item1);

                    }

                    // GetAbsoluteImagePathFromUrl gives null when neither language file exists, so
                    // such values keep the placeholder visible instead of an image.
                    if (absolutePath != null)
                    {
                        optionValueViewModel.HelpImageSource = absolutePath;
                        optionValueViewModel.IsHelpImagePlaceholderVisible = false;
                    }

                    optionValueViewModels.Add(optionValueViewModel);
                }
            }

            return (optionValueViewModels, selectedItem);
        }

        /// <summary>
        /// Turns the empty string GetLanguageDependentUrl returns for a missing file into null,
        /// which is what the image callers test for.
        /// </summary>
        protected string GetAbsoluteImagePathFromUrl(string uri)
        {
            var (languageDependentUrl, _) = GetLanguageDependentUrl(uri);

            if (string.IsNullOrEmpty(languageDependentUrl))
            {
                return null;
            }
            return languageDependentUrl;
        }

        /// <summary>
        /// Example: "Help/%lang%/a.png" with German culture becomes "Help\de\a.png" joined to the
        /// assembly directory. If that file is missing, "Help\en\a.png" is tried, and if that is
        /// missing too the result is an empty string. The assembly directory is always returned so
        /// callers can build their own fallback path.
        /// </summary>
        protected (string LanguageDependentUri, string AssemblyDirectory) GetLanguageDependentUrl(string uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            var currentPath = System.IO.Path.GetDirectoryName(GetType().Assembly.Location);
            var currentLanguageUrl = uri.Replace("%lang%", _cultureInfo.TwoLetterISOLanguageName);
            var englishUrl = uri.Replace("%lang%", CultureInfo.GetCultureInfo("en").TwoLetterISOLanguageName);


            // Forward slashes become backslashes before joining. Path.Join concatenates and does
            // not drop the base directory the way Path.Combine does for rooted input.
            var currentUrl = currentLanguageUrl.Replace('/', '\\');
            var fallbackUrl = englishUrl.Replace('/', '\\');

            var currentPath2 = System.IO.Path.Join(currentPath, currentUrl);
            var fallbackPath = System.IO.Path.Join(currentPath, fallbackUrl);

            if (System.IO.File.Exists(new Uri(currentPath2).LocalPath))
            {
                return (currentPath2, currentPath);
            }

            if (System.IO.File.Exists(new Uri(fallbackPath).LocalPath))
            {
                return (fallbackPath, currentPath);
            }

            return (string.Empty, currentPath);
        }

        /// <summary>
        /// Opens a help page in a modal browser popup. It tries the current language, then English,
        /// then the last-resort rewrite below.
        /// </summary>
        protected void OnIButtonClick(String uri)
        {
            var (uri2, path) = GetLanguageDependentUrl(uri);

            if (string.IsNullOrEmpty(uri2))
            {
                // Exception: Help pages without CurrentLocale and EnglishLocale - fallback to DefaultLocale
                var splittedPath = Regex.Replace(uri, "_[a-z]\\w+.htm", "_en.htm").Split('/');

                // Paths with three or fewer segments keep only the file name rewrite.
                if (splittedPath.Length > 3)
                {
                    splittedPath[3] = "en";
                }

                var defaultPath = string.Join("/", splittedPath);
                var fullPath = System.IO.Path.Combine(path, defaultPath.Replace('/', '\\'));

                // The rewritten path is resolved against the assembly directory, like the
                // language-dependent paths.
                var dirInfo = new FileInfo(new Uri(fullPath).LocalPath);
                if (!dirInfo.Exists)
                {
                    // No help-info at all - open empty popup
                    uri2 = @"about:blank";
                }
                else
                {
                    uri2 = fullPath;
                }
            }

            // Medium popup, centred, with an OK footer and a close header button; its browser
            // content loads the resolved path or a blank page.
            var popupDefinition = new SizerPopupDefinition
            {
                Content = new BrowserPopupViewModel
                {
                    Url = uri2,
                },
                Size = SizerPopUpSize.Medium,
                Position = SizerPopUpPosition.Center,
                TitleTextId = string.Empty,
                Buttons = SizerPopupFooterButtons.Ok,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = ClosePopupCommand
            };
            _pluginPopupService.ShowModal(popupDefinition);
        }

        /// <summary>
        /// Groups are looked up by name across the whole panel. A new group takes its visibility
        /// from its first option; an existing group recomputes it over all its options, so one
        /// visible option shows the group. The group is returned so MapConfiguration can attach it
        /// to the current collection.
        /// </summary>
        protected OptionGroupViewModel AddToGroup(OptionViewModel optionViewModel)
        {
            var group = Options.Where(g => g.GroupName == optionViewModel.GroupName).FirstOrDefault();
            if (group == null)
            {
                var optionGroupViewModel = new OptionGroupViewModel
                {
                    GroupName = optionViewModel.GroupName,
                    Options = new BindingList<OptionViewModel>(),
                };

                optionGroupViewModel.Options.Add(optionViewModel);
                optionGroupViewModel.IsVisible = optionViewModel.IsVisible;
                Options.Add(optionGroupViewModel);

                return optionGroupViewModel;
            }

            group.Options.Add(optionViewModel);
            group.IsVisible = group.Options.Any(x => x.IsVisible);

            return group;
        }

        protected virtual void OnConfigurationHasChanged(IConfiguration configuration)
        {
            // The configuration itself is passed as the event sender, with empty event args.
            ConfigurationHasChanged?.Invoke(configuration, EventArgs.Empty);
        }

        /// <summary>
        /// Attached to every property change of every option view model. ChangeConfig ignores all
        /// but SelectedItem and Value, and anything without both parts found stops here.
        /// </summary>
        protected async void SelectedItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ArgumentNullException.ThrowIfNull(e);

            var result = await ChangeConfig(sender, e);
            if ((result.affectedOption == null) || (result.changedOption == null))
            {
                return;
            }

            RaiseSelectionChanged(result.affectedOption, result.changedOption);
        }

        /// <summary>
        /// Returns (null, null) for any other property, for an option not found in Config, or for
        /// an edit box whose text is unchanged.
        /// </summary>
        protected async Task<(IOption affectedOption, IOptionValue changedOption)> ChangeConfig(object sender, PropertyChangedEventArgs e)
        {
            await Task.Run(() => { });
            // Only the edit box branch can clear this. Example: the engine value is "10" and the
            // user enters "10", so sizeReset is false and the method falls through to (null,
            // null), raising nothing.
            var sizeReset = true;
            IOption affectedOption = null;
            IOptionValue changedOption = null;

            var model = sender as OptionViewModel;

            if (e.PropertyName.Equals("SelectedItem"))
            {
                // Collections are searched in order and the first option with the same OptionId is
                // used.
                foreach (var optionCollection in Config.OptionCollectionList)
                {
                    affectedOption = optionCollection.OptionList.FirstOrDefault(x => x.OptionId.Equals(model?.OptionId));
                    if (affectedOption != null)
                    {
                        break;
                    }
                }

                if (affectedOption != null && affectedOption.RenderType == RenderTypes.EditBox)
                {
                    changedOption = affectedOption.OptionValueList?.FirstOrDefault();
                    if (changedOption != null)
                    {
                        sizeReset = changedOption.Value != model?.SelectedItem.Name;
                        // An edit box has no list to choose from. The typed text is wrapped in a
                        // new OptionValue that reuses the engine value's Id, visibility,
                        // changeability and order data, with the last three arguments null.
                        changedOption = new OptionValue(changedOption.Id, model?.SelectedItem.Name, changedOption.Visible, changedOption.Changeable, changedOption.SecondaryOrderNumberData, null, null, null);
                    }
                }
                else
                {
                    // For other render types the chosen value is found by Id; an Id missing from
                    // the engine list leaves changedOption null.
                    changedOption = affectedOption?.OptionValueList.FirstOrDefault(x => x.Id.Equals(model?.SelectedItem.Id));
                }

                if (sizeReset)
                {
                    return (affectedOption, changedOption);
                }
            }

            if (e.PropertyName == "Value")
            {
                foreach (var optionCollection in Config.OptionCollectionList)
                {
                    affectedOption = optionCollection.OptionList.FirstOrDefault(x => x.OptionId.Equals(model?.OptionId));
                    if (affectedOption != null)
                    {
                        break;
                    }
                }

                // A Value change on anything but a checkbox leaves changedOption null, so nothing
                // is raised.
                if (affectedOption != null && affectedOption.RenderType == RenderTypes.Checkbox)
                {
                    // Any text that does not parse to true, including null, selects the value
                    // whose text is "False", ignoring case.
                    bool.TryParse(model?.Value, out var result);

                    if (result)
                    {
                        changedOption = affectedOption.OptionValueList?.FirstOrDefault(x => string.Equals(x.Value, "True", StringComparison.InvariantCultureIgnoreCase));
                    }
                    else
                    {
                        changedOption = affectedOption.OptionValueList?.FirstOrDefault(x => string.Equals(x.Value, "False", StringComparison.InvariantCultureIgnoreCase));
                    }
                }

                if (sizeReset)
                {
                    return (affectedOption, changedOption);
                }
            }

            return (null, null);
        }

        /// <summary>
        /// The command parameter is treated as the edited option view model. A parameter of any
        /// other type matches no option, so nothing is raised.
        /// </summary>
        protected void OnExecuteFreeTextEnterCommand(Object obj) => SelectedItemOnPropertyChanged(obj, new PropertyChangedEventArgs("SelectedItem"));

        /// <summary>
        /// Saves the expanded state under the collection's name; senders that are not collection
        /// view models are ignored.
        /// </summary>
        protected void CollectionOnExpandChanged(object sender, EventArgs e)
        {
            var collection = sender as OptionCollectionViewModel;
            if (collection != null)
            {
                ConfigurationController.SaveExpanderState(collection.CollectionName, collection.IsExpanded);
            }
        }


        /// <summary>
        /// Blocks input while a search runs and releases it on success or in the uninitialized
        /// state; any other state leaves input as it is.
        /// </summary>
        protected void UpdatePopupService(SearchServiceState state)
        {
            switch (state)
            {
                case SearchServiceState.ServiceIsRunning:
                    _pluginPopupService?.BlockUserInput();
                    break;
                case SearchServiceState.ServiceSucceeded:
                case SearchServiceState.__Uninitialized__:
                    _pluginPopupService?.ReleaseUserInput();
                    break;
            }
        }

        public event EventHandler ConfigurationHasChanged;

        public ICommand ResetCommand { get; set; }

        public ICommand RepairCommand { get; set; }

        public ICommand ClosePopupCommand { get; private set; }

        public ICommand FreeTextEnterCommand { get; set; }

        /// <summary>
        /// Options is the flat list of every group in the panel, while Collection holds the
        /// per-collection tree; FillOptionCollection replaces the contents of both.
        /// </summary>
        public BindingList<OptionGroupViewModel> Options { get; set; }

        public BindingList<OptionCollectionViewModel> Collection { get; set; }

        /// <summary>
        /// Like the other bindable properties here, SetProperty raises PropertyChanged only when
        /// the value actually changes.
        /// </summary>
        public bool IsCollectionEmpty
        {
            get
            {
                return _isCollectionEmpty;
            }
            set
            {
                SetProperty(ref _isCollectionEmpty, value);
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                SetProperty(ref _isBusy, value);
            }
        }

        public string ConfigMessage
        {
            get
            {
                return _configMessage;
            }
            set
            {
                SetProperty(ref _configMessage, value);
            }
        }

        public bool HasConfigMessage
        {
            get
            {
                return _hasConfigMessage;
            }
            set
            {
                SetProperty(ref _hasConfigMessage, value);
            }
        }


        public string NotAvailableMessage
        {
            get
            {
                return _notAvailableMessage;
            }
            set
            {
                SetProperty(ref _notAvailableMessage, value);
            }
        }

        public string NoItemSelectedMessage
        {
            get
            {
                return _noItemSelectedMessage;
            }
            set
            {
                SetProperty(ref _noItemSelectedMessage, value);
            }
        }

        /// <summary>
        /// Set by FillOptionCollection; while true, UpdateConfigMessage leaves the configuration
        /// message alone.
        /// </summary>
        public bool ShowNoItemSelected
        {
            get
            {
                return _showNoItemSelected;
            }
            set
            {
                SetProperty(ref _showNoItemSelected, value);
            }
        }


        public string NotInDbMessage
        {
            get { return _notInDbMessage; }
            set
            {
                SetProperty(ref _notInDbMessage, value);
            }
        }

        public bool ShowNotInDatabase
        {
            get { return _showNotInDatabase; }
            set { SetProperty(ref _showNotInDatabase, value); }
        }

        /// <summary>
        /// returns true in case that the base item selected event is succesfull, otherwise false.
        /// </summary>
        protected abstract bool IsBaseTypeSelected();

        /// <summary>
        /// Used together with IsBaseTypeSelected to enable Reset and Repair.
        /// </summary>
        protected abstract bool IsAvailableInDatabase();

        protected abstract void ResetOptions();

        protected bool CanResetOptions()
        {
            return IsBaseTypeSelected() && IsAvailableInDatabase();
        }

        protected bool CanRepairConfig()
        {
            return CanResetOptions();
        }

        protected virtual void RepairConfig()
        {
            // Nothing as default
        }

        /// <summary>
        /// Releases any input block left by UpdatePopupService when the panel is torn down.
        /// </summary>
        public virtual void Deinitialize()
        {
            _pluginPopupService.ReleaseUserInput();
        }

        /// <summary>
        /// The two messages are written to their backing fields, so no change notification is
        /// raised for them. NotInDbMessage goes through its setter and does notify.
        /// </summary>
        public virtual void Initialize()
        {
            _notAvailableMessage = GetNotAvailableMessage();
            _noItemSelectedMessage = GetNoItemSelectedMessage();
            NotInDbMessage = "ID_Product_Not_Available";
        }
    }
}
