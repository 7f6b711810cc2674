/*
 * Carries the inputs for sizing a cable under normal operating load, plus an optional minimum
 * cross section. Both value constructors fill the common properties through Init and differ only
 * in the minimum cross section, which defaults to 0.0. ToString writes a one-line,
 * culture-independent summary of the inputs.
 */
using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    /// <summary>
    /// Arguments for IEC cable calculation with normal operation load.
    /// </summary>
    public class NormalOperationArgsIec
    {
        public double AmbientAirTemp { get; set; }
        public IECInstallationMethod InstallationMethod { get; set; }
        public IsolationMaterial IsolationMaterial { get; set; }
        /// <summary>
        /// 0.0 means no lower limit. The constructor without a minimumCrossSection parameter stores
        /// 0.0 here.
        /// </summary>
        public double MinimumCrossSection { get; set; }
        public ConductorMaterial ConductorMaterial { get; set; }
        public int NumOfCircuiutsInCableDuct { get; set; }
        public double RatedCurrent { get; set; }

        /// <summary>
        /// Leaves every property at its type default, so each property has to be set individually
        /// afterwards.
        /// </summary>
        public NormalOperationArgsIec()
        { }

        /// <summary>
        /// Constructor with minimum cross section limitation.
        /// Advice: Set ratedCurrent to 0.0 if cable length, for example, requires a minimal cross section.
        /// </summary>
        public NormalOperationArgsIec(double ratedCurrent, double temperature, int numOfCircuitsInCableDuct, IECInstallationMethod method, 
            ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial, double minimumCrossSection)
        {
            Init(ratedCurrent, temperature, numOfCircuitsInCableDuct, method, conductorMaterial, isolationMaterial);
            MinimumCrossSection = minimumCrossSection;
        }

        public NormalOperationArgsIec(double ratedCurrent, double temperature, int numOfCircuitsInCableDuct, IECInstallationMethod method, 
            ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial)
        {
            Init(ratedCurrent, temperature, numOfCircuitsInCableDuct, method, conductorMaterial, isolationMaterial);
            MinimumCrossSection = 0.0;
        }

        /// <summary>
        /// Uses invariant-culture formatting, so decimal separators do not depend on the locale.
        /// MinimumCrossSection is not included, and AmbientAirTemp is labeled Temperature.
        /// </summary>
        public override string ToString()
        {
            var propertyName = new StringBuilder();
            propertyName.Append("NormalOperationArgsIec:");
            propertyName.Append(" RatedCurrent = " + RatedCurrent.ToString(CultureInfo.InvariantCulture));
            propertyName.Append(" Temperature = " + AmbientAirTemp.ToString(CultureInfo.InvariantCulture));
            propertyName.Append(" NumOfCircuiutsInCableDuct = " + NumOfCircuiutsInCableDuct.ToString(CultureInfo.InvariantCulture));
            propertyName.Append(" InstallationMethod = " + InstallationMethod.ToString());
            propertyName.Append(" ConductorMaterial = " + ConductorMaterial.ToString());
            propertyName.Append(" IsolationMaterial = " + IsolationMaterial.ToString());
            return propertyName.ToString();
        }

        /// <summary>
        /// Shared by both value constructors. It sets every property except MinimumCrossSection,
        /// which each constructor assigns afterwards.
        /// </summary>
        private void Init(double ratedCurrent, double temperature, int numOfCircuitsInCableDuct, IECInstallationMethod method, 
            ConductorMaterial conductorMaterial, IsolationMaterial isolationMaterial)
        {
            RatedCurrent = ratedCurrent;
            AmbientAirTemp = temperature;
            NumOfCircuiutsInCableDuct = numOfCircuitsInCableDuct;
            InstallationMethod = method;
            ConductorMaterial = conductorMaterial;
            IsolationMaterial = isolationMaterial;
        }
    }
}
