/*
 * Carries a notification id with optional object-existence info, and takes its identity from the
 * id alone. Equality, hash code and ordering all compare NotificationId, so a HashSet keeps only
 * the first of two notifications that share an id but differ in info. The debugger shows the id
 * together with the name that FindName looks up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

[DebuggerDisplay("{DebuggerDisplay, nq}")]
public class Notification : IComparable
{
    public int NotificationId { get; }
    public ObjectExistenceInfo AdditionalInfo { get; private set; }

    private string DebuggerDisplay => $"[{NotificationId}] {this.FindName()}";

    public Notification(int notificationId)
    {
        NotificationId = notificationId;
        AdditionalInfo = null;
    }

    public Notification(int notificationId, ObjectExistenceInfo additionalInfo)
    {
        NotificationId = notificationId;
        AdditionalInfo = additionalInfo;
    }

    public void AddObjectExistenceEntries(HashSet<ObjectExistenceEntry> objectExistenceEntries)
    {
        // When there is no info yet, one is first built from these entries.
        AdditionalInfo ??= new ObjectExistenceInfo(objectExistenceEntries);
        AdditionalInfo.AddObjectExistenceEntries(objectExistenceEntries);
    }

    public override int GetHashCode()
    {
        return NotificationId.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is not Notification otherNotification)
        {
            return false;
        }

        return NotificationId == otherNotification.NotificationId;
    }

    public int CompareTo(object obj)
    {
        if (obj is not Notification otherNotification)
        {
            // Comparing against anything that is not a Notification reports equal order.
            return 0;
        }

        return NotificationId.CompareTo(otherNotification.NotificationId);
    }
}
