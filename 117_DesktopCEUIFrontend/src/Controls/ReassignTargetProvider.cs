/*
 * Wraps a delegate that supplies reassignment targets. GetTargets invokes it on each call, so
 * callers get the list as it is at that moment rather than one captured at construction.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Frontend.Controls;

public sealed class ReassignTargetProvider
{
    private readonly Func<IReadOnlyList<ReassignmentTarget>> _targetProviderFunc;

    public ReassignTargetProvider(Func<IReadOnlyList<ReassignmentTarget>> targetProviderFunc)
    {
        _targetProviderFunc = targetProviderFunc;
    }

    public IReadOnlyList<ReassignmentTarget> GetTargets()
    {
        return _targetProviderFunc.Invoke();
    }
}
