/*
 * Covers three motor operating cases, each building an info string from TInput alone, with no
 * gearbox description.
 */
namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface INonGearedInfoExtractor<TInput>
    {
        string ExtractInfoMainsMotorAtConverter(TInput motorDataForData);
        string ExtractInfoTreatedAsServo(TInput motorDataForData);
        string ExtractInfoConverterDutyMotor(TInput motorDataForData);
    }
}
