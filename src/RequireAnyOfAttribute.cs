/*
 * Repeatable class attribute holding its group names in a string array.
 */
using System;

[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
public class RequireAnyOfAttribute:
Attribute
{
    public RequireAnyOfAttribute()
    {
    }

    public string[] groups { get; set; }
}
