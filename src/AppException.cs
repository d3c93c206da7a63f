/*
 * Exception type for application errors, built from a message and an optional inner cause.
 */
using System;

public class AppException : ApplicationException
{
	public AppException(string message, Exception inner)
		: base(message, inner)
	{
	}

	public AppException(string message)
		: base(message)
	{
	}
}
