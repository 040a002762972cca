using System;
using System.Collections;
using System.Reflection;

// Deep copies of plain config objects (a cell of a level with its teleport, lists and all): no part is shared with the original.
public static class Cloner
{
	public static T Clone<T>(T source)
	{
		return (T)Copy(source);
	}

	static object Copy(object source)
	{
		if (source == null || source is string || source is UnityEngine.Object)
		{
			return source;
		}
		Type type = source.GetType();
		if (type.IsPrimitive || type.IsEnum)
		{
			return source;
		}
		Array array = source as Array;
		if (array != null)
		{
			Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++)
			{
				arrayCopy.SetValue(Copy(array.GetValue(i)), i);
			}
			return arrayCopy;
		}
		object copy = Activator.CreateInstance(type, true);
		IList list = source as IList;
		if (list != null)
		{
			foreach (object item in list)
			{
				((IList)copy).Add(Copy(item));
			}
			return copy;
		}
		foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			field.SetValue(copy, Copy(field.GetValue(source)));
		}
		return copy;
	}
}
