/*
 * Common base for migration rules. The constructor tags each rule with RuleType "Info". Services
 * and shared objects are read from the fact locator's global scope on every property access, so a
 * rule sees whatever is registered at that moment. MarkAsDone and IsDone pair up: MarkAsDone
 * inserts a RulePassedFact for the rule type T in this rule's scope, and IsDone later finds it
 * through the IRulePassedFact<T> interface.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules
{
    public abstract class BaseMigrationRule : Rule.Rule
    {
        protected BaseMigrationRule()
        {
            RuleType = "Info";
        }

        protected IProductService ProductService
        {
            get { return FactLocator.ResolveGlobal<IProductService>(); }
        }

        /// <summary>
        /// True as soon as any passed fact for T resolves in this rule's scope, whether it was
        /// inserted by MarkAsDone or directly by another rule.
        /// </summary>
        protected bool IsDone<T>() where T : IRule
        {
            return FactLocator.Resolve<Rule.Fact.IRulePassedFact<T>>(this).Any();
        }

        protected void MarkAsDone<T>() where T : IRule
        {
            FactLocator.Insert(new Rule.Fact.RulePassedFact<T>(), this);
        }

        /// <summary>
        /// Runs the base action first. It then throws a RuleException if no IProductService is
        /// registered globally, so derived rules that call base.Then() first can use ProductService
        /// without a null check.
        /// </summary>
        public override void Then()
        {
            base.Then();
            if (ProductService == null)
            {
                throw new RuleException(this, "product service not set as global");
            }
        }

        protected ICalculationServiceLocator CalculationServiceLocator
        {
            get { return FactLocator.ResolveGlobal<ICalculationServiceLocator>(); }
        }

        protected System.Globalization.CultureInfo CurrentCultureInfo
        {
            get { return FactLocator.ResolveGlobal<System.Globalization.CultureInfo>(); }
        }


        protected IDeviceFactoryService DeviceFactoryService
        {
            get { return FactLocator.ResolveGlobal<IDeviceFactoryService>(); }
        }

        protected InfoManager MigrationInfoManager
        {
            get { return FactLocator.ResolveGlobal<InfoManager>(); }
        }

        protected ISolutionGraph SourceSolutionGraph
        {
            get { return FactLocator.ResolveGlobal<ISolutionGraph>(); }
        }
    }
}
