/*
 * Whether an object was created, deleted or changed.
 */
namespace Shared.Common.Infrastructure.Commons.NotificationHandling;

public enum ObjectChangeType
{
    Created,
    Deleted,
    Change
}
