/*
 * Adds the overall state icon bytes to general data.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public sealed class OverallState : GeneralData
    {
        public byte[] StateIcon { get; set; }
    }
}
