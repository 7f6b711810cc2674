/*
 * Wraps an order number and article data with an optional id and a creation time, all fixed after
 * construction.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public class DriveCliqAdditionalArticle : ICloneable<DriveCliqAdditionalArticle>, IEquatable<DriveCliqAdditionalArticle>
{
    public DriveCliqAdditionalArticle() { }

    /// <summary>
    /// Id is null when omitted; CreationTime stays at its default unless set in an object
    /// initializer.
    /// </summary>
    public DriveCliqAdditionalArticle(string orderNumber, DriveCliqAdditionalArticleData data, string id = null)
        : this() // Ensures the default constructor is invoked
    {
        Id = id;
        OrderNumber = orderNumber;
        Data = data;
    }

    public DateTime CreationTime { get; init; }

    public string Id { get; }

    public string OrderNumber { get; }

    public DriveCliqAdditionalArticleData Data { get; }

    public override bool Equals(object obj)
    {
        return Equals(obj as DriveCliqAdditionalArticle);
    }

    public bool Equals(DriveCliqAdditionalArticle other)
    {
        // Data goes through the static object.Equals, so two null Data values match; otherwise the
        // data's own tolerant Equals decides.
        return other != null &&
               Id == other.Id &&
               CreationTime == other.CreationTime &&
               OrderNumber == other.OrderNumber &&
               Equals(Data, other.Data);
    }

    public DriveCliqAdditionalArticle Clone()
    {
        // Deep-copies Data and keeps the creation time; Data must be non-null here or the call
        // throws.
        return new DriveCliqAdditionalArticle(OrderNumber, Data.Clone(), Id) { CreationTime = CreationTime };
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, CreationTime, OrderNumber, Data);
    }
}
