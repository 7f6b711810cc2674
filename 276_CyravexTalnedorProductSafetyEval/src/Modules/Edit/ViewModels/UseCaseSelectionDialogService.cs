/*
 * Lets the user choose a use case from a catalog popup of VDMA variants and returns it. GetUseCase
 * builds the catalog root from a catalog model over the given collection plus the candidate use
 * cases, function and article, shows it centered with ShowCatalog and reads the result straight
 * afterwards.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    public class UseCaseSelectionDialogService : IUseCaseSelectionDialogService
    {
        private readonly ILocalization _localization;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly IFileExchange _fileExchange;
        private readonly IPluginPopupService _popupService;

        public UseCaseSelectionDialogService(ILocalization localization, ITranslatorFactory translatorFactory,
            IFileExchange fileExchange, IPluginPopupService popupService)
        {
            _localization = localization;
            _translatorFactory = translatorFactory;
            _fileExchange = fileExchange;
            _popupService = popupService;
        }

        public UseCase GetUseCase(Group group, IVdmaCollection vdmaCollection, List<UseCase> useCases, Function function, IReadOnlyArticle article)
        {
            // The catalog model gets both the collection's BuiltIn part and the whole collection.
            var init = new VdmaVariantsRoot(
                new VdmaCatalogModel(_localization, vdmaCollection.BuiltIn, vdmaCollection, _translatorFactory, _fileExchange),
                useCases, function, article);

            var popupDefinition = new CatalogPopupDefinition
            {
                HeaderButtons = PopupHeaderButtons.Close,
                HeaderId = "SafetyEvaluation.Variants.Title",
                CloseCommand = new DelegateCommand(() =>
                {
                }),
                Position = PopupPosition.Center,
                Size = PopupSize.Default,
                Root = init
            };

            var result = _popupService.ShowCatalog(popupDefinition);
            // Selections may hold items of other types, so only VdmaVariantItem entries count; the
            // first one's UseCase is returned, or null when none was selected.
            return result.Selections.Select(s => s.Item).OfType<VdmaVariantItem>().FirstOrDefault()?.UseCase;
        }
    }
}
