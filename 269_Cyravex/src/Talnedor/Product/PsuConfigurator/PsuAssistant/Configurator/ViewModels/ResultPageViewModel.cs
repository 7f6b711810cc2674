using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels
{
    /// <summary>
    /// The <see cref="ResultPageViewModel"/> handles and provides all data for the user selection result page.
    /// </summary>
    internal class ResultPageViewModel : PsuPageViewModel
    {
        private readonly PowerSupplyDeviceCreator _deviceCreator;
        private IPowerSupplyArticleList _previewPowerSupply;

        /// <summary>
        /// Constructs the result view model.
        /// </summary>
        /// <param name="core">The configurator core.</param>
        /// <param name="compositionModel">The result page composition model.</param>
        /// <param name="deviceCreator">The device creator that is used to generate the articles to display from the campaign.</param>
        public ResultPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            PowerSupplyDeviceCreator deviceCreator) : base(core, compositionModel, "PsuAssistant", null)
        {
            //Preview device creator
            _deviceCreator = deviceCreator;
            // Takes whatever result the creator already holds, so the page has data to show before
            // it is first selected.
            _previewPowerSupply = deviceCreator.Result;

            FinishConfigCommand = new DelegateCommand(OnFinishConfigExecute);
        }

        //force display of result page even if composition has no errors
        public override bool DisableIfInvisible => false;

        /// <summary>
        /// Command to move to result page if configuration is finished.
        /// </summary>
        public DelegateCommand FinishConfigCommand { get; }

        /// <summary>
        /// Each property is rebuilt from the current preview every time it is read, so these always
        /// reflect the last calculation.
        /// </summary>
        public IEnumerable<ResultPageArticleViewModel> PowerFailureBridgingArticles => GetPowerFailureBridgingArticles();
        public ResultPageArticleViewModel PowerSupply => GetPowerSupply();
        public ResultPageArticleViewModel RedundancyArticle => GetRedundancyArticle();
        public IEnumerable<ResultPageArticleViewModel> SelectiveHedgingArticles => GetSelectiveHedgingArticles();

        /// <summary>
        /// Calculate the power supply result from the current user selection
        /// </summary>
        private void CalculatePowerSupplyConfigurationFromUserSelection()
        {
            //use preview device creator
            _deviceCreator.CreateFromUserSelection(Core.Model);
            // The creator replaces its result on each run, so the reference has to be fetched
            // again after CreateFromUserSelection.
            _previewPowerSupply = _deviceCreator.Result;
        }

        /// <summary>
        /// Sub-articles are flattened breadth-first together with their parents and then counted
        /// per order number, e.g. two bridging modules with the same number give one row with count
        /// 2. Rows carry a new Article built from the number only.
        /// </summary>
        private IEnumerable<ResultPageArticleViewModel> GetPowerFailureBridgingArticles() =>
            _previewPowerSupply.PowerFailureBridgingArticles
                .BreadthFlatten(article => _previewPowerSupply.GetSubArticles<Article>(article))
                .GroupBy(article => article.Mlfb)
                .Select(article => new ResultPageArticleViewModel(new Article(article.Key), article.Count()));

        private ResultPageArticleViewModel GetPowerSupply()
        {
            List<Article> powerSupplyList = _previewPowerSupply.PowerSupplyArticles.ToList();
            // Assumes all power supply entries are the same article; the first one is shown with
            // the total count. Returns null when there are none.
            return powerSupplyList.Any() ? new ResultPageArticleViewModel(powerSupplyList.FirstOrDefault(), powerSupplyList.Count) : null;
        }

        private ResultPageArticleViewModel GetRedundancyArticle()
        {
            List<Article> redundancyArticles = _previewPowerSupply.RedundancyArticles.ToList();
            // Same rule as for the power supply: the first article with the total count, or null
            // when the list is empty.
            return redundancyArticles.Any()
                ? new ResultPageArticleViewModel(redundancyArticles.FirstOrDefault(), redundancyArticles.Count)
                : null;
        }

        /// <summary>
        /// Selectivity articles are grouped by order number only, without sub-articles.
        /// </summary>
        private IEnumerable<ResultPageArticleViewModel> GetSelectiveHedgingArticles() => _previewPowerSupply.SelectivityArticles.GroupBy(static article => article.Mlfb)
                .Select(static article => new ResultPageArticleViewModel(new Article(article.Key), article.Count()));

        /// <summary>
        /// Calculates the power supply result, passes it to solution graph and triggers the finish configuration
        /// </summary>
        private void OnFinishConfigExecute()
        {
            // Applies the creator's current result, i.e. the last preview calculated when the page
            // was selected, before notifying listeners.
            _deviceCreator.PlugResultIntoSolutionGraph();
            FinishConfigurationAction?.Invoke();
        }

        /// <summary>
        /// Recalculates only when the page becomes selected, not when it is deselected, so the
        /// preview follows the selections made on the other pages.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            if (IsSelected)
            {
                CalculatePowerSupplyConfigurationFromUserSelection();
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Only PowerSupply is notified here; the other result properties are not raised by
            // this override.
            OnPropertyChanged(nameof(PowerSupply));
        }

        /// <summary>
        /// Occurs when the configuration is finished
        /// Manually triggered by the view model
        /// Should be passed back to the page factory
        /// </summary>
        public event Action FinishConfigurationAction;
    }
}
