/*
 * Base for IWLAN triggered actions: it stores the service wrapper and model initializer for
 * subclasses and treats no id as preferred.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions
{
    internal abstract class IwlanTriggeredActionBase : TriggeredActionBase
    {
        protected readonly IModelInitializer ModelInitializer;
        protected readonly ServiceWrapper ServiceWrapper;

        protected IwlanTriggeredActionBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        {
            ModelInitializer = modelInitializer;
            ServiceWrapper = serviceWrapper;
        }

        /// <summary>
        /// Returns false for every id.
        /// </summary>
        protected override bool IsPrefered(string id) => false;
    }
}
