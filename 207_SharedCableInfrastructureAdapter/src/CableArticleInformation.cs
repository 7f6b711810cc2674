/*
 * Describes one cable article chosen for a connection and gives it value equality: Equals compares
 * all ten stored properties, EqualsWithoutArticleText compares the same ones except ArticleText,
 * and GetHashCode combines all ten. The static GetRelevantCableLength picks the length that counts
 * for a connection from its minimum length and an optional article.
 */
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

public class CableArticleInformation : EqualityComparerBase<CableArticleInformation>
{
    public ArticleAtConnectionType ArticleAtConnectionType { get; }
    /// <summary>
    /// OrderNumber is the only settable property, and it takes part in Equals and GetHashCode, so
    /// changing it changes both results for this instance.
    /// </summary>
    public string OrderNumber { get; set; }
    public string ManufacturerName { get; }
    public bool IsTrailable { get; }
    public bool IsCableDrum { get; }
    public SZDouble CableLength { get; }
    public string CableDescription { get; }
    public string CableConnectorMotorSide { get; }
    public string CableConnectorConverterSide { get; }
    public string ArticleText { get; }

    /// <summary>
    /// True only for ArticleAtConnectionType.AdditionalArticle; every other value gives false.
    /// </summary>
    public bool IsAdditionalArticle => this.ArticleAtConnectionType == ArticleAtConnectionType.AdditionalArticle;

    public CableArticleInformation(ArticleAtConnectionType articleAtConnectionType, string orderNumber, string manufacturerName,
        bool isTrailable, bool isCableDrum, SZDouble cableLength, string cableDescription, string cableConnectorMotorSide,
        string cableConnectorConverterSide, string articleText)
    {
        this.ArticleAtConnectionType = articleAtConnectionType;
        this.OrderNumber = orderNumber;
        this.ManufacturerName = manufacturerName;
        this.IsTrailable = isTrailable;
        this.IsCableDrum = isCableDrum;
        this.CableLength = cableLength;
        this.CableDescription = cableDescription;
        this.CableConnectorMotorSide = cableConnectorMotorSide;
        this.CableConnectorConverterSide = cableConnectorConverterSide;
        this.ArticleText = articleText;
    }

    /// <summary>
    /// Cable drums and missing power-cable articles use minLength, a missing non-power article
    /// gives null, and any other article gives its own CableLength. Example with minLength 12: a
    /// drum article of length 50 gives 12, a non-drum article of length 50 gives 50, and null with
    /// isPowerCable false gives null.
    /// </summary>
    public static double? GetRelevantCableLength(bool isPowerCable, double minLength, CableArticleInformation? cableArticleInformation)
    {
        // This is checked before the drum test, so a power connection without an article still
        // gets a length.
        if (cableArticleInformation is null && isPowerCable)
        {
            return minLength;
        }
        if (cableArticleInformation?.IsCableDrum == true)
        {
            return minLength;
        }

        // Reached only for non-power connections when no article is given.
        if (cableArticleInformation is null)
        {
            return null;
        }
        return cableArticleInformation.CableLength.Value;
    }

    public override bool Equals(object obj)
    {
        // The same instance returns true without comparing fields.
        if (this == obj)
        {
            return true;
        }

        // Null or any other type gives false.
        if (!(obj is CableArticleInformation other))
        {
            return false;
        }

        if (this.ArticleAtConnectionType != other.ArticleAtConnectionType)
        {
            return false;
        }

        if (this.OrderNumber != other.OrderNumber)
        {
            return false;
        }

        if (this.ManufacturerName != other.ManufacturerName)
        {
            return false;
        }

        if (this.IsTrailable != other.IsTrailable)
        {
            return false;
        }

        if (this.IsCableDrum != other.IsCableDrum)
        {
            return false;
        }

        // The length goes through Compare.Double.IsEqual instead of a direct comparison of the two
        // SZDouble values.
        if (!Compare.Double.IsEqual(CableLength, other.CableLength))
        {
            return false;
        }

        if (this.CableDescription != other.CableDescription)
        {
            return false;
        }

        if (this.CableConnectorMotorSide != other.CableConnectorMotorSide)
        {
            return false;
        }

        if (this.CableConnectorConverterSide != other.CableConnectorConverterSide)
        {
            return false;
        }

        if (this.ArticleText != other.ArticleText)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same checks as Equals in the same order, minus ArticleText, so two articles that differ only
    /// in their text are equal here while Equals returns false.
    /// </summary>
    public bool EqualsWithoutArticleText(object obj)
    {
        if (this == obj)
        {
            return true;
        }

        if (!(obj is CableArticleInformation other))
        {
            return false;
        }

        if (this.ArticleAtConnectionType != other.ArticleAtConnectionType)
        {
            return false;
        }

        if (this.OrderNumber != other.OrderNumber)
        {
            return false;
        }

        if (this.ManufacturerName != other.ManufacturerName)
        {
            return false;
        }

        if (this.IsTrailable != other.IsTrailable)
        {
            return false;
        }

        if (this.IsCableDrum != other.IsCableDrum)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CableLength, other.CableLength))
        {
            return false;
        }

        if (this.CableDescription != other.CableDescription)
        {
            return false;
        }

        if (this.CableConnectorMotorSide != other.CableConnectorMotorSide)
        {
            return false;
        }

        if (this.CableConnectorConverterSide != other.CableConnectorConverterSide)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // HashCode.Combine takes at most eight values, so the last four strings are combined first
        // and passed in as the seventh argument.
        return HashCode.Combine(this.ArticleAtConnectionType, this.OrderNumber, this.ManufacturerName, this.IsTrailable, this.IsCableDrum, this.CableLength,
            HashCode.Combine(this.CableDescription, this.CableConnectorMotorSide, this.CableConnectorConverterSide, this.ArticleText));
    }
}
