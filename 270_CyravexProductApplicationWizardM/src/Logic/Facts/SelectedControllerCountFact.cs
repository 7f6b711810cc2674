using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user.
// This is derived whenever the user changes any setting until the configuration ends.
internal class SelectedControllerCountFact : Fact
{
	public int Count { get; set; }

	/// <summary>
	/// A fixed Guid identity makes this a singleton fact.
	/// </summary>
	protected override IComparable GetId() => Id;

	private static readonly Guid Id = new Guid("0C7A8141-7D50-4A94-BB72-022DF640E081");
}
