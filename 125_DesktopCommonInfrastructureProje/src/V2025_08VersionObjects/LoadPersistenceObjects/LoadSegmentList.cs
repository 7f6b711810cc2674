/*
 * A serializable List of LoadSegment that adds no members of its own.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class LoadSegmentList : List<LoadSegment>
{
}
