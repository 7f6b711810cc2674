/*
 * Plain mutable record of a module row's settings, where every member except Temperature may be
 * null, meaning not set.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

public class ModuleRowBackup
{
    public string? ConnectionType { get; set; }
    public int? Count2Option { get; set; }
    public int? CountOption { get; set; }
    public string? Mlfb { get; set; }
    public string? ModuleScope { get; set; }
    public string? ModuleType { get; set; }
    public bool Temperature { get; set; }
}
