/*
 * Base for the application commands. It gives them the app settings, the command context and the
 * product application service. Each service is resolved from the ServiceLocator on first use and
 * cached in its field, so one command instance asks the locator once per service.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.SelectionTool;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public abstract class ApplicationCommand : BaseCommand
    {
        private IAppSettings _appSettings;
        private ICommandContext _commandContext;
        private IProductApplicationService _productApplicationService;

        /// <summary>
        /// Protected, unlike the two public services below, so only subclasses read the settings.
        /// </summary>
        protected IAppSettings AppSettings
        {
            get { return _appSettings ?? (_appSettings = ServiceLocator.GetInstance<IAppSettings>()); }
        }

        public ICommandContext CommandContext
        {
            get { return _commandContext ?? (_commandContext = ServiceLocator.GetInstance<ICommandContext>()); }
        }

        public IProductApplicationService ProductApplicationService
        {
            get { return _productApplicationService ?? (_productApplicationService = ServiceLocator.GetInstance<IProductApplicationService>()); }
        }
    }
}
