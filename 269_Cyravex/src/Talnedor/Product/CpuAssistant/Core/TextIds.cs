namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
	/// <summary>
	/// Different text ids for the different usages of the cpu assistant
	/// </summary>
	internal struct TextIds
	{
		/// <summary>
		/// Text id for unknown workload
		/// </summary>
		public const string UnknownWorkload = "CpuAssistant.Workload.Unknown";

		/// <summary>
		/// Text id for chart header of motion control.
		/// </summary>
		public const string ChartHeaderMotionControl = "CpuAssistant.Loads.ChartHeader.MotionControl";

		/// <summary>
		/// Text id for chart header of communication.
		/// </summary>
		public const string ChartHeaderCommunication = "CpuAssistant.Loads.ChartHeader.Communication";

		/// <summary>
		/// Text id for chart header of failsafe.
		/// </summary>
		public const string ChartHeaderFailsafe = "CpuAssistant.Loads.ChartHeader.Failsafe";

		/// <summary>
		/// Text id for chart header of cpu load.
		/// </summary>
		public const string ChartHeaderCpuLoad = "CpuAssistant.Loads.ChartHeader.CpuLoad";

		/// <summary>
		/// Text id for propertie disclaimer title.
		/// </summary>
		public const string PropertiesDisclaimerTitle = "CpuAssistant.Safety.Filter.Disclaimer.Title";

		/// <summary>
		/// Text id for safety properties disclaimer.
		/// </summary>
		public const string SafetyPropertiesDisclaimerText = "CpuAssistant.Safety.Filter.Disclaimer";

		/// <summary>
		/// Text id for motion control properties disclaimer.
		/// </summary>
		public const string MotionControlPropertiesDisclaimerText = "CpuAssistant.MotionControl.Filter.Disclaimer";

		/// <summary>
		/// Text id for properties disclaimer read more.
		/// </summary>
		public const string PropertiesDisclaimerReadMore = "CpuAssistant.Properties.Disclaimer.ReadMore";

		/// <summary>
		/// Text id for warining by kinematic count.
		/// </summary>
		public const string WarningByKinematicCountText = "Kinematic.WarningByKinematicCount.Text";

		/// <summary>
		/// Text id for warining by motion interpreter count.
		/// </summary>
		public const string WarningByMotionInterpreterCountText = "MotionInterpreter.WarningByMotionInterpreterCount.Text";

		/// <summary>
		/// Text id for warining by supertrak shuttle count.
		/// </summary>
		public const string WarningBySuperTrakShuttleCountText = "SuperTrakShuttle.WarningBySuperTrakShuttleCount.Text";

		/// <summary>
		/// Text id for warining by multicarrier carrier count.
		/// </summary>
		public const string WarningByMultiCarrierCarrierCountText = "MultiCarrierCarrier.WarningByMultiCarrierCarrierCount.Text";

		/// <summary>
		/// Text id for warining by mixed fcs count.
		/// </summary>
		public const string WarningByMixedFcsCountText = "MixedFcs.WarningByMixedFcsCount.Text";

		/// <summary>
		/// Text id for warining by mixed technology count.
		/// </summary>
		public const string WarningByMixedTechnologiesCountText = "Mixed.WarningByMixedTechnologiesCount.Text";

		/// <summary>
		/// Text id for warining by missing mcs carrier.
		/// </summary>
		public const string WarningByMissingCarrier = "MultiCarrierSystem.WarningByMissingCarrier.Text";

		/// <summary>
		/// Text id for warining by missing segment.
		/// </summary>
		public const string WarningByMissingSegment = "MultiCarrierSystem.WarningByMissingSegment.Text";

		/// <summary>
		/// Text id for cycle times selection criteria.
		/// </summary>
		public const string CycleTimesSelectionCriteriaTitle = "CycleTimes.SelectionCriteria.Title";

		/// <summary>
		/// Text id for cycle times selection criteria value.
		/// </summary>
		public const string CycleTimesSelectionCriteriaValue = "CycleTimes.SelectionCriteria.Value";

		/// <summary>
		/// Text ids for the different catalog titles
		/// </summary>
		public struct Catalog
		{
			/// <summary>
			/// Text id for the catalog title when CPU load is exceeded.
			/// </summary>
			public const string LoadExceeded = "CpuAssistant.Catalog.LoadExceeded";

			/// <summary>
			/// Text id for the catalog title when the minimum motion cycle is exceeded.
			/// </summary>
			public const string MinimumMotionCycleExceeded = "CpuAssistant.Catalog.MinimumMotionCycleExceeded";

			/// <summary>
			/// Text id for the catalog title when the kinematic uses the credit system.
			/// </summary>
			public const string CreditSystemNotSupported = "CpuAssistant.Catalog.CreditSystemNotSupported";

			/// <summary>
			/// Text id for the catalog title when base CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuBase = "CpuAssistant.Catalog.ExtensionCpuOn";

			/// <summary>
			/// Text id for the catalog title when motion control CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuM = "CpuAssistant.Catalog.ExtensionCpuOnM";

			/// <summary>
			/// Text id for the catalog description when motion control CPU load and communication CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuMcAndComDescription = "CpuAssistant.Catalog.ExtensionCpuOnMcAndCom.Description";

			/// <summary>
			/// Text id for the catalog title when base, motion control and failsafe CPU load is exceeded.
			/// </summary>
			public const string CpuLoadBase = "CpuAssistant.Catalog.LoadBy";

			/// <summary>
			/// Text id for the catalog title when base, motion control and failsafe CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByFMC = "CpuAssistant.Catalog.LoadByFMC";

			/// <summary>
			/// Text id for the catalog description when base, motion control and failsafe CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByMotionControlAndFailsafeDescription = "CpuAssistant.Catalog.LoadByMotionControlAndFailsafe.Description";

			/// <summary>
			/// Text id for the catalog title when base, motion control CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByMC = "CpuAssistant.Catalog.LoadByMC";

			/// <summary>
			/// Text id for the catalog description when base, motion control CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByMotionControlDescription = "CpuAssistant.Catalog.LoadByMotionControl.Description";

			/// <summary>
			/// Text id for the catalog title when base, failsafe CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByF = "CpuAssistant.Catalog.LoadByF";

			/// <summary>
			/// Text id for the catalog description when base, failsafe CPU load is exceeded.
			/// </summary>
			public const string CpuLoadByFailsafeDescription = "CpuAssistant.Catalog.LoadByFailsafe.Description";

			/// <summary>
			/// Text id for the catalog title when base, motion control CPU load, failsafe CPU load and communication CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuFMC = "CpuAssistant.Catalog.ExtensionCpuOnFMC";

			/// <summary>
			/// Text id for the catalog description when motion control CPU load, failsafe CPU load and communication CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuMcAndComAndFailDescription = "CpuAssistant.Catalog.ExtensionCpuOnMcAndComAndFail.Description";

			/// <summary>
			/// Text id for the catalog title when the load control group runtime exceeds the maximum.
			/// </summary>
			public const string RuntimeFlowGroup = "CpuAssistant.Catalog.RuntimeFlowGroup";

			/// <summary>
			/// Text id for the catalog title when failsafe CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuF = "CpuAssistant.Catalog.ExtensionCpuOnF";

			/// <summary>
			/// Text id for the catalog description when failsafe CPU load and communication CPU load is exceeded.
			/// </summary>
			public const string ExtensionOnCpuFailAndComDescription = "CpuAssistant.Catalog.ExtensionCpuOnFailAndCom.Description";
		}
	}
}
