/*
 * Wraps any .NET object in a Java object so it can pass through Java-typed APIs, and unwraps it
 * again, disposing the wrapper it reads from.
 */
using System;
using Microsoft.Extensions.Logging;
using Object = Java.Lang.Object;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services.Analytics;

public class JavaHolder : Object
{
    public readonly object Instance;

    public JavaHolder(object instance)
    {
        Instance = instance;
    }
}

public static class ObjectExtensions
{
    public static TObject ToNetObject<TObject>(this Object value)
    {
        if (value is null)
        {
            return default;
        }

        if (value is not JavaHolder)
        {
            throw new InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");
        }

        try
        {
            // A wrong TObject throws InvalidCastException, and finally still disposes the wrapper.
            return (TObject) ((JavaHolder) value).Instance;
        }
        finally
        {
            value.Dispose();
        }
    }

    public static Object ToJavaObject<TObject>(this TObject value)
    {
        // Null references give null, but value types are always wrapped: 0 becomes a holder of 0,
        // and a null int? becomes a holder whose Instance is null.
        if (Equals(value, default(TObject)) && !typeof(TObject).IsValueType)
        {
            return null;
        }

        return new JavaHolder(value);
    }
}
