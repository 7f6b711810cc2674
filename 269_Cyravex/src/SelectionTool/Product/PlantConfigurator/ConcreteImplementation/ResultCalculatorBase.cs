/*
 * Bundles the inputs that a result calculation shares: the service wrapper, the graph model and a
 * settable solution graph. It also keeps a set of error messages that starts empty and drops
 * duplicate texts.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;

public class ResultCalculatorBase
{
    public ResultCalculatorBase(ServiceWrapper serviceWrapper, IGraph model)
    {
        ServiceWrapper = serviceWrapper;
        // Copied out of the wrapper so the wizard service can be reached directly. A null
        // serviceWrapper throws here.
        ConfigurationWizardService = serviceWrapper.ConfigurationWizardService;
        Model = model;
        ErrorMessages = new HashSet<string>();
    }

    public Base.Services.IConfigurationWizardService ConfigurationWizardService { get; private set; }
    public ISet<string> ErrorMessages { get; private set; }
    public IGraph Model { get; private set; }
    public ServiceWrapper ServiceWrapper { get; private set; }
    public ISolutionGraph SolutionGraph { get; set; }
}
