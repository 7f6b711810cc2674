/*
 * Mutable result list on top of the read-only view, allowing results to be appended singly or in
 * bulk, emptied and swapped.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.Results;

internal interface IResultList : IReadOnlyResultList
{
    void Add(IResult result);

    void AddRange(IEnumerable<IResult> results);

    void Clear();

    void Swap();
}
