/*
 * Checks that ObjectTracker.SuspendAll and ResumeAll reach live tracked images, flip IsSuspended
 * and leave disposed ones alone, and that a resource created after Shutdown is never reached. Each
 * test calls Initialize first because the tracker is shared across the collection.
 */
using System;
using Xunit;

[Collection("ObjectTracker")]
public class TrackerTests
{
    [Fact]
    public void SuspendAllAndResumeAllReachTrackedResourcesButNotDisposedOnes()
    {
        ObjectTracker.Initialize();
        using var live = new NativeImage(2, 2, PixelFormat.Rgba8888);
        var disposed = new ManagedImage(2, 2, PixelFormat.Rgba8888);
        disposed.Dispose();

        ObjectTracker.SuspendAll();
        Assert.True(ObjectTracker.IsSuspended);
        Assert.Equal(IntPtr.Zero, live.GetDataAddress());

        ObjectTracker.ResumeAll();
        Assert.False(ObjectTracker.IsSuspended);
        Assert.NotEqual(IntPtr.Zero, live.GetDataAddress());
        Assert.Equal(IntPtr.Zero, disposed.GetPixelAddress());
    }

    [Fact]
    public void ResourcesMadeAfterShutdownAreNotTracked()
    {
        ObjectTracker.Initialize();
        ObjectTracker.Shutdown();
        // Made between Shutdown and Initialize, so SuspendAll leaves its data in place.
        using var untracked = new NativeImage(1, 1, PixelFormat.Alpha8);
        ObjectTracker.Initialize();

        ObjectTracker.SuspendAll();
        Assert.NotEqual(IntPtr.Zero, untracked.GetDataAddress());
        ObjectTracker.ResumeAll();
    }
}
