/*
 * Holds the column header texts for the object editor table, together with a symbol text for each
 * measured column. Object name is the only column without a symbol. The caption properties are
 * init-only and must be given at creation.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public class ObjectEditorTableHeader : ITableHeader
{
    public string ObjectName { get; init; }
    public string PolarDistance { get; init; }
    public string PolarAngle { get; init; }
    public string Mass { get; init; }
    public string MHole { get; init; }
    public string Outerradius { get; init; }
    public string Innerradius { get; init; }
    public string Length { get; init; }
    public string Width { get; init; }
    public string InertiaOwn { get; init; }
    public string InertiaParallel { get; init; }
    public string MomentOfInertia { get; init; }
    /// <summary>
    /// The symbol texts have public setters, so they can be filled in or changed after the header
    /// object exists.
    /// </summary>
    public string PolarDistance_Symbol { get; set; }
    public string PolarAngle_Symbol { get; set; }
    public string Mass_Symbol { get; set; }
    public string MHole_Symbol { get; set; }
    public string Outerradius_Symbol { get; set; }
    public string Innerradius_Symbol { get; set; }
    public string Length_Symbol { get; set; }
    public string Width_Symbol { get; set; }
    public string InertiaOwn_Symbol { get; set; }
    public string InertiaParallel_Symbol { get; set; }
    public string MomentOfInertia_Symbol { get; set; }
}
