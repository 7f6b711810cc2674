/*
 * Adds a section id and a sequence count to general sub-header data.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;

public class SubHeaderData: GeneralData
{
    public int SectionId { get; set; }
    public int SequenceCount { get; set; }
}
