/*
 * Builds the order-list description texts for control-unit articles, chosen by article type. A
 * primary product gets a translated format filled with the unit's series name, name and selected
 * communication option. An additional product gets the article text of the matching secondary
 * order number. A terminal module gets its translated product description from the database. The
 * first two paths share GetControlUnitConfiguration, which requests a configuration synchronously
 * without user input. Failed lookups mostly give an empty string, but the additional-product path
 * returns null when nothing matches.
 */
using Shared.Common.Infrastructure.PropertyNames.ControlUnit;
using System.Globalization;
using System.Linq;

using Desktop.Common.Infrastructure.Commons.SerializationHelper;

using Cyravex.Plugin;

using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public static class ControlUnitOrderListHelper
    {
        public static string GetArticleDescriptionForControlUnit(ArticleType articleType, IProject project, IReadOnlyArticle article,
            string articleOrderNumber, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            ISizerGlobalization sizerGlobalization, IControlUnitConfigFactory controlUnitConfigFactory,
            IControlUnitConfigInputBuilderFactory configInputBuilderFactory, IDBAdapterForControlElectronics dbAdapterForControlElectronics)
        {
            // Only primary and additional products are handled; every other article type gets an
            // empty string.
            switch (articleType)
            {
                case ArticleType.PrimaryProduct:
                    return GetArticleDescriptionForControlUnit(project, article, sizerGlobalization, getConfiguration, configInputBuilderFactory, dbAdapterForControlElectronics);

                case ArticleType.AdditionalProduct:
                    return GetArticleDescriptionForAdditionalProduct(project, article, articleOrderNumber, getConfiguration, configInputBuilderFactory, sizerGlobalization.GetCurrentCulture());
         
                default:
                    return string.Empty;
            }
        }

        private static string GetArticleDescriptionForControlUnit(IProject project, IReadOnlyArticle article,
                ISizerGlobalization sizerGlobalization, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
                IControlUnitConfigInputBuilderFactory configInputBuilderFactory, IDBAdapterForControlElectronics dbAdapterForControlElectronics)
        {
            // The control unit id is read from the article's serialized device; a null article
            // passes a null device.
            int? controlUnitId = SerializationHelperCommons.RestoreInt(article?.GetDevice(), ControlUnitGraphPropertyNames.ControlUnitId);
            if (controlUnitId == null)
            {
                return string.Empty;
            }

            // The cast is valid because the null case has already returned.
            ControlUnitData cu = dbAdapterForControlElectronics.GetControlUnitDataById((int)controlUnitId);
            if (cu == null)
            {
                return string.Empty;
            }

            CultureInfo culture = sizerGlobalization.GetCurrentCulture();
            // Takes the first option collection, finds the option with id "Communication" and
            // reads the id of its selected value. If any step along the chain is null, the result
            // is null.
            string cuCommunicationPortName = GetControlUnitConfiguration(project, article, getConfiguration, configInputBuilderFactory, culture)
                ?.OptionCollectionList?.FirstOrDefault()
                ?.OptionList?.FirstOrDefault(x => x.OptionId == "Communication")?.Selected.Id;

            // The arguments are series name, name and port name, in that order. Which of them
            // appear, and where, is set by the translated template.
            return string.Format(sizerGlobalization.GetTranslatedText("ID_CU_Orderlist_Format", culture, true), cu.SeriesName, cu.Name, cuCommunicationPortName ?? string.Empty);
        }

        private static string GetArticleDescriptionForAdditionalProduct(IProject project, IReadOnlyArticle article, string articleOrderNumber,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IControlUnitConfigInputBuilderFactory configInputBuilderFactory,
            CultureInfo cultureInfo)
        {
            // Runs the given order number through ArticleWithQuantity.RemoveHyphens, then compares
            // it with Equals to each secondary order number. The first match's ArticleText is
            // returned, or null when nothing matches.
            return GetControlUnitConfiguration(project, article, getConfiguration, configInputBuilderFactory, cultureInfo)
                ?.OrderNumbers?.SecondaryOrderNumbers?.FirstOrDefault(a => a.OrderNumber.Equals(ArticleWithQuantity.RemoveHyphens(articleOrderNumber)))
                ?.ArticleText;
        }

        private static Siemens.Sizer.ConfigurationEngineInterface.IConfiguration GetControlUnitConfiguration(IProject project, IReadOnlyArticle article, 
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IControlUnitConfigInputBuilderFactory configInputBuilderFactory,
            CultureInfo cultureInfo)
        {
            // The control unit is found by the id of the article's device. A missing project,
            // article, device or unit gives a null adapter, so a null id is passed on to the
            // builder.
            IControlUnitAdapter cuAdapter = project?.ControlElectronics?.GetControlUnit(article?.GetDevice()?.Id);
            // ConfigInput4NoInput with ConfigurationUseCase.Other requests the configuration
            // without any user selections.
            GetConfigurationInput input = new GetConfigurationInput(configInputBuilderFactory.GetControlUnitInputBuilder(cuAdapter?.Id,
                new ConfigInput4NoInput(), cultureInfo), ConfigurationUseCase.Other);

            // Blocks until the service answers; a missing service or result gives null.
            return getConfiguration?.RequestSync(input)?.Configuration;
        }

        public static string GetArticleDescriptionForTerminalModule(IReadOnlyArticleContainer container, IDBAdapterForControlElectronics dbAdapterForControlElectronics, ISizerGlobalization globalization)
        {
            // Any missing dependency gives an empty string before anything is deserialized.
            if (container == null || dbAdapterForControlElectronics == null || globalization == null)
            {
                return string.Empty;
            }
            // The "SubType" entry of the container is read as a TerminalModule, and its ToString()
            // text is the key for the database lookup.
            TerminalModule terminalModule = SerializationHelperCommons.Deserialize(container, "SubType").As<TerminalModule>().Value;
            var terminalModuleData = dbAdapterForControlElectronics.GetTerminalModuleData(terminalModule.ToString());
            if (terminalModuleData == null)
            {
                return string.Empty;
            }

            // The stored product description is used as a translation key, not as display text.
            return globalization.GetTranslatedText(terminalModuleData.ProductDescription, true);
        }
    }
}
