using System;

/// <summary>
/// Attribute for marking static methods that are called from native code.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The type argument is accepted but never stored.
    /// </summary>
    public MonoPInvokeCallbackAttribute ( Type type )
    {
    }
}
