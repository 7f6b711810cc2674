/*
 * Holds no data; it implements IFact, so only an instance's presence can say anything.
 */
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class MigrationCompletedFact : IFact
{
}
