using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;

namespace Siemens.Dalrilin.CPD.Product
{
	/// <summary>
	/// Represents access to silent implementations of derived PluginModules
	/// </summary>
	public class SilentTstController : ISilentTstController
	{
		/// <summary>
		/// Represents the access to the TST Service.
		/// </summary>
		public ICpdServiceContainer TstService { get; private set; }

		/// <summary>
		/// Represents the access to the CPD related Services.
		/// </summary>
		public ICpdService CpdService { get; private set; }

		/// <summary>
		/// Represents the main circuit environment
		/// </summary>
		public ICpdMainCircuitEnvironments CpdMainCircuitEnvironments { get; private set; }

		/// <inheritdoc />
		public ICpdMainCircuitEnvironmentIec CpdMainCircuitEnvironmentIec => CpdMainCircuitEnvironments.Iec;

		/// <inheritdoc />
		public ICpdMainCircuitEnvironmentUl CpdMainCircuitEnvironmentUl => CpdMainCircuitEnvironments.Ul;

		/// <inheritdoc />
		public IInfeedIecHelper InfeedIecHelper { get; private set; }

		/// <inheritdoc />
		public IInfeedUlHelper InfeedUlHelper { get; private set; }

		/// <inheritdoc />
		public IAccessoriesCreators AccessoriesCreators { get; private set; }

		/// <summary>
		/// Represents the access to the PluginCommand factory.
		/// </summary>
		public IPluginCommandFactory PluginCommandFactory { get; private set; }

		/// <summary>
		/// The device providers for modules with frequency converter.
		/// </summary>
		public IFrequencyConverterDeviceProviders FrequencyConverterDeviceProviders { get; private set; }

		/// <summary>
		/// Initializes and sets the Services
		/// </summary>
		public void Init(ICpdServiceContainer tstService, 
						 ICpdMainCircuitEnvironments cpdMainCircuitEnvironments,
						 ICpdService cpdService,
						 IInfeedIecHelper infeedIecHelper, 
						 IInfeedUlHelper infeedUlHelper,
                         IAccessoriesCreators accessoriesCreators,
						 IPluginCommandFactory pluginCommandFactory
		                 )
		{
			// Each call replaces all services. FrequencyConverterDeviceProviders is not among the
			// parameters.
			this.TstService = tstService;
			this.CpdService = cpdService;
			this.CpdMainCircuitEnvironments = cpdMainCircuitEnvironments;
			this.InfeedIecHelper = infeedIecHelper;
			this.InfeedUlHelper = infeedUlHelper;
		    this.AccessoriesCreators = accessoriesCreators;
			this.PluginCommandFactory = pluginCommandFactory;
		}

		/// <inheritdoc />
		public T Get<T>()
		{
			// Picks the first public property whose type can be assigned to T. If several
			// properties match, the result depends on the order reflection returns them in.
			System.Reflection.PropertyInfo property = typeof(SilentTstController).GetProperties().FirstOrDefault(p => typeof(T).IsAssignableFrom(p.PropertyType));
			// Yields null when no property matches or the property is unset, for a reference type
			// T.
			return (T)(property?.GetValue(this));
		}
	}
}
