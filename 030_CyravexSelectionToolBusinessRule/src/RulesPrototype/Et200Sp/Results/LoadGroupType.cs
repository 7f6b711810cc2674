/*
 * Classifies ET200SP load groups as BaseUnitA, BaseUnitU, BaseCarrier or Other; Other is first, so
 * it is the default value.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

internal enum LoadGroupType
{
    Other,
    BaseUnitA,
    BaseUnitU,
    BaseCarrier
}
