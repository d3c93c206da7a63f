using System;
using System.Collections.Generic;

/// <summary>
/// This class keeps weak references to all tracked resources, so that they can all be
/// suspended and resumed together.
/// </summary>
public sealed class ObjectTracker
{
    /// <summary>
    /// Weak references let tracked objects still be garbage collected; dead entries are pruned
    /// during walks.
    /// </summary>
    private static LinkedList<WeakReference> list;
    private static bool suspended;
    private static object mutex;

    /// <summary>
    /// Lock/unlock shortcut methods
    /// </summary>
    private static void LockList()
    {
        // Before Initialize the mutex is null, so locking and unlocking do nothing.
        if (mutex != null)
        {
            System.Threading.Monitor.Enter(mutex);
        }
    }
    private static void UnlockList()
    {
        if (mutex != null)
        {
            System.Threading.Monitor.Exit(mutex);
        }
    }

    /// <summary>
    /// Init this global monitor
    /// </summary>
    public static void Initialize()
    {
        // Must run before any resource is made; until then Track and Untrack return without doing
        // anything.
        list = new LinkedList<WeakReference>();
        mutex = new object();
        IsSuspended = false;
    }

    /// <summary>
    /// Shutdown this global monitor
    /// </summary>
    public static void Shutdown()
    {
        // The list is cleared under the lock; the mutex stays, so a thread that tracks or untracks
        // meanwhile still enters and exits the same object.
        LockList();

        IDisposable d = list as IDisposable;
        if (d != null)
        {
            d.Dispose();
        }

        list = null;

        UnlockList();
    }

    /// <summary>
    /// Add an item to the global list
    /// </summary>
    public static void Track(TrackedResource obj)
    {
        // New entries go at the front, so later walks reach the newest resources first.
        LockList();

        // Tracking is skipped when the tracker is not initialized or has been shut down.
        if (list == null)
        {
            UnlockList();
            return;
        }

        try
        {
            list.AddFirst(new WeakReference(obj));
        }
        finally
        {
            UnlockList();
        }
    }

    /// <summary>
    /// Remove an item from the global list
    /// </summary>
    public static void Untrack(TrackedResource obj)
    {

        // Stops at the first match, so dead entries past it stay until a later walk.
        LinkedListNode<WeakReference> curNode = null;
        TrackedResource val = null;
        LinkedListNode<WeakReference> nextNode = null;

        LockList();

        if (list == null)
        {
            UnlockList();
            return;
        }

        try
        {
            // walk the list, dropping dead references, until the object is found
            for (curNode = list.First; curNode != null; curNode = nextNode)
            {
                val = curNode.Value.Target as TrackedResource;
                // The next node is saved before any removal, because a removed node no longer
                // links to the rest.
                nextNode = curNode.Next;

                if (val != null)
                {
                    if (obj == val)
                    {
                        list.Remove(curNode);
                        break;
                    }
                }
                else
                {
                    list.Remove(curNode);
                }
            }
        }
        finally
        {
            UnlockList();
        }
    }

    /// <summary>
    /// Suspend all tracked resources
    /// </summary>
    public static void SuspendAll()
    {
        LinkedListNode<WeakReference> curNode = null;
        TrackedResource val = null;
        LinkedListNode<WeakReference> nextNode = null;

        // Unlike Track and Untrack, this has no null check on the list, so it must run between
        // Initialize and Shutdown.
        LockList();
        try
        {
            // The flag is set before resources are visited, so it already reads true while they
            // are being suspended.
            IsSuspended = true;

            for (curNode = list.First; curNode != null; curNode = nextNode)
            {
                val = curNode.Value.Target as TrackedResource;
                nextNode = curNode.Next;

                if (val != null)
                {
                    val.Suspend();
                }
                else
                {
                    list.Remove(curNode);
                }
            }
        }
        finally
        {
            UnlockList();
        }
    }

    /// <summary>
    /// Resume all tracked resources
    /// </summary>
    public static void ResumeAll()
    {
        // Like SuspendAll, this requires an initialized tracker.
        LinkedListNode<WeakReference> curNode = null;
        TrackedResource val = null;
        LinkedListNode<WeakReference> nextNode = null;

        LockList();
        try
        {
            for (curNode = list.First; curNode != null; curNode = nextNode)
            {
                val = curNode.Value.Target as TrackedResource;
                nextNode = curNode.Next;

                if (val != null)
                {
                    val.Resume();
                }
                else
                {
                    list.Remove(curNode);
                }
            }

            // The flag is cleared only after every live resource has resumed.
            IsSuspended = false;
        }
        finally
        {
            UnlockList();
        }
    }

    public static bool IsSuspended
    {
        get { return ObjectTracker.suspended; }
        set { ObjectTracker.suspended = value; }
    }


}

/// <summary>
/// Common base of every resource that registers itself with the ObjectTracker.
/// </summary>
public abstract class TrackedResource : IDisposable
{
    /// <summary>
    /// Called by the tracker to free what can be rebuilt later; Resume must restore it.
    /// </summary>
    public abstract void Suspend();

    public abstract void Resume();

    /// <summary>
    /// Every subclass registers itself at construction, before its own constructor body runs.
    /// </summary>
    public TrackedResource()
    {
        ObjectTracker.Track(this);
    }

    private void Untrack()
    {
        ObjectTracker.Untrack(this);
    }

    /// <summary>
    /// Overrides must call this base version last, as the subclasses do in finally blocks, so the
    /// object is always untracked.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        Untrack();
    }

    ~TrackedResource()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
