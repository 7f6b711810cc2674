using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper
{
   /// <summary>
   /// This helper class is used to retrieve
   /// a valid <see cref="ILoadGroupsEt200SpFact"/> instance.<br/>
   /// </summary>
   internal class LoadGroupsHelper
   {
      #region Public APIs

      public LoadGroupsHelper( IProductService productService, ISolutionGraph solutionGraph )
      {
         _productService = productService;
         _solutionGraph = solutionGraph;
      }

      /// <summary>
      /// Splits the device's load groups into motor-starter, potential-distributor and remaining
      /// groups for the fact.
      /// </summary>
      public ILoadGroupsEt200SpFact GetLoadGroupFact( Device device )
      {
         //Get all load groups
         var allLoadGroups = CalculationServiceEt200Sp.GetLoadGroups( device, _solutionGraph, _productService ).ToList();

         //Split into terminal, motor bypass starter load groups
         var motorBypassStarterLoadGroups = GetMotorStarterLoadGroups( allLoadGroups ).ToList();
         var potentialDistributorLoadGroups = GetPotentialDistributorLoadGroups( allLoadGroups ).ToList();
         // Except removes by equality and also drops duplicates; a group that is both a motor
         // starter and a potential distributor appears in both lists but not in the rest.
         var rest = allLoadGroups.Except( motorBypassStarterLoadGroups ).Except( potentialDistributorLoadGroups );

         return new LoadGroupsEt200SpFact(
                                          device,
                                          rest,
                                          motorBypassStarterLoadGroups,
                                          potentialDistributorLoadGroups
                                         );
      }
      
      private IEnumerable<LoadGroupAccessory> GetMotorStarterLoadGroups(
         IEnumerable<LoadGroupAccessory> loadGroups )
      {
         return loadGroups.Where(
                                 lg => lg.Modules.Any(
                                                      m => _productService.IsMemberOfArticleGroup(
                                                                                                  m.Mlfb,
                                                                                                  "MotorStarter" )
                                                     )
                                );
      }

      /// <summary>
      /// Sorts out the load groups using a potential distributor.<br/>
      /// Potential distributor as terminal block can be used with all
      /// types of load groups, but for the purposes of the calculation and
      /// article set selection, the potential distributor will be seperated.
      /// </summary>
      private IEnumerable<LoadGroupAccessory> GetPotentialDistributorLoadGroups(
         IEnumerable<LoadGroupAccessory> loadGroups )
      {
         // Only the first module decides, and empty groups are excluded because of ElementAt(0).
         return loadGroups.Where( lg =>
                                     lg.Modules.Any()
                                     && Et200SpHelper.IsPotModule(
                                                                  _productService,
                                                                  lg.Modules.ElementAt( 0 ).Mlfb ) );
      }

      #endregion

      #region Private members

      private readonly IProductService    _productService;
      private readonly ISolutionGraph     _solutionGraph;

      #endregion
   }
}
