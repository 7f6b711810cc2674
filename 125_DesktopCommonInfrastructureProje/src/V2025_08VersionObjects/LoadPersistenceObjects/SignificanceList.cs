/*
 * Named serializable list type whose elements are Significances records.
 */
using System;
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    [Serializable]
    public class SignificanceList : List<Significances>
    {
        /// <summary>
        /// Capacity only reserves storage; Count stays zero.
        /// </summary>
        public SignificanceList(int capacity) : base(capacity)
        {
        }

        public SignificanceList()
        {
        }
    }
}
