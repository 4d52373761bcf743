/*
 * Immutable set of named route values that resources pass along. Each addition returns a new
 * instance with a copied dictionary, so the shared Empty instance and every earlier instance stay
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Represents route data, which is a dictionary of key-value pairs storing route parameters.
/// </summary>
public class RouteData
{
    /// <summary>
    /// Gets an empty instance of <see cref="RouteData"/> representing no route parameters.
    /// </summary>
    public static readonly RouteData Empty = new(new Dictionary<string, object?>());

    private readonly Dictionary<string, object?> _routeData;

    private RouteData(Dictionary<string, object?> routeData)
    {
        ArgumentNullException.ThrowIfNull(routeData);

        _routeData = routeData;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        var kvps = _routeData.Select(kvp => $"{kvp.Key} = {kvp.Value}");

        return "RouteData [" + string.Join(", ", kvps) + "]";
    }

    internal RouteData Add(string key, object? value)
    {
        // Copying before adding keeps instances independent. The collection initializer uses
        // Dictionary.Add, so adding a key that already exists throws ArgumentException.
        return new RouteData(new Dictionary<string, object?>(_routeData) { { key, value } });
    }

    /// <summary>
    /// Throws InvalidOperationException both when the key is absent and when the stored value is
    /// null or not a T, because a null value never matches the type pattern.
    /// </summary>
    internal T Get<T>(string key)
    {
        if (!_routeData.TryGetValue(key, out var value))
        {
            throw new InvalidOperationException($"Value not found for key '{key}'. The key does not exist in the dictionary.");
        }

        // Runtime check
        return value is T typedValue ? typedValue : throw new InvalidOperationException("Error: Invalid value type. The provided value is not of the expected type.");
    }
}
