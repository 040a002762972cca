/*
 * Exception that carries a separate error code and description, both appended to the standard
 * exception text by ToString.
 */
using System;

public class InvalidSaveException : Exception
{
	public readonly string error;
	public readonly string description;

	public InvalidSaveException(string error, string description)
	{
		this.error = error;
		this.description = description;
	}

	public override string ToString()
	{
		return string.Format("{0}, Error: {1}, Description: {2}", base.ToString(), error, description);
	}		
}
