/*
 * Tests MediaSeekingPlayer through TestPlayer, which exposes its protected members, and TestGraph,
 * one object serving as graph, control and seeking interface, so both casts in SetupFilterGraph
 * land on it. One test follows Duration and Stop across setup and FreeResources; the other checks
 * that each Invoke method passes its sender or args unchanged.
 */
using System;
using DirectShowLib;
using WPFMediaKit.DirectShow.MediaPlayers;
using Xunit;

public class MediaSeekingPlayerTests
{
    class TestGraph : IGraphBuilder, IMediaControl, IMediaSeeking
    {
        public bool Stopped;
        /// <summary>
        /// The fixed 1234 with a zero HRESULT lets the test see SetupFilterGraph copy the reported
        /// duration.
        /// </summary>
        public int GetDuration(out long pDuration) { pDuration = 1234; return 0; }
        public int Stop() { Stopped = true; return 0; }
    }

    class TestPlayer : MediaSeekingPlayer
    {
        public void Setup(IGraphBuilder graph) { SetupFilterGraph(graph); }
        public void Stop() { StopInternal(); }
        public void Free() { FreeResources(); }
        public void Open() { InvokeMediaOpened(); }
        public void Close(EventArgs e) { InvokeMediaClosed(e); }
        public void Fail(MediaFailedEventArgs e) { InvokeMediaFailed(e); }
    }

    [Fact]
    public void KeepsDurationAndStopsTheGraphUntilFreed()
    {
        TestGraph graph = new TestGraph();
        TestPlayer player = new TestPlayer();
        // Stop before setup must do nothing, as the control interface is still null.
        player.Stop();
        player.Setup(graph);
        Assert.Equal(1234, player.Duration);

        player.Stop();
        Assert.True(graph.Stopped);

        // FreeResources drops the control interface, so the later Stop leaves the reset flag
        // false.
        player.Free();
        Assert.Equal(0, player.Duration);
        graph.Stopped = false;
        player.Stop();
        Assert.False(graph.Stopped);
    }

    [Fact]
    public void InvokeMethodsRaiseTheirEvents()
    {
        TestPlayer player = new TestPlayer();
        EventArgs closed = new EventArgs();
        MediaFailedEventArgs failed = new MediaFailedEventArgs("bad", new Exception());
        object opened = null, closedSeen = null, failedSeen = null;
        player.MediaOpened += (s, e) => opened = s;
        player.MediaClosed += (s, e) => closedSeen = e;
        player.MediaFailed += (s, e) => failedSeen = e;

        player.Open();
        player.Close(closed);
        player.Fail(failed);
        Assert.Same(player, opened);
        Assert.Same(closed, closedSeen);
        Assert.Same(failed, failedSeen);
    }
}
