/*
 * Holds the user's number of parallel line modules as an immutable value and writes it into a
 * configuration context dictionary under the parallel-line-modules key. Two instances count as
 * equal and hash alike exactly when their counts match. Cloning creates a new instance with the
 * same count.
 */
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.LineModule.ProductData;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.DomainServices.LineModuleUpdateArticles.ConfigInputBuilder;

public class ConfigInput4NumberOfParallel : EqualityComparerBase<ConfigInput4NumberOfParallel>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    public int Value {get;}

    public ConfigInput4NumberOfParallel(int value)
    {
        Value = value;
    }

    public void UpdateContextWithUserInput(Dictionary<string, object>? context)
    {
        if (context == null)
        {
            return;
        }

        // The indexer overwrites any existing entry rather than throwing, so repeated calls simply
        // store the latest count. A null context was already skipped above.
        context[ConfigContextList.NumberOfParallelLineModules] = Value;
    }

    public IConfigInputFromController Clone()
    {
        return new ConfigInput4NumberOfParallel(Value);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not ConfigInput4NumberOfParallel configInput4NumberOfParallel)
        {
            return false;
        }

        if (Value != configInput4NumberOfParallel.Value)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Only Value takes part in the hash, matching Equals so equal inputs land in the same
        // bucket.
        return HashCode.Combine(Value);
    }
}
