using System;

/// <summary>
/// Codifies types of JSON nodes.
/// </summary>
public enum Ferr_JSONType
{
    /// <summary>
    /// Implicit values start at String = 0 and follow the listed order.
    /// </summary>
    String,
    Number,
    Object,
    Array,
    Bool
}
