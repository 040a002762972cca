using System;


/// <summary>
/// 		Атрибут для полей, инициализация которых в инспекторе не обязательна
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class Optional : Attribute
{
	/// <summary>
	/// Null when the parameterless constructor is used.
	/// </summary>
	public string message;
	
	public Optional ()
	{}

	public Optional (string message)
	{
		this.message = message;
	}
}
