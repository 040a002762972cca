/*
 * An attribute with no data that can be placed only on fields.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class RequiredAttribute : Attribute
{
    public RequiredAttribute()
    {
    }
}
