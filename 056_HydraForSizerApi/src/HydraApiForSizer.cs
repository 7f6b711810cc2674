/*
 * Wraps an implementation type loaded from a plugin DLL. Each instance creates its own
 * implementation object, passes logger access and both calculation calls straight through to it,
 * and disposes it in Dispose.
 */
using Bravaza.Hydra.PluginManager;
using System.IO;
using System;
using System.Collections.Generic;

namespace HydraForSizerApi
{
	public class HydraApiForSizer : IDisposable
	{
		/// <summary>
		/// Resolved once per process from the HydraForSizer subfolder and shared by every instance.
		/// </summary>
		private static Type _ImplementationType = PluginManager<IHydraApiForSizerImplementation>.LoadPluginType(Path.Join("HydraForSizer", "Bravaza.Hydra.HydraForSizerAPIImplementation.dll"));
		private IHydraApiForSizerImplementation _imp;

		public IHydraLogger Logger
		{
			get { return _imp.Logger; }
			set { _imp.Logger = value; }
		}


		private bool disposedValue;

		public HydraApiForSizer()
		{
			_imp = (IHydraApiForSizerImplementation)Activator.CreateInstance(_ImplementationType) ?? throw new InvalidOperationException("Can not create HydraForSizerAPIPlugin");
		}

		public List<IResultsHydra> calcUtilization(List<GearboxDescriptor> gears, LoadDescriptorTimeDependent load, List<RadialForceDescriptor> radialForces = null)
		{
			return _imp.calcUtilization(gears, load, radialForces);
		}

		public List<IResultsHydra> calcGearboxRating(List<GearboxDescriptor> gears, LoadDescriptorTimeIndependent load, List<RadialForceDescriptor> radialForces = null)
		{
			return _imp.calcGearboxRating(gears, load, radialForces);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					((IDisposable)_imp).Dispose();
					// Once the reference is cleared here, later Logger or calculation calls fail
					// instead of reaching a disposed object.
					_imp = null;
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}
	}
}
