/*
 * Stores clones of a request's input and output, plus a UTC timestamp set on creation and on each
 * refresh; the cache sorts on this timestamp to choose which entries to evict. A default output is
 * stored as default, without cloning.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Common.ApplicationServices.Commons;

internal class RequestCacheEntry<TInputData, TOutputData>
	where TInputData : ICloneable<TInputData>
	where TOutputData : ICloneable<TOutputData>
{
	public TInputData InputData { get; private set; }

	public TOutputData OutputData { get; private set; }

	public DateTime LastAccess { get; private set; }

	public void RefreshAccessTimeStamp()
	{
		LastAccess = DateTime.UtcNow;
	}

	public RequestCacheEntry(TInputData inputData, TOutputData outputData)
	{
		LastAccess = DateTime.UtcNow;
		InputData = inputData.Clone();

		if (!Equals(outputData, default(TOutputData)))
			OutputData = outputData.Clone();
		else
			OutputData = default!;
	}
}
