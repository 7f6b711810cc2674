/*
 * Message holding one read-only flag that says whether an input element may be deleted.
 */
namespace Cyravex.Business.ProductDefinition.Messages;

public class CanDeleteInputElementMessage
{
    public CanDeleteInputElementMessage(bool canDelete)
    {
        CanDelete = canDelete;
    }

    public bool CanDelete { get; private set; }
}
