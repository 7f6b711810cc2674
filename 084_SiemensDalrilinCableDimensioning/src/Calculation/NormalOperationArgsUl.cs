using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
	/// <summary>
	/// Class for normal operation Ul arguments
	/// </summary>
	public class NormalOperationArgsUl
	{
		/// <summary>
		/// Gets or sets the current
		/// </summary>
		public double Current { get; set; }

		/// <summary>
		/// Gets or sets the airTemperature
		/// </summary>
		public double AmbientAirTemp { get; set; }

		/// <summary>
		/// Gets or sets the numOfConductorsInCableDuct
		/// </summary>
		public int NumOfConductorsInCableDuct { get; set; }

		/// <summary>
		/// Gets or sets the cableSection
		/// </summary>
		public Section CableSection { get; set; }

		/// <summary>
		/// Gets or sets the selected standard
		/// </summary>
		public Standard Standard { get; set; }

		/// <summary>
		/// Gets or sets the MaxTerminalTemperature
		/// </summary>
		public UlTerminalTemperature MaxTerminalTemperature { get; set; }

		/// <summary>
		/// Gets or sets conductor material
		/// </summary>
		public UlConductorType ConductorMaterial { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="NormalOperationArgsUl"/> class.
		/// </summary>
		/// <param name="current">The current</param>
		/// <param name="airTemperature">The temp</param>
		/// <param name="numOfConductorsInCableDuct">Number of conductors in cable duct</param>
		/// <param name="cableSection">The cable section></param>
		/// <param name="standard">The selected standard.</param>
		/// <param name="maxTerminalTemperature">Max cable temperature.</param>
		/// <param name="conductorMaterial">Conductor material</param>
		public NormalOperationArgsUl(double current,
			double airTemperature,
			int numOfConductorsInCableDuct,
			Section cableSection,
			Standard standard,
			UlTerminalTemperature maxTerminalTemperature,
			UlConductorType conductorMaterial)
		{
			// Plain data holder. The constructor copies every argument unchanged and checks none
			// of them, so range checks such as a conductor count above zero are left to the
			// calculations that read these values.
			Current = current;
			// The constructor parameter is named airTemperature, but it is stored in
			// AmbientAirTemp.
			AmbientAirTemp = airTemperature;
			NumOfConductorsInCableDuct = numOfConductorsInCableDuct;
			CableSection = cableSection;
			Standard = standard;
			MaxTerminalTemperature = maxTerminalTemperature;
			ConductorMaterial = conductorMaterial;
		}
	}
}
