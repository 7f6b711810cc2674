/*
 * Drives a configuration page for one fuse device: it reads the device's fuse article, its fuse
 * holder accessory and its saved filter values, passes them to two child configurators, and writes
 * the user's choices back to the device graph. Initialize must run first, because it creates both
 * configurators, calls Setup and then subscribes to their selection events; Dispose unsubscribes
 * those events. Each edit to the device runs as a named plugin delegate command that receives the
 * graph and is executed at once. Two flags that are kept mutually exclusive decide which
 * configurator SelectedConfigurator exposes. Update and status changes re-read the device and
 * refresh the derived properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    /// <summary>
    /// Through IStatusUpdateListener, OnStatusChanged only re-raises FuseHolderWarningMessage, so
    /// the view queries the status service again.
    /// </summary>
    public class FuseIecConfigureViewModel : ConfigPageViewModel, IStatusUpdateListener
    {
        private readonly IReadOnlyDevice m_FuseDevice;
        private readonly ICpdServiceContainer m_Services;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly IIecFuseSelector m_IecFuseSelector;
        private readonly IFuseHolderCreator m_FuseHolderCreator;
        private readonly ICpdStatistics m_Statistics;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        /// <summary>
        /// At most one of these two flags is true at a time, because each setter clears the other
        /// when it is set to true.
        /// </summary>
        private bool m_IsFuseSelected;
        private bool m_IsFuseHolderSelected;

        private DelegateCommand m_AddFuseCommand;
        private DelegateCommand m_AddFuseHolderCommand;
        private DelegateCommand m_RemoveFuseCommand;
        private DelegateCommand m_RemoveFuseHolderCommand;
        private DelegateCommand<IReadOnlyArticle> m_OpenArticlePopup;
        private DelegateCommand m_CloseCurrentConfiguratorCommand;
        private IReadOnlyArticle m_SelectedFuseArticle;
        private IReadOnlyArticle m_SelectedFuseHolderArticle;
        private bool m_IsInLoadFeeder;

        public ICpdFeeder Feeder { get; private set; }
        public IInfeedIec Infeed { get; private set; }

        public IReadOnlyArticle SelectedFuseArticle
        {
            get => m_SelectedFuseArticle;
            set => SetAndNotify(ref m_SelectedFuseArticle, value);
        }

        public IReadOnlyArticle SelectedFuseHolderArticle
        {
            get => m_SelectedFuseHolderArticle;
            set => SetAndNotify(ref m_SelectedFuseHolderArticle, value);
        }

        public bool IsFuseSelected
        {
            get => m_IsFuseSelected;
            set
            {
                // The holder flag is cleared only when this flag actually changed to true, but
                // SelectedConfigurator is notified even when the value was unchanged.
                if (SetAndNotify(ref m_IsFuseSelected, value))
                {
                    if (value && IsFuseHolderSelected)
                    {
                        IsFuseHolderSelected = false;
                    }
                }
                OnPropertyChanged(nameof(SelectedConfigurator));
            }
        }

        public bool IsFuseHolderSelected
        {
            get => m_IsFuseHolderSelected;
            set
            {
                // The nested reset cannot loop back, because the other setter clears this flag
                // only when it is given true.
                if (SetAndNotify(ref m_IsFuseHolderSelected, value))    
                {
                    if (value && IsFuseSelected)
                    {
                        IsFuseSelected = false;
                    }
                }
                OnPropertyChanged(nameof(SelectedConfigurator));
            }
        }

        public string FuseHolderWarningMessage
        {
            get
            {
                // Computed on every read: takes the status service's messages for the fuse device
                // and keeps the warnings whose calculation id matches either fuse-holder mismatch
                // status GUID.
                var messages =
                    m_Services.Backend.StatusCalculationService.GetMessagesDirect(m_FuseDevice);
                var warnings =
                    messages.Where(m =>
                        m.ResultType == CalculationResultType.Warning &&
                        (Utility.GuidEqualsString(Constants.FuseHolderNotFittingFuseStatusGuid, m.CalculationId) ||
                        Utility.GuidEqualsString(Constants.FuseHolderNotFittingLoadFeederStatusGuid, m.CalculationId))).Select(m => m.Message);

                // Matching messages are joined with newlines, and no match yields an empty string.
                return string.Join(Environment.NewLine, warnings);
            }
        }

        public bool IsInLoadFeeder
        {
            get => m_IsInLoadFeeder;
            set => SetAndNotify(ref m_IsInLoadFeeder, value);
        }

        public virtual IFuseConfigurator FuseBaseUnitConfigurator { get; private set; }
        public virtual IFuseHolderConfigurator FuseHolderConfigurator { get; private set; }
        public object SelectedConfigurator => GetSelectedConfigurator();

        /// <summary>
        /// The fuse flag is checked first, so it wins if both flags are true. Returns null when
        /// neither configurator is open.
        /// </summary>
        private object GetSelectedConfigurator()
        {
            if (IsFuseSelected)
            {
                return FuseBaseUnitConfigurator;
            }
            if (IsFuseHolderSelected)
            {
                return FuseHolderConfigurator;
            }
            return null;
        }

        /// <summary>
        /// Requires a selected fuse. Outside a feeder the button always shows, while inside one the
        /// associated load must exist and must not be a directly switched motor. Reading this needs
        /// Initialize to have run, since it dereferences FuseBaseUnitConfigurator.
        /// </summary>
        public bool ShowFuseEditButton =>
            FuseBaseUnitConfigurator.SelectedFuse != null &&
            (Feeder == null ||
             (Feeder.AssociatedLoad != null &&
              Feeder.AssociatedLoad.LoadType != CpdElectricalLoadType.MotorDirectlySwitched));

        public bool ShowFuseHolderButton => SelectedFuseHolderArticle != null || AreFuseHoldersPossible;
        /// <summary>
        /// Before Initialize the configurator is null and this reports true; afterwards it is true
        /// only when at least one possible holder is listed. An already selected holder keeps
        /// ShowFuseHolderButton true even with zero possible holders.
        /// </summary>
        public bool AreFuseHoldersPossible => FuseHolderConfigurator?.PossibleFuseHolders.Any() ?? true;

        /// <summary>
        /// These virtual factories let a subclass supply other configurators, and Initialize calls
        /// each of them once.
        /// </summary>
        public virtual IFuseHolderConfigurator CreateFuseHolderConfigurator()
        {
            return new FuseHolderConfigViewModel(m_FuseHolderCreator, m_IecFuseSelector);
        }

        public virtual IFuseConfigurator CreateFuseBaseUnitConfigurator()
        {
            return new FuseBaseUnitConfigViewModel(m_IecFuseSelector);
        }

        /// <summary>
        /// Each command is created on first read and then reused.
        /// </summary>
        public ICommand AddFuseCommand => m_AddFuseCommand ?? (m_AddFuseCommand = new DelegateCommand(AddFuse));
        public ICommand AddFuseHolderCommand => m_AddFuseHolderCommand ?? (m_AddFuseHolderCommand = new DelegateCommand(AddFuseHolder));
        public ICommand RemoveFuseCommand => m_RemoveFuseCommand ?? (m_RemoveFuseCommand = new DelegateCommand(RemoveFuse));
        public ICommand RemoveFuseHolderCommand => m_RemoveFuseHolderCommand ?? (m_RemoveFuseHolderCommand = new DelegateCommand(RemoveFuseHolder));

        public ICommand OpenArticlePopupCommand =>
            m_OpenArticlePopup ?? (m_OpenArticlePopup = new DelegateCommand<IReadOnlyArticle>(OpenArticlePopup));

        public ICommand CloseCurrentConfiguratorCommand =>
            m_CloseCurrentConfiguratorCommand ?? (m_CloseCurrentConfiguratorCommand =
                new DelegateCommand(CloseCurrentConfigurator));

        /// <summary>
        /// The base receives the current culture and the session storage; if services is null, both
        /// base arguments are null.
        /// </summary>
        public FuseIecConfigureViewModel(IReadOnlyDevice fuseDevice, ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironment, IIecFuseSelector iecFuseSelector, IFuseHolderCreator fuseHolderCreator,
            ICpdStatistics statistics, IPluginCommandFactory pluginCommandFactory) : base(services?.Backend
            .CultureProvider?.GetCurrentCulture(), services?.Backend.SessionStorage)
        {
            m_FuseDevice = fuseDevice;
            m_Services = services;
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_IecFuseSelector = iecFuseSelector;
            m_FuseHolderCreator = fuseHolderCreator;
            m_Statistics = statistics;
            m_PluginCommandFactory = pluginCommandFactory;
        }

        public override void Initialize()
        {
            // The configurators must exist before Setup uses them, and the handlers are attached
            // afterwards, so any selection events raised during Setup reach no handler here.
            FuseBaseUnitConfigurator = CreateFuseBaseUnitConfigurator();
            FuseHolderConfigurator = CreateFuseHolderConfigurator();
            Setup();
            FuseBaseUnitConfigurator.FuseSelected += OnFuseBaseUnitConfiguratorFuseSelected;
            FuseHolderConfigurator.MlfbSelected += OnFuseHolderConfiguratorMlfbSelected;
        }

        public void OnStatusChanged()
        {
            OnPropertyChanged(nameof(FuseHolderWarningMessage));
        }

        public void Update()
        {
            Setup();
            // If no fuseholder is possible after fuse update, close the fuseholder configurator
            if (!ShowFuseHolderButton)
            {
                IsFuseHolderSelected = false;
            }
        }

        private void Setup()
        {
            // Feeder and infeed are looked up in the parent of the device's group. When there is
            // no such parent, the previous Feeder, Infeed and IsInLoadFeeder values are kept.
            var intoSection = m_FuseDevice.GetGroup()?.GetParent();
            if (intoSection != null)
            {
                // Only the first feeder and the first infeed of that section are used.
                Feeder = m_MainCircuitEnvironment.GetFeeders(intoSection).FirstOrDefault();
                IsInLoadFeeder = Feeder != null;
                Infeed = m_MainCircuitEnvironment.GetInfeeds(intoSection).FirstOrDefault();
            }

            SelectedFuseArticle = GetFuseArticle();
            SelectedFuseHolderArticle = GetFuseHolderArticle();
            // Saved filter choices are stored on the device as serialized string dictionaries
            // under FilterValues plus a suffix, and a missing property gives null filters.
            var filterValuesBaseUnit =
                m_FuseDevice.GetProperty(Constants.FilterValues + "Fuse") is { } filterValuesBaseUnitProperty
                    ? Serializer.Instance.Deserialize<Dictionary<string, string>>(filterValuesBaseUnitProperty)
                    : null;
            var intitialMlfb = m_FuseDevice.GetProperty(Constants.InitialMlfbKey);
            // MlfbResults holds a semicolon-separated list, so "A;B" gives two entries; a missing
            // property gives an empty array.
            var mlfbs = m_FuseDevice.GetProperty(Constants.MlfbResults)?.Split(';') ?? Array.Empty<string>();
            var filterValuesFuseHolder =
                m_FuseDevice.GetProperty(Constants.FilterValues + "FuseHolder") is { } filterValuesFuseHolderProperty
                    ? Serializer.Instance.Deserialize<Dictionary<string, string>>(filterValuesFuseHolderProperty)
                    : null;

            FuseBaseUnitConfigurator.SelectFuseFromArticle(SelectedFuseArticle);
            FuseBaseUnitConfigurator.SetFilters(filterValuesBaseUnit, Feeder, intitialMlfb, mlfbs);
            // The holder configurator learns the fuse before its own holder and filters are
            // applied. Its filters use the feeder and the infeed's IkMax, which is null when there
            // is no infeed.
            FuseHolderConfigurator.OnFuseSelected(SelectedFuseArticle);
            FuseHolderConfigurator.SelectFuseHolderFromArticle(SelectedFuseHolderArticle);
            FuseHolderConfigurator.SetFilters(filterValuesFuseHolder, Feeder, Infeed?.IkMax);
            OnPropertyChanged(nameof(ShowFuseEditButton));
            OnPropertyChanged(nameof(ShowFuseHolderButton));
            OnPropertyChanged(nameof(AreFuseHoldersPossible));
            OnPropertyChanged(nameof(FuseHolderWarningMessage));
        }

        private IReadOnlyArticle GetFuseHolderArticle()
        {
            var fuseHolderContainer = m_FuseDevice.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey);
            // The holder is the first article in the fuse holder accessory container whose
            // AccessoryType property equals the FuseHolder enum name, and null if that container
            // is absent.
            return fuseHolderContainer?.GetArticles().FirstOrDefault(a => a.GetProperty("AccessoryType") == AccessoryType.FuseHolder.ToString());
        }

        private IReadOnlyArticle GetFuseArticle()
        {
            // The fuse is the first article whose ArticleMainModuleKey property is a true string.
            return m_FuseDevice.GetArticles().FirstOrDefault(a => a.GetProperty(Constants.ArticleMainModuleKey).IsTrueString());
        }

        private void OnFuseBaseUnitConfiguratorFuseSelected(object sender,
            ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)> e)
        {
            // The device is rewritten only when the chosen MLFB or count differs from the current
            // fuse article; for example, the same MLFB with count 3 instead of 1 still triggers a
            // rewrite.
            if (SelectedFuseArticle?.Mlfb != e.SelectedElement.Fuse?.Mlfb ||
                SelectedFuseArticle?.Count != e.SelectedElement.Count)
            {
                // The lambda runs inside a plugin command named "FuseSelected" that supplies the
                // graph, and Execute(null) runs it immediately.
                m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
                {
                    var device = graph.GetWriter(m_FuseDevice);

                    var fuseArticle = GetFuseArticle();
                    if (fuseArticle != null)
                    {
                        // The old main-module article is removed and a new one is created, flagged
                        // as main module and given the chosen count; the device size is then set
                        // from the fuse.
                        device.Remove(fuseArticle);
                    }

                    var article = device.CreateArticle(e.SelectedElement.Fuse.Mlfb);
                    article.SetProperty(Constants.ArticleMainModuleKey, bool.TrueString);
                    article.Count = e.SelectedElement.Count;
                    SelectedFuseArticle = article;
                    device.SetProperty(Constants.DeviceSize, e.SelectedElement.Fuse.Size);

                    var filters = FuseBaseUnitConfigurator.GetAllFilters();
                    device.SetProperty(Constants.FilterValues + "Fuse",
                        Serializer.Instance.Serialize<IReadOnlyDictionary<string, string>>(filters));

                    // The validation regex is overwritten only when one is already set, and it is
                    // then pinned to exactly the new MLFB.
                    if (!string.IsNullOrEmpty(device.GetProperty(Constants.MlfbValidationRegexKey)))
                    {
                        device.SetProperty(Constants.MlfbValidationRegexKey, $"^{e.SelectedElement.Fuse.Mlfb}$");
                    }

                    // An existing holder is created again with the new fuse count. The selected
                    // holder becomes the first created article, or null if none was created.
                    if (SelectedFuseHolderArticle != null)
                    {
                        var creationResult = m_FuseHolderCreator.CreateAccessoryFromMlfb(m_FuseDevice, SelectedFuseHolderArticle.Mlfb, article.Count, graph);
                        SelectedFuseHolderArticle = creationResult.CreatedArticles.FirstOrDefault();
                    }
                }, "FuseSelected").Execute(null);

                // This runs after the command, so the holder configurator sees the newly created
                // fuse article.
                FuseHolderConfigurator?.OnFuseSelected(SelectedFuseArticle);
                OnPropertyChanged(nameof(ShowFuseEditButton));
                OnPropertyChanged(nameof(ShowFuseHolderButton));
                OnPropertyChanged(nameof(AreFuseHoldersPossible));
            }
        }

        private void OnFuseHolderConfiguratorMlfbSelected(object sender, ElementSelectedEventArgs<string> e)
        {
            if (SelectedFuseHolderArticle?.Mlfb != e.SelectedElement)
            {
                m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
                {
                    // The holder quantity follows the fuse count, and is 0 when no fuse is
                    // selected.
                    int count = SelectedFuseArticle?.Count ?? 0;
                    var creationResult =
                        m_FuseHolderCreator.CreateAccessoryFromMlfb(m_FuseDevice, e.SelectedElement, count, graph);
                    SelectedFuseHolderArticle = creationResult.CreatedArticles.FirstOrDefault();

                    IDevice deviceWriter = graph.GetWriter(m_FuseDevice);
                    var filterValuesFuseHolder = FuseHolderConfigurator.GetAllFilters();
                    deviceWriter.SetProperty(Constants.FilterValues + "FuseHolder",
                        Serializer.Instance.Serialize<IReadOnlyDictionary<string, string>>(
                            filterValuesFuseHolder));
                    // Statistics are recorded only when a created article has an MLFB.
                    if (SelectedFuseHolderArticle?.Mlfb != null)
                    {
                        m_Statistics.RecordUserAddedAccessories(AccessoryType.FuseHolder,
                            SelectedFuseHolderArticle.Mlfb.Yield());
                    }
                }, "AccessoryCreated").Execute(null);
            }
        }

        private void AddFuseHolder()
        {
            IsFuseHolderSelected = true;
        }

        private void RemoveFuseHolder()
        {
            m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
            {
                // Inside a feeder, the holder creator deletes the accessories through a feeder
                // model; otherwise only the holder article found on the device is removed.
                if (Feeder != null)
                {
                    m_FuseHolderCreator.DeleteAccessories(new FeederCommonModel(Feeder), graph);
                }
                else
                {
                    var article = GetFuseHolderArticle();
                    if (article != null)
                    {
                        graph.GetWriter(m_FuseDevice).Remove(article);
                    }
                }
                m_Statistics.RecordUserRemovedAccessories(AccessoryType.FuseHolder);
                IsFuseHolderSelected = false;
            }, "AccessoryRemoved").Execute(null);
            // The local state is cleared after the command, so SelectedFuseHolderArticle is null
            // whether or not an article was found.
            SelectedFuseHolderArticle = null;
            FuseHolderConfigurator?.OnFuseHolderRemoved();
            OnPropertyChanged(nameof(ShowFuseHolderButton)); 
            OnPropertyChanged(nameof(AreFuseHoldersPossible));
        }

        private void AddFuse()
        {
            IsFuseSelected = true;
        }

        private void RemoveFuse()
        {
            m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
            {
                var fuseArticle = GetFuseArticle();
                if (fuseArticle != null)
                {
                    graph.GetWriter(m_FuseDevice).Remove(fuseArticle);
                }
                IsFuseSelected = false;
            }, "AccessoryRemoved").Execute(null);
            // After removal, the fuse configurator is reset and the holder configurator is told
            // there is no fuse by passing null.
            SelectedFuseArticle = null;
            FuseBaseUnitConfigurator?.OnFuseRemoved();
            FuseHolderConfigurator?.OnFuseSelected(null);
            OnPropertyChanged(nameof(ShowFuseEditButton));
            OnPropertyChanged(nameof(ShowFuseHolderButton));
            OnPropertyChanged(nameof(AreFuseHoldersPossible));
        }

        private void OpenArticlePopup(IReadOnlyArticle article)
        {
            // Articles that are null or have no MLFB are ignored, and details are shown with no
            // footer button.
            if (article != null && article.Mlfb != null)
            {
                m_Services.Platform.PopupService.ShowArticleDetails(article.Mlfb, ArticleDetailsFooterButton.None);
            }
        }

        private void CloseCurrentConfigurator()
        {
            IsFuseSelected = false;
            IsFuseHolderSelected = false;
        }

        protected override void Dispose(bool disposing)
        {
            // The handlers are detached only when disposing is true, after the base disposal; the
            // null checks cover disposal before Initialize.
            base.Dispose(disposing);
            
            if (disposing)
            {
                if (FuseBaseUnitConfigurator != null)
                {
                    FuseBaseUnitConfigurator.FuseSelected -= OnFuseBaseUnitConfiguratorFuseSelected;
                }

                if (FuseHolderConfigurator != null)
                {
                    FuseHolderConfigurator.MlfbSelected -= OnFuseHolderConfiguratorMlfbSelected;
                }
            }
        }
    }
}
