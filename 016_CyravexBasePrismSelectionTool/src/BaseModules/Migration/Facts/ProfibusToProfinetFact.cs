/*
 * A rule fact carrying one settable flag, set at construction, that states whether Profibus is
 * migrated to Profinet.
 */
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class ProfibusToProfinetFact : IFact
{
	public ProfibusToProfinetFact(bool migrateProfibusToProfinet)
	{
		MigrateProfibusToProfinet = migrateProfibusToProfinet;
	}

	public bool MigrateProfibusToProfinet { get; set; }
}
