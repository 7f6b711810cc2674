using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a concurrency factor of a controller
// that can currently be selected. There might be multiple of
// these facts at any given time, where each of them represents
// one selectable option.
internal class AvailableConcurrencyFactorsFact : Fact
{
	public int Value { get; set; }

	/// <summary>
	/// The value itself is the identity, so two options with the same factor count as one fact.
	/// </summary>
	protected override IComparable GetId() => Value;
}
