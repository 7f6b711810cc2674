namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2
{
	using Business.SelectionTool.RulePrototype;
	using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

	/// <summary>
	/// Interface for all required devices for the RuleEngine.
	/// </summary>
	internal interface IMotionControlDevice : IBusinessObject
	{
		/// <summary>
		/// Gets the memory card.
		/// </summary>
		/// <value>The memory card.</value>
		IMemoryCard MemoryCard { get; }

		/// <summary>
		/// A string that identifies the MlfbInformation of the device of the device accessor.
		/// </summary>
		string DeviceTypeId { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is extended motion control active. Should be updated when a technology has changed, for example a kinematic has
		///  been added or a multicarrier track etc.
		/// </summary>
		/// <value><c>true</c> if this instance is extended motion control active; otherwise, <c>false</c>.</value>
		bool IsExtendedMotionControlActive { get; }

		/// <summary>
		/// Gets the CPU.
		/// </summary>
		ICpu Cpu { get; }

		/// <summary>
		/// Returns the count of the specified technology in this MC device.
		/// </summary>
		/// <param name="technologyName">Name of the technology.</param>
		/// <returns>Int value</returns>
		int ConfiguredTechnologyCount(string technologyName);

		/// <summary>
		/// Sets the technology count.
		/// </summary>
		/// <param name="technologyName">Name of the technology.</param>
		/// <param name="count">The count.</param>
		void SetTechnologyCount(string technologyName, int count);

		/// <summary>
		/// true if the device has a plugged cpu.
		/// </summary>
		/// <returns>True if the cpu is plugged.</returns>
		bool HasPluggedCpu();

		/// <summary>
		/// true if the device has kinematics with motion control or safety.
		/// </summary>
		/// <returns>True if safe kinematics are configured.</returns>
		bool HasSafeKinematicsEnabled();

		/// <summary>
		/// true if the device has safety accessories (Module Adapter, fail-safe I/O Module or device adapter).
		/// </summary>
		/// <returns>True if the device has safety accessories configured.</returns>
		bool HasSafeKinematicsAccessories();

		/// <summary>
		/// Sets the property in the device.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		void SetDeviceProperty(string propertyName, object value);

		/// <summary>
		/// Determines whether [the cpu is safe kinematics capable].
		/// </summary>
		/// <returns><c>true</c> if [the cpu is safe kinematics capable]; otherwise, <c>false</c>.</returns>
		bool IsCpuSafeKinematicsCapable();

		/// <summary>
		/// Gets the number of motion interpreters.
		/// </summary>
		/// <returns>Number of motion interpreters.</returns>
		int NumberOfMotionInterpreters();

		/// <summary>
		/// Gets the number of kinematics.
		/// </summary>
		/// <returns>Number of kinematics.</returns>
		int NumberOfKinematics();

		/// <summary>
		/// <c>true</c> if this instance is motion interpreter capable; otherwise, <c>false</c>.
		/// </summary>
		/// <returns>True if the instance is motion interpreter capable.</returns>
		bool IsMotionInterpreterCapable();
	}
}
