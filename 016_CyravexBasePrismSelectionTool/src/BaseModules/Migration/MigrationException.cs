// MigrationException: a device or option the migration wizard can't migrate (missing from the first commit).
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration;

public class MigrationException : Exception
{
    public MigrationException(string message) : base(message)
    {
    }

    public MigrationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
