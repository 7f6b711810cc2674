/*
 * Holds one peak or effective value row: required and available values, utilization and motor
 * current, all as text.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class PeakAndEffectiveValuesRow
    {
        public string Name { get; set; }
        
        public string RequiredValue { get; set; }
        
        public string AvailableValue { get; set; }
        
        public string Utilization { get; set; }

        public string MotorCurrent { get; set; }
    }
}
