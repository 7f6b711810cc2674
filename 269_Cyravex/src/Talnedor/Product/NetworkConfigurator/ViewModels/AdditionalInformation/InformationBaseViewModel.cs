using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation
{
    /// <summary>
    /// the details area view model which is used in the right side view of networking configurator.
    /// </summary>
    public abstract class InformationBaseViewModel : ModuleViewModelBase
    {
        /// <summary>
        /// Lets the owner drop an area whose object has left the solution graph.
        /// </summary>
        public abstract bool IsIdentifiableStillInGraph();

        #region constructor

        protected InformationBaseViewModel(ConfiguratorCore configuratorCore, string moduleNameId) 
          : base(moduleNameId, null, null)
        {
            ConfiguratorCore = configuratorCore;
        }

        #endregion

        /// <summary>
        /// Gets the networking configurator core.
        /// </summary>
        /// <value>The networking configurator core.</value>
        public ConfiguratorCore ConfiguratorCore { get; }

        /// <summary>
        /// Default does nothing; derived areas that react to graph changes override it.
        /// </summary>
        public virtual void Refresh(object newObject)
        {
        }

        /// <summary>
        /// Refreshes the data model if the same object is the current object.
        /// This means that if the PropertyView contains the ModuleProperties for device X
        /// only a change to device X will result in an update while a change to device Y will be ignored.
        /// </summary>
        /// <param name="newObject">The new object.</param>
        public virtual void RefreshIfSameObject(object newObject)
        {
        }
    }
}
