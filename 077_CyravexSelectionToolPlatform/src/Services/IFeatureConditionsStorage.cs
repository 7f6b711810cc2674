// Missing from the first commit: the store of the feature conditions (FeatureConditionsStorage, FeaturesModesFromJson); 267 refreshes it at start.
using System;
using System.Threading.Tasks;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.Services;

public interface IFeatureConditionsStorage
{
    FeatureConditions GetKeyValue(Guid featureId);

    Task RefreshAsync();
}
