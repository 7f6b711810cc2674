/*
 * Resolves value descriptors for an order number or a product group. The group comes from
 * PmdHelper.GetPmdProductGroup, and its descriptor dictionary is built by reflection from a
 * collection class named after the group. Every call creates a new collection instance, and a
 * group without such a class gives an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.PmdDataLib.Pmds;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    public static class PmdProducts
    {
        /// <summary>
        /// Returns null only when the order number matches no group. For a known group without the
        /// name, it throws InvalidOperationException, including when the group has no collection
        /// class.
        /// </summary>
        public static PmdDescr GetPmdDescr(string mlfb, PmdName pmdName)
        {
            PmdDescr pmdDescr = null;
            // Get ProductGroup from Mlfb
            PmdProductGroup group = PmdHelper.GetPmdProductGroup(mlfb);
            if (group != PmdProductGroup.None)
            {
                Dictionary<PmdName, PmdDescr> descrList = GetPmdDescrs(group);
                if (descrList != null)
                {
                    descrList.TryGetValue(pmdName, out pmdDescr);
                    if (pmdDescr == null)
                    {
                        throw new InvalidOperationException("unknown PmdKey '" + pmdName.ToString() + "' for mlfb'" + mlfb);
                    }
                }
            }

            return pmdDescr;
        }

        /// <summary>
        /// Same resolution as GetPmdDescr, but a missing group or name gives false instead of an
        /// exception.
        /// </summary>
        public static bool TryGetPmdDescr(string mlfb, PmdName pmdName, out PmdDescr pmdDescr)
        {
            pmdDescr = null;
            PmdProductGroup group = PmdHelper.GetPmdProductGroup(mlfb);
            if (group != PmdProductGroup.None)
            {
                Dictionary<PmdName, PmdDescr> descrList = GetPmdDescrs(group);
                descrList?.TryGetValue(pmdName, out pmdDescr);
                if (pmdDescr != null)
                    return true;
            }

            return false;
        }

        public static bool TryGetPmdDescr(PmdProductGroup group, PmdName pmdName, out PmdDescr pmdDescr)
        {
            Dictionary<PmdName, PmdDescr> descrList = GetPmdDescrs(group);
            if (descrList == null)
            {
                pmdDescr = null;
                return false;
            }

            return descrList.TryGetValue(pmdName, out pmdDescr);
        }

        public static PmdDescr GetPmdDescr(PmdProductGroup group, PmdName pmdName)
        {
            Dictionary<PmdName, PmdDescr> descrList = GetPmdDescrs(group);
            PmdDescr pmdDescr = null;
            descrList?.TryGetValue(pmdName, out pmdDescr);
            return pmdDescr;
        }

        /// <summary>
        /// Linear search over the descriptors by their Key. If several match, the first in
        /// dictionary enumeration order is returned.
        /// </summary>
        public static PmdDescr GetPmdDescrByKey(PmdProductGroup group, string pmdKey)
        {
            Dictionary<PmdName, PmdDescr> descrList = GetPmdDescrs(group);
            PmdDescr pmdDescr = null;
            if (descrList != null)
            {
                pmdDescr = descrList.FirstOrDefault(x => x.Value.Key == pmdKey).Value;
            }

            return pmdDescr;
        }

        public static Dictionary<PmdName, PmdDescr> GetPmdDescrs(PmdProductGroup group)
        {
            if (group != PmdProductGroup.None)
            {
                // Example: Pmd3RV resolves to
                // "Siemens.Dalrilin.PmdDataLib.Pmds.Pmd3RVDescrCollection". A name without an
                // assembly is looked up in the calling assembly and the core library only.
                Type type = Type.GetType($"Siemens.Dalrilin.PmdDataLib.Pmds.{group}DescrCollection");
                if (type != null)
                    return (Activator.CreateInstance(type) as IPmdDescrCollectionFactory).GetDescriptors();
            }

            return new Dictionary<PmdName, PmdDescr>();
        }
    }
}
