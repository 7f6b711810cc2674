namespace Shared.DCLink.DomainServices.DcLink24V._24vBridgeConsumerGroupHandlers;
/// <summary>
/// Splitting or merging can be done in various ways. 
/// This enum creates a clear idea and is used to create the resulting Consumergroups after the operation has been performed.
/// </summary>
public enum Bridge24vMergeSplitCase
{
    MergeTwoFullGroups,
    MergeRightSoloGroup,
    MergeLeftSoloGroup,
    MergeTwoSoloGroups,
    SplitTwoFullGroups,
    SplitRightSoloGroup,
    SplitLeftSoloGroup,
    SplitTwoSoloGroups
}
