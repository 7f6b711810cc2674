/*
 * Lets any IBusinessObject call GetUserSelections as an instance method, passing every argument
 * unchanged to UserSelectionPersistenceHelper.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Helper
{
    /// <summary>Extension form of <see cref="UserSelectionPersistenceHelper.GetUserSelections"/> (device.GetUserSelections(...)).</summary>
    public static class UserSelectionPersistenceExtensions
    {
        /// <summary>
        /// The defaults (no converter, key UserSelections) are compiled into each call site that
        /// omits them, so changing them here takes effect for those callers only after they are
        /// recompiled.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetUserSelections(this IBusinessObject identifiable,
            Func<Device, IEnumerable<KeyValuePair<string, string>>> convertOldProjectDevice = null, string propertyKey = "UserSelections")
        {
            return UserSelectionPersistenceHelper.GetUserSelections(identifiable, convertOldProjectDevice, propertyKey);
        }
    }
}
