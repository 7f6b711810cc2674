/*
 * Holds an account's export contingent: the hourly and monthly export counters, the time of the
 * latest export and a limited flag, serialized under lower-case member names such as
 * "contingentHour". The two-argument constructor fills Id and AccountId with int.MaxValue and
 * LatestExport with DateTime.MinValue. Exceeded compares the counters against fixed caps of 3 per
 * hour and 30 per month.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core
{

    [DataContract]
    public struct ContingentInfo : IContingentInfo
    {
        private const int MaxPerMonth = 30;
        private const int MaxPerHour = 3;
        
        public ContingentInfo(int perMonth, int perHour)
        {
            Id = int.MaxValue;
            AccountId = int.MaxValue;
            PerMonth = perMonth;
            PerHour = perHour;
            Limited = true;
            LatestExport = DateTime.MinValue;
        }

        public ContingentInfo(int id, int accountId, DateTime latestExport, int perHour, int perMonth, bool limited)
        {
            Id = id;
            AccountId = accountId;
            LatestExport = latestExport;
            PerHour = perHour;
            PerMonth = perMonth;
            Limited = limited;
        }

        [DataMember(Name = "id")]
        public int Id { get; set; }
        
        [DataMember(Name = "accountId")]
        public int AccountId { get; set; }

        [DataMember(Name = "latestExport")]
        public DateTime LatestExport { get; set; }
        
        [DataMember(Name = "contingentHour")]
        public int PerHour { get; set; }
        
        [DataMember(Name = "contingentMonth")]
        public int PerMonth { get; set; }
        
        [DataMember(Name = "limited")]
        public bool Limited { get; set; }

        /// <summary>
        /// True as soon as either counter reaches its cap. For example, PerHour 3 with PerMonth 0
        /// is exceeded, and PerHour 2 with PerMonth 29 is not. Limited is not consulted.
        /// </summary>
        public bool Exceeded => PerHour >= MaxPerHour || PerMonth >= MaxPerMonth;
    }
}
