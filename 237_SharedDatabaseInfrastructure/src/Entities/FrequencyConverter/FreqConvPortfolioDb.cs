/*
 * Lists the functions and options one converter offers. Fieldbus, SafetyFunctions and Certificates
 * are nullable enums, so null marks "no value" apart from the enum's 0. Installation,
 * MotionControl and ControlMethod always hold some enum value.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvPortfolioDb
    {
        public TechnologyFieldbusDb? Fieldbus { get; set; }
        public FreqConvInstallationDb Installation { get; set; }
        public bool MachineEncoder { get; set; }
        public TechnologyMotionControlDb MotionControl { get; set; }
        public bool? RegenerativeBrake { get; set; }
        public ControlMethodDb ControlMethod { get; set; }
        public SafetyFunctionDb? SafetyFunctions { get; set; }
        public ProductCertificateDb? Certificates { get; set; }
        public bool? ReluctanceSystem { get; set; }
        public bool? Failsafe { get; set; }
    }
}
