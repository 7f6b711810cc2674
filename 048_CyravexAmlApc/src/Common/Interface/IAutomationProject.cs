/*
 * Combines a model node and a project tree with editable project information, manufacturer,
 * revision and sign texts.
 */
namespace Cyravex.Aml.Apc.Common.Interface
{
    public interface IAutomationProject : IModelBase, IAutomationProjectTree
    {
        string? ProjectInformation { get; set; }
        string? ProjectManufacturer { get; set; }
        string? ProjectRevision { get; set; }
        string? ProjectSign { get; set; }
    }
}
