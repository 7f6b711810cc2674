using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a ControllerType that can currently
// be selected. There might be multiple of
// these facts at any given time, where each of them represents
// one selectable option.
internal class AvailableControllerTypeFact : Fact
{
	public ControllerType ControllerType { get; set; }
	public int Sorting { get; set; }

	/// <summary>
	/// Identity is the controller type alone, so Sorting does not separate two facts with the same
	/// type.
	/// </summary>
	protected override IComparable GetId() => ControllerType;
}
