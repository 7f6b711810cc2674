// IStaticFeatureService: the feature service that the shell registers and hands to each plug-in's Configure
// (missing from the first commit; 016 resolves it, 267 registers it).
namespace Cyravex.Shared.FeatureFlag;

public interface IStaticFeatureService : IFeatureService
{
}
