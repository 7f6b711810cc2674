/*
 * Fixed lists of article-number strings, one method per interface-module variant named in the
 * method. Each method is an iterator, so every call yields a new sequence in the written order and
 * nothing is computed until it is enumerated. Several variants return the same entries in the same
 * order: InterfaceModuleHs and InterfaceModuleHf2Ba (eight items), InterfaceModuleHf and
 * InterfaceModuleRedundancy (twelve items), and InterfaceModuleSt and InterfaceModuleMfHf (three
 * items). A change meant for several variants must therefore be made in each method separately.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems
{
    internal static class BusAdaptersFor
    {
        public static IEnumerable<string> InterfaceModuleSt()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AM00-0AA0";
        }

        public static IEnumerable<string> InterfaceModuleHs()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AG00-0AA0";
            yield return "6ES7193-6AG20-0AA0";
            yield return "6ES7193-6AG40-0AA0";
            yield return "6ES7193-6AP00-0AA0";
            yield return "6ES7193-6AP20-0AA0";
            yield return "6ES7193-6AP40-0AA0";
        }

        /// <summary>
        /// Takes the eight entries of InterfaceModuleHs and adds three after the fifth and one at
        /// the end, giving twelve.
        /// </summary>
        public static IEnumerable<string> InterfaceModuleHf()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AG00-0AA0";
            yield return "6ES7193-6AG20-0AA0";
            yield return "6ES7193-6AG40-0AA0";
            yield return "6ES7193-6AG50-0AA0";
            yield return "6ES7193-6AG60-0AA0";
            yield return "6ES7193-6AG70-0AA0";
            yield return "6ES7193-6AP00-0AA0";
            yield return "6ES7193-6AP20-0AA0";
            yield return "6ES7193-6AP40-0AA0";
            yield return "6ES7193-6AM00-0AA0";
        }

        public static IEnumerable<string> InterfaceModuleHf2Ba()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AG00-0AA0";
            yield return "6ES7193-6AG20-0AA0";
            yield return "6ES7193-6AG40-0AA0";
            yield return "6ES7193-6AP00-0AA0";
            yield return "6ES7193-6AP20-0AA0";
            yield return "6ES7193-6AP40-0AA0";
        }

        /// <summary>
        /// Holds exactly the union of InterfaceModuleSiplusSt and InterfaceModuleSiplusHf(true),
        /// six entries, in its own order.
        /// </summary>
        public static IEnumerable<string> InterfaceModuleHf2BaSiplus()
        {
            yield return "6AG1193-6AR00-7AA0";
            yield return "6AG1193-6AF00-7AA0";
            yield return "6AG1193-6AM00-7AA0";
            yield return "6AG1193-6AP00-2AA0";
            yield return "6AG1193-6AG20-2AA0";
            yield return "6AG1193-6AG00-2AA0";
        }

        public static IEnumerable<string> InterfaceModuleRedundancy()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AG00-0AA0";
            yield return "6ES7193-6AG20-0AA0";
            yield return "6ES7193-6AG40-0AA0";
            yield return "6ES7193-6AG50-0AA0";
            yield return "6ES7193-6AG60-0AA0";
            yield return "6ES7193-6AG70-0AA0";
            yield return "6ES7193-6AP00-0AA0";
            yield return "6ES7193-6AP20-0AA0";
            yield return "6ES7193-6AP40-0AA0";
            yield return "6ES7193-6AM00-0AA0";
        }

        /// <summary>
        /// The flag inserts one extra entry after the first: false yields four items, true yields
        /// five, with the others in the same relative order.
        /// </summary>
        public static IEnumerable<string> InterfaceModuleSiplusHf(bool withBaSiplusLcRj45)
        {
            yield return "6AG1193-6AG00-2AA0";

            if (withBaSiplusLcRj45)
            {
                yield return "6AG1193-6AG20-2AA0";
            }

            yield return "6AG1193-6AP00-2AA0";
            yield return "6AG1193-6AF00-7AA0";
            yield return "6AG1193-6AR00-7AA0";
        }

        public static IEnumerable<string> InterfaceModuleSiplusSt()
        {
            yield return "6AG1193-6AF00-7AA0";
            yield return "6AG1193-6AM00-7AA0";
            yield return "6AG1193-6AR00-7AA0";
        }

        public static IEnumerable<string> InterfaceModuleSiplusStTxRail()
        {
            yield return "6AG2193-6AF00-4AA0";
            yield return "6AG2193-6AR00-4AA0";
            yield return "6AG2193-6AM00-4AA0";
        }

        /// <summary>
        /// Two entries, the shortest list here; both also appear in InterfaceModuleSiplusSt and
        /// InterfaceModuleSiplusHf.
        /// </summary>
        public static IEnumerable<string> InterfaceModuleSiplusExtreme()
        {
            yield return "6AG1193-6AR00-7AA0";
            yield return "6AG1193-6AF00-7AA0";
        }

        /// <summary>
        /// Six entries, none of which appears in any other method of this class.
        /// </summary>
        public static IEnumerable<string> InterfaceModuleHa()
        {
            yield return "6DL1193-6AG00-0AA0";
            yield return "6DL1193-6AR00-0AA0";
            yield return "6DL1193-6AF00-0AA0";
            yield return "6DL1193-6AG20-0AA0";
            yield return "6DL1193-6AG40-0AA0";
            yield return "6GK5991-2VA00-8AA2";
        }

        public static IEnumerable<string> InterfaceModuleMfHf()
        {
            yield return "6ES7193-6AR00-0AA0";
            yield return "6ES7193-6AF00-0AA0";
            yield return "6ES7193-6AM00-0AA0";
        }
    }
}
