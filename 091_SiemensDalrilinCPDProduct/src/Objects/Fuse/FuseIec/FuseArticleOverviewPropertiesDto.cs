/*
 * Groups the fuse and fuse holder article details; both arrays default to empty.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

public class FuseArticleOverviewPropertiesDto
{
    public FuseArticleDetailsDto[] Fuse { get; init; } = [];

    public FuseArticleDetailsDto[] FuseHolder { get; init; } = [];
}
