/*
 * Checks each changed "IdentCommunication" connection that runs from a device to an article and
 * compares how many connections lead into that article with its reader limit. It uses
 * "MaxReaderCountRf600" when the source device has a "ReaderRf600" article and the property is
 * set, and "MaxReaderCount" otherwise. When() fires only if there are changed connections of that
 * type. Then() fetches them again from the change-tracking service.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class ReaderToCommunicationModuleExceededRule : Base.BaseRule
    {
        public ReaderToCommunicationModuleExceededRule() : base()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// The service is resolved from the global fact locator on every access.
        /// </summary>
        protected Cyravex.ComponentModel.IChangeTrackingService ChangeTrackingService =>
            FactLocator.ResolveGlobal<Cyravex.ComponentModel.IChangeTrackingService>();

        private bool IgnorConntection(Connection connection)
        {
            ArgumentNullException.ThrowIfNull(connection, nameof(connection));
            // Connections of type "ET200AL" do not count against the reader limit.
            return connection.ConnectionType == "ET200AL";
        }

        public override void Then()
        {
            // Only connections reported as changed are checked. Unchanged ones are not
            // re-evaluated here.
            var comConnections = RuleHelper.GetChangedConnections(ChangeTrackingService, "IdentCommunication");

            foreach (var conn in comConnections)
            {
                var target = conn.Target as Article;
                // Connections whose target is not an Article, or whose source is not a Device, are
                // skipped.
                if (target == default) continue;

                var source = conn.Source as Device;
                if (source == default) continue;

                var HasReader = source.GetArticlesUnpluggedWithOrderOnly<Article>(SolutionGraph, true).Any(item => ProductService.IsMemberOfArticleGroup(item.Mlfb, "ReaderRf600"));
                var valueRf600 = ProductService.GetArticlePropertyValue(target.Mlfb, "MaxReaderCountRf600");
                // This counts every direct incoming connection of the target except "ET200AL"
                // ones, not just those from this source device.
                var connectedReaders = SolutionGraph.GetDirectIncomingConnections(target).Where(connection => !IgnorConntection(connection)).ToList();

                // If there is no Rf600 reader, or the Rf600 limit is missing, the general limit is
                // used instead.
                if (HasReader && !valueRf600.IsNull)
                {
                    // The check is strictly greater than. With a limit of 4, four connections pass
                    // and five raise a violation on the source device.
                    if (connectedReaders.Count > valueRf600.AsInt())
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation()
                        {
                            Object = source,
                            Rule = this
                        });
                    }
                }
                else
                {
                    var value = ProductService.GetArticlePropertyValue(target.Mlfb, "MaxReaderCount");
                    // An article without a "MaxReaderCount" value is not limited.
                    if (!value.IsNull)
                    {
                        if (connectedReaders.Count > value.AsInt())
                        {
                            ConstraintViolations.Add(new RuleConstraintViolation()
                            {
                                Object = source,
                                Rule = this
                            });
                        }
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var comConnections = RuleHelper.GetChangedConnections(ChangeTrackingService, "IdentCommunication");

            return comConnections.Any();
        }
    }
}
