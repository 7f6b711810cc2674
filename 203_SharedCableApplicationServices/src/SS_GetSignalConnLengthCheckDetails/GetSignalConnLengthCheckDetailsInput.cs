/*
 * Carries the three inputs of the signal connection length check: the connection's length infos,
 * the products selected at the cable ends and the provider of permissible lengths. Every property
 * is get-only, so an instance is fixed once the constructor has run. Clone, Equals and GetHashCode
 * all work over the same three members, so a change to the member set has to be made in all three
 * and in the constructor.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.CableGeneralDataProvider;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;

public class GetSignalConnLengthCheckDetailsInput : EqualityComparerBase<GetSignalConnLengthCheckDetailsInput>,
    ICloneable<GetSignalConnLengthCheckDetailsInput>
{
    public GetSignalConnLengthCheckDetailsInput(ConnectionLengthInfos connectionLengthInfos,
        SelectedProductInfoAtCableEnds selectedProductInfo,
        IPermissibleCableLengthProvider permissibleCableLengthProvider)
    {
        ConnectionLengthInfos = connectionLengthInfos;
        SelectedProductInfo = selectedProductInfo;
        PermissibleCableLengthProvider = permissibleCableLengthProvider;
    }

    public ConnectionLengthInfos ConnectionLengthInfos { get; }
    public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }
    public IPermissibleCableLengthProvider PermissibleCableLengthProvider { get; }

    public GetSignalConnLengthCheckDetailsInput Clone()
    {
        // Asks each member for its own Clone instead of copying the reference, so calling this
        // with any null member throws.
        return new GetSignalConnLengthCheckDetailsInput(ConnectionLengthInfos.Clone(), SelectedProductInfo.Clone(), PermissibleCableLengthProvider.Clone());
    }
    
    public override bool Equals(object obj)
    {
        // A reference match returns at once; null and objects of other types are rejected before
        // any member is compared.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (!(obj is GetSignalConnLengthCheckDetailsInput x))
        {
            return false;
        }

        // EqualityComparer.Default accepts null on either side and otherwise uses the member
        // type's own Equals.
        if (!EqualityComparer<ConnectionLengthInfos>.Default.Equals(ConnectionLengthInfos, x.ConnectionLengthInfos))
        {
            return false;
        }

        if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(SelectedProductInfo,x.SelectedProductInfo))
        {
            return false;
        }

        if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(PermissibleCableLengthProvider, x.PermissibleCableLengthProvider))
        {
            return false;
        }

        return true;
    }
    public override int GetHashCode()
    {
        // Combines exactly the members Equals compares, so equal inputs hash alike.
        return HashCode.Combine(ConnectionLengthInfos, SelectedProductInfo, PermissibleCableLengthProvider);
    }
}
