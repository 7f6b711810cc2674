/*
 * Holds two fixed lists of electrical load types and hands them out as read-only lists: the load
 * types that support fuse protection and the smaller set that supports external overload
 * protection.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
	public static class FeederIecHelpers
	{
		private static readonly List<CpdElectricalLoadType> m_LoadTypeSupportsFuse = new List<CpdElectricalLoadType>()
		{
			CpdElectricalLoadType.MotorDirectlySwitched,
			CpdElectricalLoadType.MotorSinamicsControlled,
			CpdElectricalLoadType.MotorSoftStarted,
			CpdElectricalLoadType.UserDefinedLoad
		};

		private static readonly List<CpdElectricalLoadType> m_LoadTypeSupportingExternalOverload = new List<CpdElectricalLoadType>()
		{
			CpdElectricalLoadType.MotorDirectlySwitched,
			CpdElectricalLoadType.MotorSoftStarted
		};

		public static IReadOnlyList<CpdElectricalLoadType> GetFuseSupportedLoadTypes()
		{
			// The static list itself is returned as its read-only interface, so every caller sees
			// the same instance.
			return m_LoadTypeSupportsFuse;
		}

		public static IReadOnlyList<CpdElectricalLoadType> GetLoadTypesSupportingExternalOverloadProtection()
		{
			return m_LoadTypeSupportingExternalOverload;
		}
	}
}
