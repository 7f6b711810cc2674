/*
 * Holds four scaling factors for base load and overload, each split into speed and load. The
 * parameterless constructor sets all four to 1.0. Objects are compared value by value through the
 * library's double comparer. Binary serialization writes the four values under their property
 * names, and the serialization constructor reads them back by matching those same names.
 */
using System;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.LoadData;

public class LoadFactorsForSimpleSelection : EqualityComparerBase<LoadFactorsForSimpleSelection>, ICloneable<LoadFactorsForSimpleSelection>, ISerializable
{
    public SZDouble BaseloadWorkSpeed { get; }
    public SZDouble BaseloadWorkLoad { get; }
    public SZDouble OverloadWorkSpeed { get; }
    public SZDouble OverloadWorkLoad { get; }
    
    /// <summary>
    /// Each factor defaults to 1.0, so a default instance leaves speed and load unscaled when these
    /// factors multiply them.
    /// </summary>
    public LoadFactorsForSimpleSelection()
    {
        BaseloadWorkSpeed = new SZDouble(1.0);
        BaseloadWorkLoad = new SZDouble(1.0);
        OverloadWorkSpeed = new SZDouble(1.0);
        OverloadWorkLoad = new SZDouble(1.0);
    }

    public LoadFactorsForSimpleSelection(SZDouble baseloadWorkSpeed, SZDouble baseloadWorkLoad, SZDouble overloadWorkSpeed, SZDouble overloadWorkLoad)
    {
        BaseloadWorkSpeed = baseloadWorkSpeed;
        BaseloadWorkLoad = baseloadWorkLoad;
        OverloadWorkSpeed = overloadWorkSpeed;
        OverloadWorkLoad = overloadWorkLoad;
    }

    public LoadFactorsForSimpleSelection Clone()
    {
        return new LoadFactorsForSimpleSelection(BaseloadWorkSpeed, BaseloadWorkLoad,  OverloadWorkSpeed,  OverloadWorkLoad);
    }
   
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LoadFactorsForSimpleSelection toCompare)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(BaseloadWorkSpeed, toCompare.BaseloadWorkSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(BaseloadWorkLoad, toCompare.BaseloadWorkLoad))
        {
            return false;
        }
        if (!Compare.Double.IsEqual(OverloadWorkSpeed, toCompare.OverloadWorkSpeed))
        {
            return false;
        }
        if (!Compare.Double.IsEqual(OverloadWorkLoad, toCompare.OverloadWorkLoad))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(BaseloadWorkSpeed, BaseloadWorkLoad, OverloadWorkSpeed, OverloadWorkLoad);
    }
    #region Serialization
    /// <summary>
    /// Walks every entry in the info and assigns only the four known names, so entries with other
    /// names are skipped. The case labels are literal strings while GetObjectData writes its keys
    /// with nameof, so renaming a property changes the key that is written without changing the
    /// label that is read.
    /// </summary>
    public LoadFactorsForSimpleSelection(SerializationInfo info, StreamingContext context)
    {
        foreach (SerializationEntry entry in info)
        {
            switch (entry.Name)
            {
                case "BaseloadWorkSpeed":
                    BaseloadWorkSpeed = (SZDouble)info.GetValue(nameof(BaseloadWorkSpeed), typeof(SZDouble))!;
                    break;
                case "BaseloadWorkLoad":
                    BaseloadWorkLoad = (SZDouble)info.GetValue(nameof(BaseloadWorkLoad), typeof(SZDouble))!;
                    break;
                case "OverloadWorkSpeed":
                    OverloadWorkSpeed = (SZDouble)info.GetValue(nameof(OverloadWorkSpeed), typeof(SZDouble))!;
                    break;
                case "OverloadWorkLoad":
                    OverloadWorkLoad = (SZDouble)info.GetValue(nameof(OverloadWorkLoad), typeof(SZDouble))!;
                    break;
            }
        }
    }

    /// <summary>
    /// The keys come from nameof and therefore equal the case labels in the serialization
    /// constructor as long as the property names stay unchanged. Each value is stored with its
    /// runtime type.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }
        info.AddValue(nameof(BaseloadWorkSpeed), BaseloadWorkSpeed, BaseloadWorkSpeed.GetType());
        info.AddValue(nameof(BaseloadWorkLoad), BaseloadWorkLoad, BaseloadWorkLoad.GetType());
        info.AddValue(nameof(OverloadWorkSpeed), OverloadWorkSpeed, OverloadWorkSpeed.GetType());
        info.AddValue(nameof(OverloadWorkLoad), OverloadWorkLoad, OverloadWorkLoad.GetType());
    }
    #endregion
}
