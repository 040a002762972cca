/*
 * Three corner fill modes with explicit values, Default being the zero value.
 */
using System;

public enum CornerFillKind
{
    Default = 0,
    Random = 1,
    Anternation = 2
}
