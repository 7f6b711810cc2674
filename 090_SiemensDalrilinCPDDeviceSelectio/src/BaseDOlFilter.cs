using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	/// <summary>
	/// Base for filters that assemble load feeders from contactor, overload relay and short-circuit
	/// protection articles.
	/// </summary>
	public abstract class BaseDOlFilter : BaseDeviceFilter
	{
		protected readonly IIecFuseSelector m_IecFuseSelector;
		// that means we don't only deliver the NSK-Nr. but the full mlfb without wildcards (which normaly means withOUT option t45)
		public bool DeliverWildcardMlfbs { get; set; }

		public class ResultComparerDOl : BaseDeviceFilterResultComparer
		{
			#region --- IComparable<T>.CompareTo ---

			/// <summary>
			/// Every pair compares as equal, so the sort has no defined order for these results.
			/// </summary>
			public override int Compare(string x, string y)
			{
				if (x == null)
					throw new System.ArgumentNullException("x");
				if (y == null)
					throw new System.ArgumentNullException("y");

				int result = 0;

				return result;
			}

			#endregion
		}

		protected BaseDOlFilter(ICpdBackendServiceContainer services, Siemens.Dalrilin.PmdDataLib.Common.PmdProductGroup group)
		{
			ProductGroup = group;
			ResultComparer = new ResultComparerDOl();
			Services = services;
			DeliverWildcardMlfbs = false; // since this is too much information for PXX
			// The fuse selector reads curve data through SQL and is shared by fuse selection and
			// the fuse provider.
			m_IecFuseSelector = new IecFuseSelector(new DalrilinSqlCurveDataProvider());
		}

		/// <summary>
		/// Returns false when no contactor article is found; in line-delta start a wye contactor is
		/// also required.
		/// </summary>
		protected bool SetContactorDevice(BaseMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs, BaseDeviceSelectorResult result)
		{
			if (feeder != null && inputArgs != null)
			{
				bool contactorSuccess = true;

				string contactorRegex = feeder.ContactorRegex;

				if (inputArgs.StartType == StartType.StarDelta)
				{
					contactorRegex = feeder.LineDeltaContactorRegex;
				}

				var contactorProvider = ComplementSwitchingMlfb(contactorRegex, inputArgs);
				if (contactorProvider?.Articles != null && contactorProvider.Articles.Count > 0)
				{
					// The result may be null, so this method also serves as a pure availability
					// check.
					result?.SetAllSwitchingMlfbs(contactorProvider.Articles);

					if (inputArgs.StartType == StartType.StarDelta)
					{
						var contactorWyeProvider = ComplementSwitchingMlfb(feeder.WyeContactorRegex, inputArgs);
						if (contactorWyeProvider?.Articles != null && contactorWyeProvider.Articles.Count > 0)
						{
							result?.SetAllSwitchingWyeMlfbs(contactorWyeProvider.Articles);
						}
						else
						{
							contactorSuccess = false;
						}
					}
				}
				else
				{
					contactorSuccess = false;
				}
				return contactorSuccess;
			}
			return false;
		}

		protected bool SetShortCircuitProtectionDevice(BaseMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs, BaseDeviceSelectorResult result)
		{
			if (feeder != null && inputArgs != null)
			{
				string protectionDevice;

				if (feeder.ProtectionType == ProtectionType.Fuseless)
				{
					protectionDevice = feeder.CircuitBreakerRegex;
				}
				else
				{
					// Only IEC master table elements select a fuse; for others fuseMlfb stays null
					// and the pattern becomes "^$".
					string fuseMlfb = null;

					if (feeder is IecMasterTableElement)
					{
						fuseMlfb = m_IecFuseSelector.SelectFuseMlfb((int) feeder.FuseRatedCurrent,
							feeder.FuseVoltage,
							inputArgs.TemperatureInsidePanel,
							feeder.FuseOperatingClass);

						if (string.IsNullOrEmpty(fuseMlfb))
							return false;
					}

					// The pattern is anchored so that only this exact fuse article matches.
					protectionDevice = "^" + fuseMlfb + "$";
				}

				return CheckIfProtectionDeviceIsSupportedByTst(feeder.ProtectionType, inputArgs, result, protectionDevice);
			}

			return false;
		}

		/// <summary>
		/// An empty overload relay pattern counts as success, since the feeder has no overload
		/// device.
		/// </summary>
		protected bool SetOverloadProtectionDevice(BaseMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs, BaseDeviceSelectorResult result)
		{
			if (feeder != null && inputArgs != null)
			{
				bool overloadSuccess = true;

				if (!string.IsNullOrEmpty(feeder.OverloadRelayRegex))
				{
					var overloadRelayProvider = ComplementOverloadProtectionMlfb(feeder.OverloadRelayRegex, inputArgs);
					// The provider can be null when there are no services and wildcard delivery is
					// off.
					if (overloadRelayProvider?.Articles != null && overloadRelayProvider.Articles.Count > 0)
					{
						result?.SetAllOverloadProtectionMlfbs(overloadRelayProvider.Articles);
					}
					else
					{
						overloadSuccess = false;
					}
				}

				return overloadSuccess;
			}
			return false;
		}

		protected void SetShortCircuitProtectionLimterDevice(BaseMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs, BaseDeviceSelectorResult result)
		{
			if (!string.IsNullOrEmpty(feeder?.LimiterRegex))
			{
				var limiterProvider = ComplementShortCircuitProtectionMlfb(feeder.LimiterRegex, inputArgs, feeder.ProtectionType);
				if (limiterProvider?.Articles != null && limiterProvider.Articles.Count > 0)
				{
					result?.SetAllShortCircuitLimiterMlfbs(limiterProvider.Articles);
				}
				else if (result != null) // but limiter mlfb set
				{
					result.FeederButNoDevicesFound = true;
				}
			}
		}

		/// <summary>
		/// Returns null when there is neither wildcard delivery nor services, or when the pattern
		/// is empty; callers must handle null.
		/// </summary>
		protected DeviceProvider ComplementSwitchingMlfb(string mlfb, IDeviceSelectorInputArgs inputArgs)
		{
			DeviceProvider contactorProvider = null; // the types we choose are "virtual" types concerning the language of the gui

			// it doesn't make much sense to call ComplementSwitchingMlfb if no Services are given and the wildcards flag is set to false
			if (DeliverWildcardMlfbs || Services != null)
			{
				if (!string.IsNullOrEmpty(mlfb))
				{
					// handle contactor

					contactorProvider = new ContactorProvider(mlfb, Services);
					// In wildcard mode the pattern itself is returned as the only article and is
					// not complemented.
					if (DeliverWildcardMlfbs)
					{
						ComplementedMlfb complementedMlfb = new ComplementedMlfb();
						complementedMlfb.WildcardMlfb = mlfb;
						contactorProvider.Articles.Add(complementedMlfb);
					}
					else
					{
						contactorProvider.ComplementMlfb(inputArgs);
					}
				}
			}

			return contactorProvider;
		}

		protected DeviceProvider ComplementOverloadProtectionMlfb(string mlfb, IDeviceSelectorInputArgs inputArgs)
		{
			DeviceProvider overloadProvider = null; // the types we choose are "virtual" types concerning the language of the gui

			// it doesn't make much sense to call ComplementOverloadProtectionMlfb if no Services are given and the wildcards flag is set to false
			if (DeliverWildcardMlfbs || Services != null)
			{
				if (!string.IsNullOrEmpty(mlfb))
				{
					// handle overload

					if (SimocodeProvider.IsSimocodePro(mlfb))
					{
						// Simocode Pro
						overloadProvider = new SimocodeProvider(mlfb, Services);
					}
					else
					{
						overloadProvider = new OverloadRelayProvider(mlfb, Services);
					}

					if (DeliverWildcardMlfbs)
					{
						ComplementedMlfb complementedMlfb = new ComplementedMlfb();
						complementedMlfb.WildcardMlfb = mlfb;
						overloadProvider.Articles.Add(complementedMlfb);
					}
					else
					{
						overloadProvider.ComplementMlfb(inputArgs);
					}
				}
			}

			return overloadProvider;
		}

		protected DeviceProvider ComplementShortCircuitProtectionMlfb(string mlfb, IDeviceSelectorInputArgs inputArgs, ProtectionType protectionType)
		{
			DeviceProvider device = null; // the types we choose are "virtual" types concerning the language of the gui

			// it doesn't make much sense to call ComplementShortCircuitProtectionMlfb if no Services are given and the wildcards flag is set to false
			if (DeliverWildcardMlfbs || Services != null)
			{
				if (!string.IsNullOrEmpty(mlfb))
				{
					if (protectionType == ProtectionType.Fused)
					{
						// handle fuse
						device = new FuseProvider(mlfb, Services, m_IecFuseSelector);
					}
					else
					{
						// handle circuit breaker
						device = new CircuitBreakerProvider(mlfb, Services);
					}

					if (DeliverWildcardMlfbs)
					{
						ComplementedMlfb complementedMlfb = new ComplementedMlfb();
						complementedMlfb.WildcardMlfb = mlfb;
						device.Articles.Add(complementedMlfb);
					}
					else
					{
						device.ComplementMlfb(inputArgs);
					}
				}
			}

			return device;
		}

		/// <summary>
		/// Removes later entries that have the same devices as an earlier one, so the first
		/// occurrence is kept. The inner loop runs backward so removals do not shift indices that
		/// have not been checked yet.
		/// </summary>
		protected static void RemoveDoubleResults<T>(IList<T> results) where T : BaseDeviceSelectorResult
		{
			if (results != null)
			{
				for (int i = 0; i < results.Count - 1; i++)
				{
					for (int j = results.Count - 1; j > i && j < results.Count; j--)
					{
						if (results[i].HasSameDevices(results[j]))
							results.RemoveAt(j);
					}
				}
			}
		}

		/// <summary>
		/// Dependend on the TST there exit some limitations for the selction of magnetic fuse devices. e.g. only 3NA/DO are allowed.
		/// So we have to check if this mlfb is really supported.
		/// </summary>
		/// <param name="protectionDevice">mlfb to check if is really supported by the selected TST</param>
		/// <returns><c>true</c>, if this mlfb is can be used in the given scenario, <c>false</c> otherwise</returns>
		private bool CheckIfProtectionDeviceIsSupportedByTst(ProtectionType protectionType, IDeviceSelectorInputArgs inputArgs, BaseDeviceSelectorResult result, string protectionDevice)
		{
			bool success = true;
			if (!string.IsNullOrEmpty(protectionDevice))
			{
				var deviceProvider = ComplementShortCircuitProtectionMlfb(protectionDevice, inputArgs, protectionType);
				if (deviceProvider?.Articles != null && deviceProvider.Articles.Count > 0)
				{
					result?.SetAllShortCircuitProtectionMlfbs(deviceProvider.Articles);
				}
				else if (protectionType == ProtectionType.Fuseless)
					success = false;
			}

			return success;
		}
	}
}
