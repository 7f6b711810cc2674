/*
 * A link between two partner references, with settable raw references and read-only source and
 * target id and type parts.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface IInternalLink
{
    string? ID { get; set; }
    string? Name { get; set; }
    string? RefPartnerSideA { get; set; }
    string? RefPartnerSideB { get; set; }
    string? SourceId { get; }
    string? SourceType { get; }
    string? TargetId { get; }
    string? TargetType { get; }
}
