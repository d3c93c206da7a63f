/*
 * Holds a Monitor lock on an object from construction until Dispose, for use in a using block as
 * TimeConvert does.
 */
using System;
using System.Threading;

public class MonitorLock : IDisposable
{
	private object lockedObject;

	public MonitorLock(object owner)
	{
		if (owner == null)
		{
			throw new InvalidOperationException("arg must not be null.");
		}
		lockedObject = owner;
		Monitor.Enter(lockedObject);
	}

	/// <summary>
	/// Monitor.Exit throws unless called by the thread that entered. A second Dispose passes null
	/// and throws.
	/// </summary>
	private void Release()
	{
		Monitor.Exit(lockedObject);
		lockedObject = null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			Release();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
