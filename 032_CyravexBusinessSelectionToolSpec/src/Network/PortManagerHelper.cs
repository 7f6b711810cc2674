/*
 * Works out which plugs fit a given port for a chosen cable by matching group memberships from
 * IGroupService. The cable's first group that is also a member of CableGroups, together with the
 * port's plug type group, selects the candidate plugs. MlfbFilterHelper trims these first. Then
 * either an FC group exclusion or the port filter that PortFilterFactory produces for the port
 * narrows them further.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Network.Ports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Network
{
    public static class PortManagerHelper
    {
        private static readonly PortFilterFactory PortFilterFactory = new PortFilterFactory();

        public static IEnumerable<Plug> GetPossiblePlugs(IProductService productService, ISolutionGraph solutionGraph, IGroupService groupService, Article article, string cableMlfb, Port forPort, bool alreadyHasConnector = false)
        {
            string portTypeGroup = forPort.PlugTypeGroup;

            // A port without a plug type group cannot be matched, so it raises
            // ArgumentNullException.
            if (string.IsNullOrEmpty(portTypeGroup)) { throw new ArgumentNullException(nameof(portTypeGroup)); }

            var cableTypes = groupService.GetGroupMembers("CableGroups").ToList();

            if (cableTypes == null || !cableTypes.Any())
            {
                throw new InvalidOperationException("cable types was not defined in database");
            }

            var cableTypeGroups = groupService.GetGroupNames(cableMlfb).ToList();

            if (cableTypeGroups == null || !cableTypeGroups.Any())
            {
                throw new InvalidOperationException("selected cable has no group definitions.");
            }

            // Intersect keeps the order of cableTypes, so the first CableGroups member the cable
            // belongs to wins; with no common group the result is an empty list rather than an
            // error.
            var matchingCableTypeGroup = cableTypes.Intersect(cableTypeGroups).FirstOrDefault();

            if (string.IsNullOrEmpty(matchingCableTypeGroup))
            {
                return new List<Plug>();
            }

            //*******************************************
            // filter stage
            //******************************************
            var plugMlfbs =
                groupService.GetIntersectGroupMembers(portTypeGroup, matchingCableTypeGroup, "Plug")
                    .ToList();

            plugMlfbs = MlfbFilterHelper.ExceptBaseOn(productService, plugMlfbs).ToList();

            // When FC plugs must be excluded and no connector is present yet, plugs in either FC
            // cable group are dropped and the port filter is not applied.
            if (NeedToFilterFcPlugs(productService, solutionGraph, article) && !alreadyHasConnector)
            {
                return plugMlfbs.Where(mlfb => !productService.IsMemberOfArticleGroup(mlfb, "IE_FC_Cable_2x2") &&
                                               !productService.IsMemberOfArticleGroup(mlfb,
                                                   "IE_FC_Cable_4x2")).Select(plugMlfb => new Plug(plugMlfb)).ToList();
            }

            return CreatePlugFilter(forPort, solutionGraph, productService)
                .FilterPlugs(plugMlfbs.Select(plugMlfb => new Plug(plugMlfb)), forPort)
                .ToList();
        }

        /// <summary>
        /// Checks the article itself if it is in the Interfacemodule group, otherwise its parent;
        /// returns false when there is no parent.
        /// </summary>
        private static bool NeedToFilterFcPlugs(IProductService productService, ISolutionGraph solutionGraph,
            Article article)
        {
            var fdmArticle = article;

            if (!productService.IsMemberOfArticleGroup(fdmArticle.Mlfb, "Interfacemodule"))
            {
                fdmArticle = solutionGraph.GetParent<Article>(article);
                if (fdmArticle == null)
                    return false;
            }

            var plugsAvailable = productService.GetPropertyValueById(fdmArticle.Mlfb, "FcPlugsAvailable");

            // Filtering applies only when FcPlugsAvailable is present and false; a missing
            // property or a true value gives false.
            return !plugsAvailable.IsNull && !plugsAvailable.AsBool();
        }

        private static IPortFilter CreatePlugFilter(Port forPort, ISolutionGraph forSolutionGraph, IProductService productService)
            => PortFilterFactory.ProduceFilter(forPort, forSolutionGraph, productService);
    }
}
