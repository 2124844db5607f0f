// ReSharper disable once CheckNamespace

namespace Telbevex.TrafficRouter.Base.Resilience;

/// <summary>
/// None is 0, so an unassigned field of this type reads as None.
/// </summary>
public enum RouteResilience
{
    None = 0,
    SafeOnly = 1,
    Idempotent = 2,
    IdempotencyKey = 3,
}
