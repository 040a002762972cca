/*
 * Field-only marker attribute with an optional message passed to its constructor.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class Outdated : Attribute
{
	public string message;
    public Outdated()
    {
    }

    public Outdated(string message)
    {
        this.message = message;
    }
}
