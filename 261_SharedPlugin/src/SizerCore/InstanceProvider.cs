using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;
using System.Linq;

namespace Shared.Plugin.SizerCore
{
	internal class InstanceProvider : IInstanceProvider
	{
		private IServiceProvider _serviceProvider;
		public InstanceProvider(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		/// <summary>
		/// Later calls use the new provider. Instances resolved earlier are not touched.
		/// </summary>
		public void SetServiceProvider(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		/// <summary>
		/// Maps to GetService (resolve single service)
		/// </summary>
		public TInterface Resolve<TInterface>()
		{
			// An unregistered service gives null for reference types. For a value-type TInterface,
			// casting that null throws.
			return (TInterface)_serviceProvider.GetService(typeof(TInterface));
		}

		/// <summary>
		/// Maps to GetServices and get single instance based on registered name
		/// </summary>
		public TInterface Resolve<TInterface>(string registeredName)
		{
			// Matches only the concrete type's short name, without namespace. With duplicate names
			// the first registration wins, and no match returns default.
			return (TInterface)_serviceProvider.GetServices(typeof(TInterface)).FirstOrDefault(s => s.GetType().Name == registeredName);
		}

		/// <summary>
		///  Maps to GetServices + to check if any anyone is registered for that
		/// </summary>
		public bool IsRegistered<TInterface>(string name)
		{
			return _serviceProvider.GetServices(typeof(TInterface)).Any(s => s.GetType().Name == name);
		}

	}
}
