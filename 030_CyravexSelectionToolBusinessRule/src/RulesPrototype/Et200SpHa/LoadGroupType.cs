/*
 * Classifies ET200SP HA load groups as SpHa, Sp or Ex; it is separate from the ET200SP Results
 * enum of the same name.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal enum LoadGroupType
{
    SpHa,
    Sp,
    Ex
}
