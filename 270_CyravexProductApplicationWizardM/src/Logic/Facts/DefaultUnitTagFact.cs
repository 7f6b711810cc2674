using System;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created.
internal class DefaultUnitTagFact : Fact
{
	/// <summary>
	/// Always the "none" unit tag from the tag provider.
	/// </summary>
	public string TagGuid => EquipmentTagProvider.NoneUnitTag.Guid;
	protected override IComparable GetId() => TagGuid;
}
