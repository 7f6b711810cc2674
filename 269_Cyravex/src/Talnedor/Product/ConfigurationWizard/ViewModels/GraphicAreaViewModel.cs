// An area of a graphic option in the configuration wizard (missing from the tree; written from OptionViewModel): it is
// selected like a list value, the graph marks the area selected.
using Cyravex.Business.Model;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public class GraphicAreaViewModel : ListValueViewModel
    {
        public GraphicAreaViewModel(ConfigurationWizardModel configurationWizardModel, IBusinessObject graphicArea, IBusinessObject option)
            : base(configurationWizardModel, graphicArea, option)
        {
        }
    }
}
