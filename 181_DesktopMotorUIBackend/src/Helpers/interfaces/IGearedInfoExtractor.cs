/*
 * Extracts info strings from TInput for three motor operating cases, each of which also takes a
 * gearbox short description.
 */
namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IGearedInfoExtractor<TInput>
    {
        string ExtractInfoMainsMotorAtConverter(TInput motorDataForData, string gearboxShortDescription);
        string ExtractInfoTreatedAsServo(TInput motorDataForData, string gearboxShortDescription);

        string ExtractInfoConverterDutyMotor(TInput motorDataForData, string gearboxShortDescription);
    }
}
