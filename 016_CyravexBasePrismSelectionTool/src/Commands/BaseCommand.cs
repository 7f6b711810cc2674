/*
 * Gives commands lazily resolved access to shared services. On first read, each protected property
 * asks the current service locator for its service and stores it in the matching field, so later
 * reads return that same instance. Messenger, SolutionGraph and StateMachineClientBusiness also
 * have setters that replace the stored instance at any time. Subclasses implement Execute(object),
 * and the parameterless Execute and CanExecute pass null to it.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Commands;
public abstract class BaseCommand : ITstCommand
{
    private ILocaleAppComponent _localeAppComponent;

    private IMessenger _messenger;

    private ISolutionGraph _solutionGraph;

    private IStateMachineClientApplication _stateMachineClientApplication;

    /// <summary>
    /// Protected rather than private, so subclasses can assign it directly. A non-null value here
    /// skips the locator lookup in StateMachineClientBusiness.
    /// </summary>
    protected IStateMachineClientBusiness _stateMachineClientBusiness;
    private IStatisticsService _statisticsService;

    private ITextProvider<string> _textProvider;

    protected ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocator.GetInstance<ILocaleAppComponent>());

    protected IMessenger Messenger
    {
        get => _messenger ?? (_messenger = ServiceLocator.GetInstance<IMessenger>());
        set => _messenger = value;
    }

    /// <summary>
    /// Read from ServiceLocator.Current on every access and never stored. A locator replaced later
    /// still serves every service whose field is still null.
    /// </summary>
    protected IServiceLocator ServiceLocator => Cyravex.ServiceLocation.ServiceLocator.Current;

    protected ISolutionGraph SolutionGraph
    {
        get => _solutionGraph ?? (_solutionGraph = ServiceLocator.GetInstance<ISolutionGraph>());
        set => _solutionGraph = value;
    }

    protected IStateMachineClientApplication StateMachineClientApplication => _stateMachineClientApplication ?? (_stateMachineClientApplication = ServiceLocator.GetInstance<IStateMachineClientApplication>());

    protected IStateMachineClientBusiness StateMachineClientBusiness
    {
        get => _stateMachineClientBusiness ?? (_stateMachineClientBusiness = ServiceLocator.GetInstance<IStateMachineClientBusiness>());
        set => _stateMachineClientBusiness = value;
    }

    protected IStatisticsService StatisticsService => _statisticsService ?? (_statisticsService = ServiceLocator.GetInstance<IStatisticsService>());

    protected ITextProvider<string> TextProvider => _textProvider ?? (_textProvider = ServiceLocator.GetInstance<ITextProvider<string>>());

    public abstract void Execute(object parameter);

    /// <summary>
    /// Defaults to always executable. Subclasses override it to add a condition, and CanExecute()
    /// below reaches the override with a null parameter.
    /// </summary>
    public virtual bool CanExecute(object parameter)
    {
        return true;
    }

    /// <summary>Runs the command without a parameter (the product configurators call their commands so).</summary>
    public void Execute() => Execute(null);

    public bool CanExecute() => CanExecute(null);
}
