/*
 * Declares an attribute that takes a callback type and stores nothing; it only marks the methods
 * it is applied to.
 */
using System;


public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MonoPInvokeCallbackAttribute"/> class.
    /// </summary>
    /// <param name="type">The type of the callback to be used with the IL2CPP scripting backend.</param>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
