/*
 * Per-section inputs for IEC sizing: installation method, conductor and isolation material,
 * overload-condition temperature and an I2 current factor, on top of the base fields. The
 * controller passes the installation method and materials to NormalOperationIec and
 * GetMinimumCrossSection, and IkArgsIec writes these objects into its log text.
 */
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableSectionSpecificArgsIec : CableSectionSpecificArgsBase
    {
        public IECInstallationMethod InstallationMethod { get; set; }
        public ConductorMaterial ConductorMaterial { get; set; }
        public IsolationMaterial IsolationMaterial { get; set; }
        public double OverloadConditionTemperature { get; set; }
        public double CurrentI2FactorIec60947 { get; set; }

        /// <summary>
        /// The method and material values come first, then the base values, with the overload
        /// temperature and current factor placed before cable length.
        /// </summary>
        public CableSectionSpecificArgsIec
            (
                IECInstallationMethod installationMethod,
                IsolationMaterial isolationMaterial,
                ConductorMaterial conductorMaterial,
                int numbersOfCableInDuct,
                double ambientAirTemperature,
                double overloadConditionTemp,
                double currentI2FactorIec60947,
                int cableLength,
                double ratedCurrent,
                Section section
            )
            : base
             (
                 numbersOfCableInDuct,
                 ambientAirTemperature,
                 cableLength,
                 ratedCurrent,
                 section
             )
        {
            InstallationMethod = installationMethod;
            IsolationMaterial = isolationMaterial;
            ConductorMaterial = conductorMaterial;
            OverloadConditionTemperature = overloadConditionTemp;
            CurrentI2FactorIec60947 = currentI2FactorIec60947;
        }

        /// <summary>
        /// Copy constructor: the base first receives zeros and Section.InsideBeforeContactor. When
        /// src is null, these stay, and the remaining properties keep their default values.
        /// Otherwise every member is copied from src.
        /// </summary>
        public CableSectionSpecificArgsIec(CableSectionSpecificArgsIec? src)
            : base
             (
                 0, 0.0, 0, 0.0, Section.InsideBeforeContactor
             )
        {
            if (src != null)
            {
                NumbersOfCableInDuct = src.NumbersOfCableInDuct;
                AmbientAirTemperature = src.AmbientAirTemperature;
                CableLength = src.CableLength;
                RatedCurrent = src.RatedCurrent;
                Section = src.Section;
                InstallationMethod = src.InstallationMethod;
                IsolationMaterial = src.IsolationMaterial;
                ConductorMaterial = src.ConductorMaterial;
                OverloadConditionTemperature = src.OverloadConditionTemperature;
                CurrentI2FactorIec60947 = src.CurrentI2FactorIec60947;
            }
        }

        public override string ToString()
        {
            var str = new StringBuilder();
            AddToStringBuilder(str);
            return str.ToString();
        }

        /// <summary>
        /// Logs the materials and installation method after the base fields;
        /// OverloadConditionTemperature and CurrentI2FactorIec60947 are not written.
        /// </summary>
        public override void AddToStringBuilder(StringBuilder? stringBuilder)
        {
            if (stringBuilder == null)
                return;

            base.AddToStringBuilder(stringBuilder);

            stringBuilder.Append("ConductorMaterial=").Append(ConductorMaterial.ToString()).Append(", ");
            stringBuilder.Append("InstallationMethod=").Append(InstallationMethod.ToString()).Append(", ");
            stringBuilder.Append("IsolationMaterial=").Append(IsolationMaterial.ToString()).Append(", ");
        }
    }
}
