/*
 * Produces the next unused equipment identifier for a function's detection, evaluation or reaction
 * groups. It collects every identifier already present in that subsystem's groups with an
 * ExtractEquipmentIdentifierVisitor, then tries the subsystem's prefix with 1, 2, 3 and so on
 * until one is free. Any other subsystem type throws InvalidOperationException.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public static class EquipmentIdentifierProvider
{
    public static string GetEquipmentIdentifier(Function parent, SubsystemType subsystemType)
    {
        // Materialized once because Contains runs on every loop pass.
        var equipmentIdentifiers = GetExistingEquipmentIdentifiers(parent, subsystemType).ToList();
        var prefix = GetEquipmentIdentifierPrefix(subsystemType);
        
        const int startnumber = 1;
        var identifier = startnumber;
        string generatedIdentifier;
        // Example: for Detection with E1 and E3 in use, E1 is taken, E2 is free and returned; gaps
        // are filled before higher numbers.
        do
        {
            generatedIdentifier = $"{prefix}{identifier}";
            identifier++;
        } while (equipmentIdentifiers.Contains(generatedIdentifier));

        return generatedIdentifier;
    }

    private static string GetEquipmentIdentifierPrefix(SubsystemType subsystemType) =>
        subsystemType switch
        {
            SubsystemType.Detection => "E",
            SubsystemType.Evaluation => "A",
            SubsystemType.Reaction => "R",
            _ => throw new InvalidOperationException(),
        };

    private static IEnumerable<string> GetExistingEquipmentIdentifiers(Function parent, SubsystemType subsystemType) =>
        subsystemType switch
        {
            SubsystemType.Detection => parent.DetectionGroups.SelectMany(GetGroups),
            SubsystemType.Evaluation => parent.EvaluationGroups.SelectMany(GetGroups),
            SubsystemType.Reaction => parent.ReactionGroups.SelectMany(GetGroups),
            _ => throw new InvalidOperationException(),
        };

    private static IEnumerable<string> GetGroups(GroupBase g)
    {
        // A fresh visitor per group; SelectMany joins the per-group lists.
        var extractor = new ExtractEquipmentIdentifierVisitor();

        g.Accept(extractor);

        return extractor.EquipmentIdentifiers;
    }
}
