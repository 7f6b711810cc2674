/*
 * Builds the objects callers use to handle technical data: handlers for header texts, units,
 * values and value texts, and the values transformer. Each handler getter goes through GetHandler,
 * which creates the handler type by reflection. If creating it throws, the caller gets an error
 * handler instead of an exception.
 */
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Transformation;

using System;

namespace Cyravex.TechnicalValuesTransformer.Core;

public class TechnicalDataFactory
{
    /// <summary>
    /// Creates TDataHandler through its parameterless constructor. The `as` cast yields null when
    /// the new object does not implement ITechnicalDataHandler&lt;TValue&gt;. Any exception during
    /// creation, such as a missing constructor, is turned into an ErrorDataHandler marked
    /// LoadHandlerFailed.
    /// </summary>
    private ITechnicalDataHandler<TValue> GetHandler<TValue, TDataHandler>()
        where TValue : ITechnicalData
    {
        try
        {
            object? instance = Activator.CreateInstance(typeof(TDataHandler));
            return instance as ITechnicalDataHandler<TValue>;
        }
        catch (Exception)
        {
            return new ErrorDataHandler<TValue>(TechnicalErrorState.LoadHandlerFailed);
        }
    }

    public ITechnicalDataHandler<ITechnicalText> GetHeaderTextHandler() => GetHandler<ITechnicalText, TechnicalHeaderTextsHandler>();
    /// <summary>
    /// Builds a new transformer on each call and passes messageCallback through unchanged; it is
    /// null when omitted.
    /// </summary>
    public ITechnicalValuesTransformer GetTechnicalValuesTransformer(Action<string> messageCallback = null) => new Transformation.TechnicalValuesTransformer(messageCallback);
    public ITechnicalDataHandler<ITechnicalUnit> GetUnitsHandler() => GetHandler<ITechnicalUnit, TechnicalUnitsHandler>();
    public ITechnicalDataHandler<ITechnicalValueWithUnit> GetValuesHandler() => GetHandler<ITechnicalValueWithUnit, TechnicalValuesHandler>();
    public ITechnicalDataHandler<ITechnicalText> GetValueTextsHandler() => GetHandler<ITechnicalText, TechnicalValueTextsHandler>();
}
