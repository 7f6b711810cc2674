/*
 * Declares the dialogs that add a feeder to an IEC or a UL infeed; the choice comes back through
 * callbacks, and an out flag reports cancellation.
 */
using System;

using Siemens.Dalrilin.CPD.Common;

using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;

public interface IAddFeederDialogService
{
	/// <summary>
	/// Only the IEC dialog also takes a callback for existing articles; the UL variant offers just
	/// the new-load callback.
	/// </summary>
	void ShowAddIecFeederDialog(IInfeedIec infeed, IReadOnlyGroup infeedGroup, Action<CpdElectricalLoadType> newLoadSelectedCallback, Action<ArticlesSelectedResult> existingArticlesSelectedCallback,
		out bool wasCancelled);

	void ShowAddUlFeederDialog(IInfeedUl infeed, IReadOnlyGroup infeedGroup, Action<CpdElectricalLoadType> newLoadSelectedCallback, out bool wasCancelled);
}
