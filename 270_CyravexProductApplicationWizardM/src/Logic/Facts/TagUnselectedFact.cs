/*
 * Holds a single guid string, which is also this fact's whole identity.
 */
using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

internal class TagUnselectedFact : Fact
{
	public String Guid { get; set; }

	protected override IComparable GetId() => Guid;
}
