/*
 * Gives the configurator's static helpers one place to reach application services. Every property
 * performs a fresh ServiceLocator.Current lookup on each read and caches nothing. Whether two
 * reads return the same instance therefore depends on how the service is registered in the
 * locator. A method that reads the same property several times pays for several lookups.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
	public static class ServiceHelper
	{
		public static IAccessoryTypeService AccessoryTypeService => ServiceLocator.Current.GetInstance<IAccessoryTypeService>();

		public static IAppSettings AppSettings => ServiceLocator.Current.GetInstance<IAppSettings>();

		public static IStateMachineClientBusiness BusinessStateMachine => ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();

		/// <summary>
		/// Used together with a DeviceType to obtain the calculation service that computes rack and
		/// device dimensions.
		/// </summary>
		public static ICalculationServiceLocator CalculationServiceLocator => ServiceLocator.Current.GetInstance<ICalculationServiceLocator>();

		public static IChangeTrackingService ChangeTracking => ServiceLocator.Current.GetInstance<IChangeTrackingService>();

		public static ICommercialService CommercialService => ServiceLocator.Current.GetInstance<ICommercialService>();

		public static IConfiguration Configuration => ServiceLocator.Current.GetInstance<IConfiguration>();

		public static IConfigurationWizardService ConfigurationWizardService => ServiceLocator.Current.GetInstance<IConfigurationWizardService>();

		public static ILocaleAppComponent CultureService => ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

		public static IGroupService GroupService => ServiceLocator.Current.GetInstance<IGroupService>();

		/// <summary>
		/// Supplies the localized header texts for pin-assignment tables.
		/// </summary>
		public static ITextAppComponent LocaleText => ServiceLocator.Current.GetInstance<ITextAppComponent>();

		public static IMlfbSearchService MlfbSearchService => ServiceLocator.Current.GetInstance<IMlfbSearchService>();

		public static IProductApplicationService ProductApplicationService => ServiceLocator.Current.GetInstance<IProductApplicationService>();

		/// <summary>
		/// Read repeatedly by the dimension and pin-assignment helpers for device families, limits
		/// and article pin assignments, with each read resolved anew.
		/// </summary>
		public static IProductService ProductService => ServiceLocator.Current.GetInstance<IProductService>();

		public static IRuleViolationsInformationService RuleViolationsInformationService => ServiceLocator.Current.GetInstance<IRuleViolationsInformationService>();

		/// <summary>
		/// Maps racks to devices and is handed to the calculation services as the context for their
		/// computations.
		/// </summary>
		public static ISolutionGraph SolutionGraph => ServiceLocator.Current.GetInstance<ISolutionGraph>();

		public static IStatisticsService StatisticsService => ServiceLocator.Current.GetInstance<IStatisticsService>();

		public static IUserSelectionService UserSelectionService => ServiceLocator.Current.GetInstance<IUserSelectionService>();

		public static IViolationReceiver ViolationReceiver => ServiceLocator.Current.GetInstance<IViolationReceiver>();

		public static IPrintManager PrintManager => ServiceLocator.Current.GetInstance<IPrintManager>();
    }
}
