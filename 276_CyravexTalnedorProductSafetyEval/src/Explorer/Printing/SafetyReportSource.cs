/*
 * Carries the data for one report run: the model root, the creator, tester and manager names, and
 * the items to export. It also has a string Id drawn from a counter shared by all instances, which
 * GetName returns as well.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing
{
    public class SafetyReportSource : IReadOnlyAccessor, IReadOnlyLogicalConnectable
    {
        public SafetyReportSource(Root root, string creatorName, string testerName, string managerName, IEnumerable<object> exportItems)
        {
            Id = GetNextId().ToString();
            Root = root;
            CreatorName = creatorName;
            TesterName = testerName;
            ManagerName = managerName;
            ExportItems = exportItems;
        }

        /// <summary>
        /// Starts at -1 so the first instance gets Id "0", and because it is static the sequence is
        /// shared across all instances.
        /// </summary>
        private static int _id = -1;


        public Root Root { get; }
        
        public string CreatorName { get; }

        public string TesterName { get; }

        public string ManagerName { get; }

        public IEnumerable<object> ExportItems { get; }

        private int GetNextId()
        {
            // Wraps before overflowing: when _id is int.MaxValue - 1 it is reset to 0 and then
            // incremented, so the next Id is "1", not "0".
            if (_id + 1 == int.MaxValue)
            {
                _id = 0;
            }

            _id++;

            return _id;
        }


        public string GetName()
        {
            return Id;
        }

        public string Id { get; }

        public IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<ILogicalConnection> GetLogicalConnections()
        {
            throw new NotImplementedException();
        }
    }
}
