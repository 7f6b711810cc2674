/*
 * Holds the CPU MLFB chosen for one controller; the fact is identified by the controller id only.
 */
using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;

internal class CreateCpuFact : Fact
{
	public Guid ControllerId { get; set; }
	public string Mlfb { get; set; }

	protected override IComparable GetId() => ControllerId;
}
