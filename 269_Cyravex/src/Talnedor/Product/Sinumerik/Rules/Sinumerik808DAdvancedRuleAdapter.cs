using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    /// <summary>
    /// Adapter that allows to use a rule of a Sinumerik device for the Sinumerik 808D Advanced product.
    /// </summary>
    internal class Sinumerik808DAdvancedRuleAdapter : IRule
    {
        /// <summary>
        /// A factory for creating wrapper.
        /// </summary>
        private readonly WrapperFactory _factory;

        /// <summary>
        /// The rule of the Sinumerik device being adapted.
        /// </summary>
        private readonly IRule<ISinumerikDevice> _rule;

        /// <summary>
        /// Passed to the factory on every execution to build the wrapped 808D Advanced devices.
        /// </summary>
        private readonly ISinumerik808DataProvider _dataProvider;

        /// <summary>
        /// Creates wrappers for the Sinumerik 808D Advanced SoC to allow the execution of the rule on each of the wrapped devices.
        /// </summary>
        /// <param name="factory">A factory for wrapping.</param>
        /// <param name="rule">Rule for the Sinumerik device.</param>
        public Sinumerik808DAdvancedRuleAdapter(WrapperFactory factory, IRule<ISinumerikDevice> rule, ISinumerik808DataProvider dataProvider)
        {
            _factory = factory;
            _rule = rule;
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Executes the wrapped rule with the wrapped devices.
        /// </summary>
        /// <returns>The result of the wrapped rules.</returns>
        public IEnumerable<IResult> Execute()
        {
            // The wrapped devices are created anew on each call and the results are flattened into
            // one sequence. No wrapped devices yields an empty result. The sequence is lazy, so
            // the rule runs only when the caller enumerates it, and runs again on each
            // enumeration.
            return _factory.Sinumerik808DAdvancedDevices(_dataProvider).SelectMany(sinumerikDevice => _rule.Execute(sinumerikDevice));
        }
    }
}
