/*
 * Checks that a MediaHelper given a file holding no media keeps the source it was given, reports a
 * zero duration, raises MediaFailed rather than MediaOpened, and accepts a source again after
 * Dispose.
 */
using System;
using System.IO;
using System.Reflection;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;
using Xunit;

public class MediaHelperTests
{
    [Fact]
    public void OpensReportsAndDisposes()
    {
        // A temp file holding plain text gives a path that exists but holds no media.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "no media");
        Uri source = new Uri(path);
        MediaHelper helper = new MediaHelper();
        Assert.Equal(0, helper.Duration);

        // A file that is no media is reported through MediaFailed, not thrown.
        helper.Source = source;
        Assert.Equal(source, helper.Source);
        Assert.Equal(0, helper.Duration);

        // A failed open raises MediaFailed alone, never MediaOpened.
        MediaSeekingPlayer player = (MediaSeekingPlayer)typeof(MediaHelper)
            .GetField("internalHelper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(helper);
        // The handlers go on the player read from the private internalHelper field, so they
        // observe only the second assignment of the same source.
        bool opened = false, failed = false;
        player.MediaOpened += (s, e) => opened = true;
        player.MediaFailed += (s, e) => failed = true;
        helper.Source = source;
        Assert.True(failed);
        Assert.False(opened);

        // After Dispose the source reads back as null, yet setting it again still works.
        helper.Dispose();
        Assert.Null(helper.Source);
        helper.Source = source;
        Assert.Equal(source, helper.Source);
        File.Delete(path);
    }
}
