using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// Extension forms of <see cref="Dc24VoltNetworkHelper"/> members, as the rules and views call them.
    /// </summary>
    public static class Dc24VoltNetworkHelperExtensions
    {
        public static bool IsPowerSupply(this Device device) => Dc24VoltNetworkHelper.IsPowerSupply(device);

        public static bool IsPowerSupply(this Article article) => Dc24VoltNetworkHelper.IsPowerSupply(article);

        public static void SetErrorProperties(this Identifiable element, List<Tuple<string, string>> messageList)
            => Dc24VoltNetworkHelper.SetErrorProperties(element, messageList);
    }
}
