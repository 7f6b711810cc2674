/*
 * Holds the id, name and type a controller is created with; the fact is identified by its
 * controller id alone.
 */
using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;

internal class CreateControllerFact : Fact
{
	public Guid ControllerId { get; set; }
	public string Name { get; set; }
	public ControllerType Type { get; set; }

	protected override IComparable GetId() => ControllerId;
}
