/*
 * Wraps a read-only article container that holds one braking module's stored strings,
 * construction-type enum and articles. The getters read these values back by fixed keys.
 * SetBrakingResistor and SetName change the container only inside a SizerCommand: its delegate
 * gets a writer for the wrapped container from the graph accessor and stores through that writer.
 * GetSeriesIdFromDb takes the stored module id and looks it up through the database adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.DCLink.PlugIn.Types
{
    /// <summary>
    /// Default implementation of IBrakingModule.
    /// </summary>
    public class BrakingModule (IReadOnlyArticleContainer brakingModule, IDBAdapterForFreqConv dbAdapterForFreqConv) : IBrakingModule
    {
        /// <summary>
        /// A null container fails at construction. The adapter may be null, and then
        /// GetSeriesIdFromDb returns null.
        /// </summary>
        private readonly IReadOnlyArticleContainer _readOnlyBrakingModule = brakingModule ?? throw new ArgumentNullException(nameof(brakingModule));
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;
        public string Id => _readOnlyBrakingModule.Id;

        /// <summary>
        /// BrakingModuleFactory writes the module id, name and type under these same literal
        /// strings, so the two files must change them together. The factory does not write the
        /// resistor id; only SetBrakingResistor stores it.
        /// </summary>
        private const string BrakingModuleIdIdentifier = "BrakingModuleId";
        private const string BrakingResistorIdIdentifier = "BrakingResistorId";
        private const string NameIdentifier = "Name";
        private const string BrakingModuleTypeIdentifier = "BrakingModuleType";

        /// <summary>
        /// Get Id of specific Braking Module.
        /// </summary>
        /// <returns>Id of specific Braking Module as string.</returns>
        public string GetModuleId()
        {
            return _readOnlyBrakingModule.RestoreString(BrakingModuleIdIdentifier);
        }

        /// <summary>
        /// GetBrakingResistorId.
        /// </summary>
        /// <returns>BrakingResistorId.</returns>
        public string GetBrakingResistorId()
        {
            return _readOnlyBrakingModule.RestoreString(BrakingResistorIdIdentifier);
        }

        /// <summary>
        /// GetArticles.
        /// </summary>
        /// <returns>Calculated Braking module articles.</returns>
        public IEnumerable<ArticleWithQuantity> GetArticles()
        {
            return _readOnlyBrakingModule.RestoreArticlesInArticleContainer();
        }

        /// <summary>
        /// GetOrderNumbersForConfiguration.
        /// </summary>
        /// <returns>Used Braking module articles.</returns>
        public IOrderNumbers GetOrderNumbersForConfiguration()
        {
            // Stays null when the container yields no articles or a null sequence, so callers must
            // handle a null result.
            IOrderNumbers orderNumbers = null;
            var articles = _readOnlyBrakingModule.RestoreArticlesInArticleContainer()?.ToList();
            var additionalOrderNumbers = new List<IOrderNumberWithQuantity>();
            // Each consumable article becomes an extra order number with its own quantity, and its
            // first two constructor arguments are null.
            if (articles != null && articles.Any(product => product.Type == ArticleType.Consumable))
            {
                foreach (var article in articles.Where(product => product.Type == ArticleType.Consumable))
                {
                    additionalOrderNumbers.Add(new OrderNumberWithQuantity(null, null, article.OrderNumber, article.Quantity));
                }
            }

            // The main order number is the first Drive-type article, or null if there is none. The
            // same value is also passed as the third argument. Example: articles [Drive "A",
            // Consumable "B" ×2] give OrderNumbers("A", [B ×2], "A"). With consumables only, an
            // object is still built with a null main number.
            string order = articles?.FirstOrDefault(product => product.Type == ArticleType.Drive)?.OrderNumber;
            string product7 = order;
            if (articles != null && articles.Any())
            {
                orderNumbers = new OrderNumbers(order, additionalOrderNumbers, product7);
            }

            return orderNumbers;
        }

        /// <summary>
        /// Method to get BrakingModule specific ConfigContext parameters.
        /// </summary>
        /// <returns>ConfigContext parameters for ConfigurationEngine request.</returns>
        public Dictionary<string, object> GetBrakingModuleConfigContextParameters()
        {
            // The match ignores case because the id is lowered first, so "Custom" yields true. A
            // null or missing id yields false.
            var brakingResistorId = GetBrakingResistorId();
            return new Dictionary<string, object>
            {
                { ConfigContextList.CustomBrakingResistor, brakingResistorId?.ToLower().Equals("custom") ?? false }
            };
        }

        /// <summary>
        /// Sets the calculated braking resistor for this braking module.
        /// </summary>
        public void SetBrakingResistor(IConfiguration configuration)
        {
            // The resistor id is read from the configuration consequence before the command runs.
            // The delegate then captures and stores this value.
            string id = CommonConfigurationConsequenceFunctions.GetStringLimit(configuration?.ConfigConsequence, ConfigurationConsequenceList.BrakingResistorID);
            new SizerCommand(
                "ID_Command_DCLink_BrakingResistorChanged",
                graphAccessor =>
                {
                    // Articles are updated first, and then the resistor id is stored, both through
                    // the same writer.
                    IArticleContainer writableDcLink = graphAccessor.GetWriter(_readOnlyBrakingModule);
                    UpdateArticlesInTransaction(configuration, writableDcLink);
                    writableDcLink.StoreString(BrakingResistorIdIdentifier, id);
                }).Execute();
        }

        /// <summary>
        /// Sets the calculated name for braking module.
        /// </summary>
        public void SetName(string name)
        {
            new SizerCommand(
                "ID_Command_DCLink_BrakingModulChanged",
                graphAccessor =>
                {
                    IArticleContainer writableDcLink = graphAccessor.GetWriter(_readOnlyBrakingModule);
                    // A null name leaves the stored name unchanged, but the command is still
                    // executed.
                    if (name != null)
                    {
                        writableDcLink.StoreString(NameIdentifier, name);
                    }
                }).Execute();
        }

        public int? GetSeriesIdFromDb()
        {
            // The stored module id is the lookup key. The result is null if the adapter is null or
            // it returns no data.
            return _dbAdapterForFreqConv?.GetBrakingModuleDataById(this.GetModuleId())?.SeriesId;
        }

        /// <summary>
        /// Get Name of specific Braking Module.
        /// </summary>
        /// <returns>Name of specific Braking Module as string.</returns>
        public string GetName()
        {
            return _readOnlyBrakingModule.RestoreString(NameIdentifier);
        }

        /// <summary>
        /// Updates/replaces articles of a container in a transaction, if an update is needed.
        /// </summary>
        /// <param name="configuration">Configuration.</param>
        /// <param name="container">Container in which the articles are to be updated/replaced.</param>
        private void UpdateArticlesInTransaction(IConfiguration configuration, IArticleContainer container)
        {
            // Without order numbers the container's articles are left as they are.
            if (configuration?.OrderNumbers == null)
            {
                return;
            }

            var articles = ArticleSerializationHelper.GetArticlesWithQuantities(configuration.OrderNumbers);
            // Existing articles are deleted before the new ones are stored, so the container ends
            // up holding only the new set. If the helper reports that no update is needed, nothing
            // is written.
            if (ArticleSerializationHelper.CheckIfUpdateNeeded4ArticlesInContainer(container, articles))
            {
                ArticleSerializationHelper.DeleteArticles(container);
                ArticleSerializationHelper.StoreArticlesInArticleContainer(container, articles);
            }
        }

        /// <summary>
        /// Gets construction type.
        /// </summary>
        /// <returns>ConstructionType as an optional value.</returns>
        public TypeOfConstruction? GetTypeOfConstruction()
        {
            // Returns a nullable value from the enum stored by the factory under the type key.
            return _readOnlyBrakingModule.RestoreEnum<TypeOfConstruction>(BrakingModuleTypeIdentifier);
        }
    }
}
