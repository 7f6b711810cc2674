/*
 * Digital and analog input and output module types, implicitly valued 0 to 3.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public enum ModuleType
    {
        DigitalInput,
        DigitalOutput,
        AnalogInput,
        AnalogOutput
    }
}
