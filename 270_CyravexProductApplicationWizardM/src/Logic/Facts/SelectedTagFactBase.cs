/*
 * Pairs a controller id with a tag guid string; only the controller id forms the fact's identity.
 */
using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

internal class SelectedTagFactBase : Fact
{
	public Guid ControllerId { get; set; }

	public string TagGuid { get; set; }

	protected override IComparable GetId() => ControllerId;
}
