/*
 * Defines the four property descriptors. Each Key selects an article value that is scaled by order
 * quantity, and each Id selects its localized column title.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public static class SustainabilityPmds
{
    public static Pmd PotentialTotal = new Pmd("PMD_ACW373_001_000", "8358c7b6-0d06-4ab9-8949-5c5ed551865b");
    public static Pmd PotentialProduction = new Pmd("PMD_ACW374_001_000", "d3a0b175-5c57-4478-bf42-3224b4557d1f");
    public static Pmd PotentialOperation = new Pmd("PMD_ACW375_001_000", "ceded913-9337-4a84-bb36-7e7025c705cd");
    public static Pmd PotentialLifeCycle = new Pmd("PMD_ACW376_001_000", "edede791-71d6-4f08-8284-94a2d151acba");
}
