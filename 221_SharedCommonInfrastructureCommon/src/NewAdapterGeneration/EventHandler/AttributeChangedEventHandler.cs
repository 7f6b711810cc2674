/*
 * Event handler signature for attribute changes, carrying plain EventArgs.
 */
using System;

namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public delegate void AttributeChangedEventHandler(object sender, EventArgs e);
