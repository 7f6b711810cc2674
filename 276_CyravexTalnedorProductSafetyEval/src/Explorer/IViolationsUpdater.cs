/*
 * Contract with two Register overloads, one for a model Root and one for a PluginModule, plus a
 * parameterless Update.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

public interface IViolationsUpdater
{
    void Update();
    void Register(Root root);
    void Register(PluginModule module);
}
