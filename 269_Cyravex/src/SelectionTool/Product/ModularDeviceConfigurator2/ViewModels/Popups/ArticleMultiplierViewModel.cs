/*
 * Turns the selected catalog articles into a count per item for multiplying the configuration. The
 * user enters either a plain article count or a required connection-point total. Setting one
 * through its property resets the other to zero via SwitchMultiplierValues, so at most one of them
 * is nonzero. Refresh, which also runs whenever the core's selected catalog items change, keeps
 * only articles and updates CanUseConnectionPointCounter and the start command. Starting maps each
 * item to its count and passes that dictionary as the popup's close result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Shared.Units;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    /// <summary>
    /// The view model for multiplying the selected configuration.
    /// </summary>
    public class ArticleMultiplierViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Mutually exclusive with _connectionPointCount once set through the properties.
        /// </summary>
        private int _articleCount;
        private int _connectionPointCount;
        /// <summary>
        /// Article-only items from the last list passed to Refresh; null until then and after
        /// Dispose.
        /// </summary>
        private IList<CatalogItem> _currentCatalogItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleMultiplierViewModel"/> class.
        /// </summary>
        /// <param name="core">The core.</param>
        public ArticleMultiplierViewModel(ConfiguratorCore core) : base(core, PopupTypes.ArticleMultiplier)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the device count.
        /// </summary>
        /// <value>
        /// The device count.
        /// </value>
        public int ArticleCount
        {
            get { return _articleCount; }
            set
            {
                _articleCount = value;
                RaisePropertyChanged("ArticleCount");
                // Zero is passed for the connection points, so a positive article count resets
                // them. For example, setting 3 calls Switch(3,0), which sets ConnectionPointCount
                // to 0, which runs Switch(0,0) and only refreshes the command.
                SwitchMultiplierValues(_articleCount, 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can use input output count.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can use input output count; otherwise, <c>false</c>.
        /// </value>
        public bool CanUseConnectionPointCounter
        {
            get
            {
                if (_currentCatalogItems == null)
                {
                    return false;
                }

                // True when any group name returned for the items' Mlfbs is a signal-module group
                // or "PowerOutputModule".
                var articleGroups = ServiceHelper.GroupService.GetIntersectGroupNames(_currentCatalogItems.Select(item => item.Mlfb).ToArray());
                return articleGroups.Any(articleGroup =>
                    ArticleProperties.Values.ArticleGroup.SignalModules.Contains(articleGroup)
                    || "PowerOutputModule" == articleGroup
                );
            }
        }

        /// <summary>
        /// Gets or sets the connection point count.
        /// </summary>
        /// <value>
        /// The connection point count.
        /// </value>
        public int ConnectionPointCount
        {
            get { return _connectionPointCount; }
            set
            {
                _connectionPointCount = value;
                RaisePropertyChanged("ConnectionPointCount");
                SwitchMultiplierValues(0, _connectionPointCount);
            }
        }

        /// <summary>
        /// Gets or sets the start multiplier command.
        /// </summary>
        /// <value>
        /// The start multiplier command.
        /// </value>
        public DelegateCommand StartMultiplierCommand { get; set; }

        #endregion

        #region Methods

        public override void Dispose()
        {
            base.Dispose();
            // Resetting through the setters also raises change notifications and refreshes the
            // command.
            ConnectionPointCount = 0;
            ArticleCount = 0;
            _currentCatalogItems = null;
        }

        private int GetArticleConnectionPointsCount(string mlfb)
        {
            // The sum starts as a zero numeric value; a null or empty Mlfb returns 0.
            ValueWithUnit inputOutputCount = Cyravex.Shared.Units.ValueWithUnit.Create("0", Unit.Number, null);

            if (string.IsNullOrEmpty(mlfb))
            {
                return inputOutputCount.AsInt();
            }

            // Digital and analog input and output counts are summed. For example, 8 DI + 8 DO + 0
            // AI + 0 AO gives 16.
            var digitalInputs = ServiceHelper.ProductService.GetArticlePropertyValue(mlfb, "DigitalInputCount");
            inputOutputCount += digitalInputs;

            var digitalOutputs = ServiceHelper.ProductService.GetArticlePropertyValue(mlfb, "DigitalOutputCount");
            inputOutputCount += digitalOutputs;

            var analogInput = ServiceHelper.ProductService.GetArticlePropertyValue(mlfb, "AnalogInputCount");
            inputOutputCount += analogInput;

            var analogOutput = ServiceHelper.ProductService.GetArticlePropertyValue(mlfb, "AnalogOutputCount");
            inputOutputCount += analogOutput;

            return inputOutputCount.AsInt();
        }

        private int GetMultiplierCount(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return 0;
            }

            // A positive article count applies unchanged to every item.
            if (ArticleCount > 0)
            {
                return ArticleCount;
            }

            if (ConnectionPointCount > 0)
            {
                var connectionPointCount = GetArticleConnectionPointsCount(mlfb);
                // The required total is divided by the item's own connection points and rounded
                // up. For example, 20 needed with 16 per article gives ceil(1.25) = 2.
                return (int)Math.Ceiling(Convert.ToDouble(ConnectionPointCount) / Convert.ToDouble(connectionPointCount));
            }
            return 0;
        }

        private void OnClatalogItemChanged(IEnumerable<CatalogItem> catalogItems)
        {
            Refresh(catalogItems);
        }

        private bool OnStartMultiplierCommandCanExecute()
        {
            // Enabled only with stored articles and a nonzero count.
            if (_currentCatalogItems == null || !_currentCatalogItems.Any())
            {
                return false;
            }

            if (ArticleCount == 0 && ConnectionPointCount == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Because this is async void, failures are logged here instead of escaping.
        /// </summary>
        private async void OnStartMultiplierCommandExecute()
        {
            try
            {
                if (_currentCatalogItems == null)
                {
                    return;
                }

                // Items are the dictionary keys. A repeated item makes ToDictionary throw, which
                // is logged, and the popup stays open.
                var multipliers = _currentCatalogItems.ToDictionary(catalogItem => catalogItem, catalogItem => GetMultiplierCount(catalogItem.Mlfb));

                var closePopup = ClosePopupCommand?.Execute(multipliers);
                if (closePopup != null)
                {
                    await closePopup;
                }
            }
            catch (Exception e)
            {
                GLog.Error(e);
            }
        }

        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);

            var arg = additionalInfos as IList<CatalogItem>;
            // Non-list input keeps the previously stored items.
            if (arg == null)
            {
                return;
            }

            _currentCatalogItems = arg.Where(item => item.IsArticle).ToList();
            // The computed property depends on the stored items, so the view is told to re-read
            // it.
            RaisePropertyChanged("CanUseConnectionPointCounter");

            RefreshCommand();
        }

        internal override void RefreshCommand()
        {
            base.RefreshCommand();

            StartMultiplierCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            StartMultiplierCommand = new DelegateCommand(
                OnStartMultiplierCommandExecute,
                OnStartMultiplierCommandCanExecute);
        }

        internal override void RegistEvents()
        {
            base.RegistEvents();

            // Catalog selection changes refresh the popup. This is undone in UnregistEvents.
            Core.SelectedCatalogItemsChanged += OnClatalogItemChanged;
        }

        private void SwitchMultiplierValues(int articleCount, int connectionPointCount)
        {
            // Both counts positive at once throws. The setters always pass zero for one side, so
            // they never reach this.
            if (articleCount > 0 && connectionPointCount > 0)
            {
                throw new ModularDeviceConfiguratorException(
                    $"The value of 'articleCount' ({articleCount}) and 'connectionPointCount' ({connectionPointCount}) can not be simultaneously equal to 0.");
            }
            // The other count is reset only when this one is positive, which keeps the mutual
            // reset from looping.
            if (articleCount > 0)
            {
                ConnectionPointCount = 0;
            }
            else if (connectionPointCount > 0)
            {
                ArticleCount = 0;
            }

            RefreshCommand();
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            StartMultiplierCommand = null;
        }

        internal override void UnregistEvents()
        {
            base.UnregistEvents();

            Core.SelectedCatalogItemsChanged -= OnClatalogItemChanged;
        }

        #endregion
    }
}
