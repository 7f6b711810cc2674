/*
 * Selects between two association modes, MappingSource (0) and MappingTarget (1).
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum MappingAssociationModes
{
    MappingSource,
    MappingTarget
}
