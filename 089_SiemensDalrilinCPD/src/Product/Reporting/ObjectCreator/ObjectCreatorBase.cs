/*
 * Shared lookups for report object creators that map devices and groups to electrical loads,
 * feeders and infeeds. Each lookup asks the IEC data first and falls back to UL, through
 * null-conditional access to CpdService's data provider, so an absent provider or no match gives
 * null. The public load queries build on GetElectricalLoad and throw NotSupportedException when
 * neither standard has a load for the device.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
	internal class ObjectCreatorBase
	{
		public ICpdServiceContainer Service { get; }
		public ICpdService CpdService { get; }

		public ObjectCreatorBase(ICpdServiceContainer service, ICpdService cpdService)
		{
			this.Service = service;
			this.CpdService = cpdService;
		}

		internal ICpdElectricalLoad GetElectricalLoad(IReadOnlyDevice device)
		{
			if (device == null)
			{
				return null!;
			}

			// A null device returns null; otherwise the IEC load wins and UL is asked only when
			// IEC yields none.
			return GetElectricalLoadIec(device) ?? GetElectricalLoadUl(device);
		}

		internal InfeedBaseModel GetInfeed(IReadOnlyGroup infeedGroup)
		{
			InfeedBaseModel infeed = CpdService?.CpdDataProvider?.InfeedHelperIec?.GetInfeedFromInfeedGroup(infeedGroup);
			return infeed ?? CpdService?.CpdDataProvider?.InfeedHelperUl?.GetInfeedFromInfeedGroup(infeedGroup);
		}

		internal ICpdFeeder GetFeeder(IReadOnlyGroup controlsGroup)
		{
			if (controlsGroup == null)
			{
				return null!;
			}

			// Feeders are looked up on the parent of the given controls group, not on the group
			// itself.
			IReadOnlyGroup feederGroup = controlsGroup.GetParent();

			return GetIecFeeder(feederGroup) ?? GetUlFeeder(feederGroup);
		}

		/// <summary>
		/// Throws ArgumentNullException for a null load and NotSupportedException when no IEC or UL
		/// load exists for its group.
		/// </summary>
		public bool IsUserDefinedLoad(IReadOnlyDevice load)
		{
			if (load == null)
			{
				throw new System.ArgumentNullException(nameof(load));
			}

			ICpdElectricalLoad electricalLoad = GetElectricalLoad(load);

			if (electricalLoad is not null)
			{
				return electricalLoad.IsUserDefinedLoad;
			}
			else
			{
				throw new System.NotSupportedException("ElectricalLoadModel is not defined");
			}
		}

		public bool IsSoftstarterLoad(IReadOnlyDevice load)
		{
			System.ArgumentNullException.ThrowIfNull(load, nameof(load));

			ICpdElectricalLoad electricalLoad = GetElectricalLoad(load);

			if (electricalLoad is not null)
			{
				// True only for the soft-started motor load type; every other type gives false.
				return electricalLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted ? true : false;
			}
			else
			{
				throw new System.NotSupportedException("ElectricalLoadModel is not defined");
			}
		}

		public KindOfLoad UserDefinedLoadType(IReadOnlyDevice load)
		{
			if (load == null)
			{
				throw new System.ArgumentNullException(nameof(load));
			}

			ICpdElectricalLoad electricalLoad = GetElectricalLoad(load);

			if (electricalLoad is not null)
			{
				// Same failure rules as IsUserDefinedLoad; the kind is read from the load's
				// UserDefinedLoad part.
				return electricalLoad.UserDefinedLoad.KindOfLoad;
			}
			else
			{
				throw new System.NotSupportedException("ElectricalLoadModel is not defined");
			}
		}

		private ICpdFeeder GetUlFeeder(IReadOnlyGroup group)
		{
			ICpdFeeder feeder = null!;

			IEnumerable<IFeederUl> feeders = CpdService?.CpdDataProvider?.MainCircuitEnvironmentUl?.GetFeeders(group);

			// A null or empty result gives null; with several feeders only the first counts.
			if (feeders is not null && feeders.Any())
			{
				feeder = feeders.First();
			}

			return feeder;
		}

		private ICpdFeeder GetIecFeeder(IReadOnlyGroup group)
		{
			ICpdFeeder feeder = null!;

			IEnumerable<IFeederIec> feeders = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec?.GetFeeders(group);

			if (feeders is not null && feeders.Any())
			{
				feeder = feeders.First();
			}

			return feeder;
		}

		private ICpdElectricalLoad GetElectricalLoadIec(IReadOnlyDevice device)
		{
			IReadOnlyGroup loadGroup = device?.GetGroup();
			// Unlike the other lookups, CpdService itself is not null-checked here, so it must be
			// set; the first load of the device's group is used.
			return CpdService.CpdDataProvider?.MainCircuitEnvironmentIec?.GetElectricalLoads(loadGroup).FirstOrDefault();
		}

		private ICpdElectricalLoad GetElectricalLoadUl(IReadOnlyDevice device)
		{
			IReadOnlyGroup loadGroup = device?.GetGroup();
			return CpdService.CpdDataProvider?.MainCircuitEnvironmentUl?.GetElectricalLoads(loadGroup).FirstOrDefault();
		}
	}
}
