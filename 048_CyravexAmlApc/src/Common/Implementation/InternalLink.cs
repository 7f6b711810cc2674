/*
 * Splits the A and B partner references at ':' into an id and a type. Only exactly two parts
 * match, so "x:y" gives id x and type y, while "x" or "x:y:z" give null.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common.Implementation;

internal class InternalLink : SystemUnitClassTypeInternalLink, IInternalLink
{
    private const char IdSeparator = ':';

    public string? SourceId => 
        RefPartnerSideA.Split(IdSeparator) is [var id, _] ? id : null;

    public string? SourceType =>
        RefPartnerSideA.Split(IdSeparator) is [_, var type] ? type : null;

    public string? TargetId => 
        RefPartnerSideB.Split(IdSeparator) is [var id, _] ? id : null;

    public string? TargetType =>
        RefPartnerSideB.Split(IdSeparator) is [_, var type] ? type : null;
}
