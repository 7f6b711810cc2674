/*
 * The supplying side of a 24 V DC circuit: its maximum current, whether it is a selectivity
 * module, and the article behind it.
 */
using Cyravex.Business.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

internal interface IDc24VoltProvider
{
    ValueWithUnit CurrentMax { get; }
    bool IsSelectivityModule { get; }
    IArticle Article { get; }
}
