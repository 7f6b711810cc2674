/*
 * Creates a "BrakingModule" child container under the given parent group. It fills the container
 * with the articles derived from the order numbers, the construction type, the module id and the
 * default name, stored under the keys that BrakingModule reads back.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.DCLink.PlugIn.Types
{
    /// <summary>
    /// The BrakingModule factory.
    /// </summary>
    public class BrakingModuleFactory
    {
        /// <summary>
        /// The arguments are not checked. The order numbers are turned into articles with
        /// quantities before the container is created.
        /// </summary>
        public static void CreateBrakingModule(IExtensibleGroup parent, IOrderNumbers orderNumbers, string brakingModuleId, TypeOfConstruction constructionType, string defaultModuleName)
        {
            var articles = ArticleSerializationHelper.GetArticlesWithQuantities(orderNumbers);
            var writerBrakingModule = parent.CreateContainer("BrakingModule");
            writerBrakingModule.StoreArticlesInArticleContainer(articles);
            writerBrakingModule.StoreEnum("BrakingModuleType", constructionType);
            writerBrakingModule.StoreString("BrakingModuleId", brakingModuleId);
            writerBrakingModule.StoreString("Name", defaultModuleName);
        }
    }
}
