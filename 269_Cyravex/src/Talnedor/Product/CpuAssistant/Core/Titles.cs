namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
	/// <summary>
	/// Text ids for the titles used in the application.
	/// </summary>
	internal struct Titles
	{
		/// <summary>
		/// Text id for communication title cycle load.
		/// </summary>
		public const string CommunicationCycleLoad = "CpuAssistant.Loads.Title.Communication.CycleLoad";

		/// <summary>
		/// Text id for communication title cycle load description.
		/// </summary>
		public const string CommunicationCycleLoadDescription = "CpuAssistant.Loads.Title.Communication.CycleLoad.Description";

		/// <summary>
		/// Text id for motion control standard credits title.
		/// </summary>
		public const string MotionControlCreditsStandard = "CpuAssistant.Loads.Title.MotionControl.CreditsStandard";

		/// <summary>
		/// Text id for motion control standard credits title description.
		/// </summary>
		public const string MotionControlCreditsStandardDescription = "CpuAssistant.Loads.Title.MotionControl.CreditsStandard.Description";

		/// <summary>
		/// Text id for motion control extended credits title.
		/// </summary>
		public const string MotionControlCreditsExtended = "CpuAssistant.Loads.Title.MotionControl.CreditsExtended";

		/// <summary>
		/// Text id for motion control extended credits title description.
		/// </summary>
		public const string MotionControlCreditsExtendedDescription = "CpuAssistant.Loads.Title.MotionControl.CreditsExtended.Description";

		/// <summary>
		/// Text id for motion control cycle time title.
		/// </summary>
		public const string MotionControlCycleTime = "CpuAssistant.Loads.Title.MotionControl.MotionControlCycleTime";

		/// <summary>
		/// Text id for motion control cycle time title description.
		/// </summary>
		public const string MotionControlCycleTimeDescription = "CpuAssistant.Loads.Title.MotionControl.MotionControlCycleTime.Description";

		/// <summary>
		/// Text id for motion control runtime title.
		/// </summary>
		public const string MotionControlRuntime = "CpuAssistant.Loads.Title.MotionControl.Runtime";

		/// <summary>
		/// Text id for motion control runtime title description.
		/// </summary>
		public const string MotionControlRuntimeDescription = "CpuAssistant.Loads.Title.MotionControl.Runtime.Description";

		/// <summary>
		/// Text id for motion control cpu load title.
		/// </summary>
		public const string MotionControlCpuLoad = "CpuAssistant.Loads.Title.MotionControl.CpuLoad";

		/// <summary>
		/// Text id for motion control cpu load title description.
		/// </summary>
		public const string MotionControlCpuLoadDescription = "CpuAssistant.Loads.Title.MotionControl.CpuLoad.Description";

		/// <summary>
		/// Text id for failsafe calculation model title.
		/// </summary>
		public const string FailsafeCalculationModel = "CpuAssistant.Loads.Title.Failsafe.CalculationModel";

		/// <summary>
		/// Text id for failsafe calculation model title description.
		/// </summary>
		public const string FailsafeCalculationModelDescription = "CpuAssistant.Loads.Title.Failsafe.CalculationModel.Description";

		/// <summary>
		/// Text id for failsafe cycle runtime title.
		/// </summary>
		public const string FailsafeCycleRuntime = "CpuAssistant.Loads.Title.Failsafe.CycleRuntime";

		/// <summary>
		/// Text id for failsafe cycle runtime title description.
		/// </summary>
		public const string FailsafeCycleRuntimeDescription = "CpuAssistant.Loads.Title.Failsafe.CycleRuntime.Description";

		/// <summary>
		/// Text id for failsafe without interruptions title.
		/// </summary>
		public const string FailsafeWithoutInterruptions = "CpuAssistant.Loads.Title.Failsafe.WithoutInterruptions";

		/// <summary>
		/// Text id for failsafe without interruptions title title description.
		/// </summary>
		public const string FailsafeWithoutInterruptionsDescription = "CpuAssistant.Loads.Title.Failsafe.WithoutInterruptions.Description";

		/// <summary>
		/// Text id for failsafe runtime title.
		/// </summary>
		public const string FailsafeRuntime = "CpuAssistant.Loads.Title.Failsafe.Runtime";

		/// <summary>
		/// Text id for failsafe runtime title without motion control description.
		/// </summary>
		public const string FailsafeRuntimeWithoutMotionControlDescription = "CpuAssistant.Loads.Title.Failsafe.Runtime.Description";

		/// <summary>
		/// Text id failsafe max the reaction time.
		/// </summary>
		public const string FailsafeMaxReactionTime = "CpuAssistant.Loads.Title.Failsafe.MaxReactionTime";

		/// <summary>
		/// Text id for failsafe with title.
		/// </summary>
		public const string FailsafeWithMBase = "CpuAssistant.Loads.Title.Failsafe.With";

		/// <summary>
		/// Text id for failsafe with title.
		/// </summary>
		public const string FailsafeWithFMC = "CpuAssistant.Loads.Title.Failsafe.WithFMC";

		/// <summary>
		/// Text id for failsafe with title.
		/// </summary>
		public const string FailsafeWithF = "CpuAssistant.Loads.Title.Failsafe.WithF";

		/// <summary>
		/// Text id for failsafe with title description.
		/// </summary>
		public const string FailsafeWithMotionControlDescription = "CpuAssistant.Loads.Title.Failsafe.WithMotionControl.Description";

		/// <summary>
		/// Text id for failsafe with title description.
		/// </summary>
		public const string FailsafeRuntimeWithMotionControlDescription = "CpuAssistant.Loads.Title.Failsafe.RuntimeWithMotionControl.Description";

		/// <summary>
		/// Text id for cpu cycle time without title.
		/// </summary>
		public const string CpuCycleTimeWithoutBase = "CpuAssistant.Loads.Title.CPUCycleTime.Without";

		/// <summary>
		/// Text id for cpu cycle time without title.
		/// </summary>
		public const string CpuCycleTimeWithoutM = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutM";

		/// <summary>
		/// Text id for cpu cycle time without description.
		/// </summary>
		public const string CpuCycleTimeWithoutMotionControlDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutMotionControl.Description";

		/// <summary>
		/// Text id for cpu cycle time F title.
		/// </summary>
		public const string CpuCycleTimeWithoutF = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutF";

		/// <summary>
		/// Text id for cpu cycle time F without title description.
		/// </summary>
		public const string CpuCycleTimeWithoutFailsafeDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutFailsafe.Description";

		/// <summary>
		/// Text id for cpu cycle time with title.
		/// </summary>
		public const string CpuCycleTimeWithoutFMC = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutFMC";

		/// <summary>
		/// Text id for cpu cycle time with title description.
		/// </summary>
		public const string CpuCycleTimeWithoutMotionControlAndFailsafeDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutMotionControlAndFailsafe.Description";

		/// <summary>
		/// Text id for cpu cycle time with title.
		/// </summary>
		public const string CpuCycleTimeWithBase = "CpuAssistant.Loads.Title.CPUCycleTime.With";

		/// <summary>
		/// Text id for cpu cycle time with title.
		/// </summary>
		public const string CpuCycleTimeWithM = "CpuAssistant.Loads.Title.CPUCycleTime.WithM";

		/// <summary>
		/// Text id for cpu cycle time with title description.
		/// </summary>
		public const string CpuCycleTimeWithMotionControlDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithMotionControl.Description";

		/// <summary>
		/// Text id forcpu cycle time with title
		/// </summary>
		public const string CpuCycleTimeWithF = "CpuAssistant.Loads.Title.CPUCycleTime.WithF";

		/// <summary>
		/// Text id for with title description.
		/// </summary>
		public const string CpuCycleTimeWithFailsafeDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithFailsafe.Description";

		/// <summary>
		/// Text id for cpu cycle time with title.
		/// </summary>
		public const string CpuCycleTimeWithFMC = "CpuAssistant.Loads.Title.CPUCycleTime.WithFMC";

		/// <summary>
		/// Text id for cpu cycle time with title description.
		/// </summary>
		public const string CpuCycleTimeWithMotionControlAndFailsafeDescription = "CpuAssistant.Loads.Title.CPUCycleTime.WithMotionControlAndFailsafe.Description";
	}
}
