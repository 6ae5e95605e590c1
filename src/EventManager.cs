using System;

/// <summary>
/// Game-wide events. Invoking one with no listener does nothing.
/// </summary>
public static class EventManager {
	public static Action NextCheckPoint = delegate { };
}
