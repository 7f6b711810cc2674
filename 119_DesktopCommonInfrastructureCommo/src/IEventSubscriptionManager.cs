/*
 * Exposes an InputChanged event plus Register and Unregister calls.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons;

public interface IEventSubscriptionManager
{
    event EventHandler InputChanged;

    void Register();

    void Unregister();
}
