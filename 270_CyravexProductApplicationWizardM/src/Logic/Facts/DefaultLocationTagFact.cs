using System;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created.
internal class DefaultLocationTagFact : Fact
{
	/// <summary>
	/// Always the "none" location tag from the tag provider.
	/// </summary>
	public string TagGuid => EquipmentTagProvider.NoneLocationTag.Guid;
	protected override IComparable GetId() => TagGuid;
}
