/*
 * Holds the start values of a profile in a parameter bag. On construction the bag gets every
 * parameter of the profile at 0 with constant gain. Values change only through
 * SetDefinitionParameter or ApplyDefinitionParameters, which merge the input and raise one change
 * notification per parameter.
 */
using System;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
public class StartConditions : NotifyingObject, IStartConditions
{
    Profile profile;
    ParameterBag definitionParameters = new ParameterBag();

    public StartConditions(Profile profile)
    {
        this.profile = profile;
        ApplyDefaultParameter();

    }


    /// <summary>
    /// Returns a copy, so edits to the result do not change the start conditions; use the setter
    /// methods instead.
    /// </summary>
    public ParameterBag DefinitionParameters
    {
        get
        {
            return this.definitionParameters.Clone();
        }
    }

    void ApplyDefaultParameter()
    {
        foreach (var item in this.profile.AvailablePhysicalParameterComplete)
        {
            var p = new ParameterBag.ParameterItem()
            {
                Parameter = item,
                PreciseValue = 0.0,
                ValueGain = ValueGain.Constant
            };

            this.definitionParameters.Add(p);
        }
    }

    public void ApplyDefinitionParameters(ParameterBag parameters)
    {
        if (parameters == null)
            throw new ArgumentNullException("StartParameters");
        // An empty bag changes nothing and raises no notification.
        if (parameters.Count == 0) return;

        foreach (var param in parameters)
        {
            SetDefinitionParameter(param);
        }
    }

    public void SetDefinitionParameter(ParameterBag.ParameterItem parameter)
    {
        this.definitionParameters.Merge(parameter);
        FirePropertyChanged(parameter.Parameter.ToString());
    }
}
}
