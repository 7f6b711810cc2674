/*
 * Wraps an accessory chooser in a popup for choosing UPS8600 power failure bridging parts and
 * turns the user's choice into IUpsArticle results. The constructors only pick the chooser
 * configuration key from the bridging type and the module limit. Refresh builds the chooser itself
 * around a persistence manager for a fixed module article, seeded with an earlier sub user
 * selection when one is given. Selection changes in the chooser refresh the accept command, which
 * is enabled once at least one article is chosen. On accept the popup closes with the article
 * sequence from GetArticle.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
// The accessory chooser's master view model (016), not the PSU assistant's of the enclosing namespace.
using AccessoryChooser = Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Microsoft.Practices.Prism.Mvvm;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;


namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups
{
    internal class Ups8600PowerFailureBridgingWrapperViewModel
        : BasePopupViewModel
    {
        private IAccessorySelector? _content;

        private readonly IUserSelectionConfiguratorCore _core;
        private readonly ITextProvider<string> _textProvider;
        private readonly PowerFailureBridgingTypes _powerFailureBridgingTypes;
        private string _userSelectorAccessoryChooser = "Ups8600Configurator_PsuAssistant";
        private readonly string? _articleNumber;
        private readonly string? _subUserSelection;
        private IDialogService _dialogService;

        /// <summary>
        /// Both buffer keys count as buffer mode, which drives the header text and the shape of
        /// GetArticle's result.
        /// </summary>
        private bool IsForBuf => _userSelectorAccessoryChooser == "Ups8600ConfiguratorBuf_PsuAssistant"
                                 || _userSelectorAccessoryChooser == "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";


        public Ups8600PowerFailureBridgingWrapperViewModel(IUserSelectionConfiguratorCore core, ITextProvider<string> textProvider,
            PowerFailureBridgingTypes powerFailureBridgingTypes, int maxAmountOfModules, IDialogService dialogService)
        {
            _core = core;
            _textProvider = textProvider;
            _powerFailureBridgingTypes = powerFailureBridgingTypes;
            _dialogService = dialogService;
            SetAccessoryChooserType(powerFailureBridgingTypes, maxAmountOfModules);
        }
        
        /// <summary>
        /// Also takes a previous sub user selection, which CreatePersistenceManager applies to the
        /// module.
        /// </summary>
        public Ups8600PowerFailureBridgingWrapperViewModel(IUserSelectionConfiguratorCore core, ITextProvider<string> textProvider,
            string? articleNumber, string? subUserSelection, PowerFailureBridgingTypes powerFailureBridgingTypes, int maxAmountOfModules, IDialogService dialogService)
        {
            _core = core;
            _textProvider = textProvider;
            _articleNumber = articleNumber;
            _subUserSelection = subUserSelection;
            _dialogService = dialogService;
            SetAccessoryChooserType(powerFailureBridgingTypes, maxAmountOfModules);
        }

        /// <summary>
        /// The Ups8600 type uses the UPS key. Any other type uses a buffer key, and the one-module
        /// variant only when maxAmountOfModules is exactly 1.
        /// </summary>
        private void SetAccessoryChooserType(PowerFailureBridgingTypes powerFailureBridgingTypes, int maxAmountOfModules)
        {
            if (powerFailureBridgingTypes == PowerFailureBridgingTypes.Ups8600)
            {
                _userSelectorAccessoryChooser = "Ups8600Configurator_PsuAssistant";

            }
            else
            {
                if (maxAmountOfModules == 1)
                {
                    _userSelectorAccessoryChooser = "Ups8600ConfiguratorBufOnlyOneModule_PsuAssistant";
                }
                else
                {
                    _userSelectorAccessoryChooser = "Ups8600ConfiguratorBuf_PsuAssistant";
                }
            }
        }

        public string? HeaderText => _textProvider.GetText(IsForBuf ? "PsuAssistant.UPS8600.PopupHeaderBuf" : "PsuAssistant.UPS8600.PopupHeader");

        public IAccessorySelector? Content
        {
            get => _content;
            private set
            {
                // Skips the notification when the same chooser is set again.
                if (Equals(value, _content))
                {
                    return;
                }

                _content = value;
                this.RaisePropertyChanged(nameof(Content));
            }
        }

        private void DefineUserSelectorAccessoryChooserContent()
        {
            var persistenceManager = CreatePersistenceManager();
            // Each call builds a fresh chooser for the current key; the handler keeps the accept
            // command in step with its selection.
            Content = new AccessoryChooser.MasterViewModel(_userSelectorAccessoryChooser, persistenceManager, _dialogService);
            ((AccessoryChooser.MasterViewModel)Content).SelectionChanged += OnSelectionChanged;
            ((AccessoryChooser.MasterViewModel)Content).Refresh();
        }

        private void OnSelectionChanged()
        {
            RefreshCommands();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Content != null)
            {
                ((AccessoryChooser.MasterViewModel)Content).SelectionChanged -= OnSelectionChanged;
            }
        }

        private UserSelectorAccessoryChooserPersistenceManager CreatePersistenceManager()
        {
            var moduleWithUserSelection = FindArticle();
            // A non-empty sub user selection is stored on the module so the chooser opens with
            // those earlier choices.
            if (!string.IsNullOrEmpty(_subUserSelection))
                moduleWithUserSelection.SetProperty("UserSelections", _subUserSelection);

            var persistenceManager = new UserSelectorAccessoryChooserPersistenceManager(moduleWithUserSelection, _core.UserSelectionService);
            return persistenceManager;
        }

        private Identifiable FindArticle()
        {
            // The same article number that GetArticle returns in the UPS case.
            return new Module("6EP4197-8AB00-0XY0");
        }

        /// <summary>
        /// Content is null until this runs, and the accept check casts Content, so Refresh has to
        /// run first.
        /// </summary>
        public override void Refresh()
        {
            DefineUserSelectorAccessoryChooserContent();
        }

        protected override bool OnAcceptCommandCanExecute()
        {
            return ((AccessoryChooser.MasterViewModel)Content).PersistenceManager.Mlfbs.Any();
        }

        protected override void OnAcceptCommandExecute()
        {
            // GetArticle is an iterator, so the sequence handed to ClosePopup is evaluated lazily
            // and reads the chooser only when it is enumerated.
            var value = GetArticle();
            ClosePopup(PopupCloseStates.Ok, value);
        }

        public IEnumerable<IUpsArticle>? GetArticle()
        {
            // Buffer mode flattens counts. A chosen article with count 3 becomes three results of
            // count 1, each carrying the same formatted user selection.
            if (IsForBuf)
            {
                foreach (var mlfbTuple in GetAccessories()!)
                {
                    var subUserSelection = GetFormattedUserSelectionString();
                    for (int i = 0; i < mlfbTuple.Count; i++)
                    {
                        yield return new UpsArticle()
                        {
                            ArticleNumber = mlfbTuple.ArticleNumber, SubUserSelection = subUserSelection, Count = 1
                        };
                    }
                }
            }
            else
            {
                // UPS mode returns one base module article carrying the whole formatted selection
                // and the chosen items as its accessories.
                var value = new UpsArticle()
                {
                    ArticleNumber = "6EP4197-8AB00-0XY0",
                    SubUserSelection = GetFormattedUserSelectionString(),
                    Accessories = GetAccessories()
                };
                yield return value;
            }
        }

        /// <summary>
        /// As an iterator this never returns null; without a MasterViewModel the sequence is simply
        /// empty.
        /// </summary>
        private IEnumerable<IUpsArticle>? GetAccessories()
        {
            if (Content is not AccessoryChooser.MasterViewModel masterViewModel)
                yield break;

            // Each persisted tuple holds an article number and its chosen count.
            foreach (var mlfbTuple in masterViewModel.PersistenceManager.Mlfbs)
            {
                yield return new UpsArticle()
                {
                    ArticleNumber = mlfbTuple.Item1, Count = mlfbTuple.Item2
                };
            }
        }

        public string? GetFormattedUserSelectionString()
        {
            // Null while the chooser has not been built.
            if (Content is not AccessoryChooser.MasterViewModel masterViewModel)
                return null;
            return UserSelectionHelper.GetFormattedUserSelections(masterViewModel.PersistenceManager.Model);
        }
    }
}
