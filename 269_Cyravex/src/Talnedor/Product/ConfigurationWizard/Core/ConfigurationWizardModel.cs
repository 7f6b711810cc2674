/*
 * Bundles what the wizard helpers need about one wizard run: the wizard service, the product
 * definition graph it queries, the selected business object, the wizard type and the assistant
 * flag. The constructor fixes every value except GraphChangedByOption.
 */
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core
{
    public class ConfigurationWizardModel
    {
        #region Constructors

        public ConfigurationWizardModel(IConfigurationWizardService configurationWizardService, IXGraph productDefinitionGraph, IBusinessObject selectedBusinessObject, string wizzardType, bool isAssistent)
        {
            ConfigurationWizardService = configurationWizardService;
            ProductDefinitionGraph = productDefinitionGraph;
            SelectedBusinessObject = selectedBusinessObject;
            WizzardType = wizzardType;
            IsAssistent = isAssistent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The only settable property; nothing in this class sets or reads it.
        /// </summary>
        public bool GraphChangedByOption { get; set; }

        public IConfigurationWizardService ConfigurationWizardService { get; }

        public bool IsAssistent { get; }

        public IXGraph ProductDefinitionGraph { get; }

        public IBusinessObject SelectedBusinessObject { get; }

        public string WizzardType { get; }

        #endregion
    }
}
