/*
 * Wraps the mlfb string given to the constructor as an object fact, without checking it for null
 * or empty.
 */
using System;

using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class MigrationTargetFact : IObjectFact<string>
{
    public MigrationTargetFact(string mlfb)
    {
        Object = mlfb;
    }

    public string Object { get; private set; }
}
