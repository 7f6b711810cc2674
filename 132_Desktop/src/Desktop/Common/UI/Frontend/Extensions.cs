/*
 * Adds a batch of items to a BindingList with its per-item change events switched off, then raises
 * a single reset notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Desktop.Common.UI.Frontend
{
    public static class Extensions
    {
        public static void AddRange<T>(
            this BindingList<T> bindingList,
            IEnumerable<T> items)
        {
            ArgumentNullException.ThrowIfNull(items);
            ArgumentNullException.ThrowIfNull(bindingList);

            var oldValue = bindingList.RaiseListChangedEvents;
            try
            {
                bindingList.RaiseListChangedEvents = false;
                foreach (var item in items)
                {
                    bindingList.Add(item);
                }
            }
            finally
            {
                // Runs even if enumeration or Add throws, so any items added so far stay in the
                // list and the earlier flag is restored. The reset is raised only when events were
                // enabled before the call.
                bindingList.RaiseListChangedEvents = oldValue;
                if (bindingList.RaiseListChangedEvents)
                {
                    bindingList.ResetBindings();
                }
            }
        }
    }
}
