using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Stellt alle verfügbaren Regeln bereit.
    /// </summary>
    public interface IRuleFactory
    {
        /// <summary>
        /// Bereitstellen aller aktiven Rules.
        /// </summary>
        /// <returns> Alle verfügbaren Rules. </returns>
        IEnumerable<IRule> Rules(ISolutionGraph graph);

        /// <summary>
        /// Bereitstellen aller aktiven Investigator.
        /// </summary>
        /// <returns> Alle verfügbaren Investigator. </returns>
        IEnumerable<IInvestigator> Investigators();
        
        /// <summary>
        /// Bereitstellen aller aktiven CatalogItemInvestigators.
        /// </summary>
        /// <returns> Alle verfügbaren Filterinvestigators. </returns>
        IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators();

        /// <summary>
        /// Bereitstellen aller aktiven Enforcer.
        /// </summary>
        /// <returns> Alle verfügbaren Enforcer. </returns>
        IEnumerable<IEnforcer> Enforcers();

        /// <summary>
        /// Bereitstellen aller aktiven Rectifier.
        /// </summary>
        /// <returns> Alle verfügbaren Rectifier. </returns>
        IEnumerable<IRectifier> Rectifiers();
    }
}
