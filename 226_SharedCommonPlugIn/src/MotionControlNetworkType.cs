/*
 * Network type with its own fixed id, built with the default address type.
 */
using System;
using Cyravex.Plugin;

namespace Shared.Common.PlugIn;

public class MotionControlNetworkType : PluginNetworkType
{
  public static readonly Guid TypeId = Guid.Parse("6c3a48d0-66f1-11e7-9598-0800200c9a66");

  public MotionControlNetworkType()
    : base(default(NetworkAddressType))
  {
  }

  public override Guid NetworkTypeId => TypeId;
}
