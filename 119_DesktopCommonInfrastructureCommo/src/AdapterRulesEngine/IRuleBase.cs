/*
 * Root rule contract; StorageChangeListener4Type logs Name after each run.
 */
namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IRuleBase
{
	string Name { get; }

}
