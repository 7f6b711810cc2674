/*
 * Shows a technical comparison of the articles offered by one article option, and turns a pick in
 * that comparison into the close request for the TechnicalCompare info type. The constructor
 * checks the option and then calls Refresh. Refresh disposes any previous compare area and asks
 * the wizard service for a new one. It fills that area with the names of the visible articles that
 * carry a value, and only then creates the close command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Services;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels.AdditionalInformations
{
    public class TechnicalCompareWrapperViewModel : ViewModelBase
    {
        readonly ConfigurationWizardModel _configurationWizardModel;

        readonly OptionViewModel _articleOptionViewModel;

        ITechnicalCompareArea _compareArea;

        public TechnicalCompareWrapperViewModel(ConfigurationWizardModel configurationWizardModel, object information)
        {
            _configurationWizardModel = configurationWizardModel;
            var optionViewModel = information as OptionViewModel;
            if (optionViewModel == null)
            {
                throw new ConfigurationWizardException("No information available to display");
            }

            // Only options of type "Article" are accepted, the same type OptionViewModel requires
            // before it enables its compare command.
            if (optionViewModel.OptionType != "Article")
            {
                throw new ConfigurationWizardException("the option has no relation to articles.");
            }

            _articleOptionViewModel = optionViewModel;

            Refresh();
        }

        public DelegateCommand CloseTechnicalCompareCommand { get; set; }

        public ITechnicalCompareArea CompareArea
        {
            get => _compareArea;
            set
            {
                _compareArea = value;
                RaisePropertyChanged("CompareArea");
            }
        }

        /// <summary>
        /// Maps the name handed back by the compare area to the list entry with the same
        /// OptionInternalName; when none matches, null is passed along with the close request.
        /// </summary>
        void ArticleSelectedAction(string selectedMlfb)
        {
            var articleValue =
                _articleOptionViewModel.OptionListValues.FirstOrDefault(olv => olv.OptionInternalName == selectedMlfb);
            ConfigurationWizardHelper.RaiseCloseAdditionalInfo(
                ConfigurationWizardConstants.AdditionalInfoTypes.TechnicalCompare, articleValue);
        }

        void CleanUp()
        {
            CompareArea?.Dispose();
            CompareArea = null;
            CloseTechnicalCompareCommand = null;
        }

        void DefineCompareArea()
        {
            CleanUp();

            // The area is requested as not editable, with ArticleSelectedAction as its selection
            // callback; TaskScheduler.FromCurrentSynchronizationContext throws when the calling
            // thread has no synchronization context, so Refresh must run on a thread that has one.
            CompareArea = _configurationWizardModel.ConfigurationWizardService.GetTechnicalCompareArea(true,
                new object[] { TaskScheduler.FromCurrentSynchronizationContext(), TechnicalCompareOptions.NotEditable },
                ArticleSelectedAction);
        }

        public override void Dispose()
        {
            base.Dispose();

            // The compare area is disposed and the close command dropped after the base disposal
            // has run.
            CleanUp();
        }

        IEnumerable<string> GetAllArticles()
        {
            // Every list entry must be an ArticleValueViewModel, otherwise the whole refresh stops
            // with an exception.
            if (!_articleOptionViewModel.OptionListValues.All(optionValue => optionValue is ArticleValueViewModel))
            {
                throw new ConfigurationWizardException("Some non-ArticleValueViewModel found.");
            }

            // The query is lazy and is materialised once by ToList in Refresh; entries whose value
            // is null, such as an empty item, and entries the helper reports as not visible are
            // left out.
            return _articleOptionViewModel.OptionListValues.Where(value => value?.GetValue() != null)
                .OfType<ArticleValueViewModel>()
                .Where(vm => ConfigurationWizardHelper.GetVisibleStatus(vm.ArticleOptionValue))
                .Select(vm => vm.OptionInternalName);
        }

        void OnCloseTechnicalCompareCommandExecute()
        {
            ConfigurationWizardHelper.RaiseCloseAdditionalInfo(
                ConfigurationWizardConstants.AdditionalInfoTypes.TechnicalCompare);
        }

        public override void Refresh()
        {
            base.Refresh();

            DefineCompareArea();

            // If the service returns no compare area, the method stops before creating the close
            // command, so CloseTechnicalCompareCommand stays null.
            if (CompareArea == null)
            {
                return;
            }

            var selectedItems = GetAllArticles();

            // All collected article names go in the first list; the second list is always passed
            // empty.
            CompareArea.Refresh(selectedItems.ToList(), new List<string>());

            RegisterCommands();
        }

        void RegisterCommands()
        {
            CloseTechnicalCompareCommand = new DelegateCommand(OnCloseTechnicalCompareCommandExecute);
        }
    }
}
