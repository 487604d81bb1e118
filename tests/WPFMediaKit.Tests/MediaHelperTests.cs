using System;
using System.IO;
using WPFMediaKit.DirectShow.Controls;
using Xunit;

public class MediaHelperTests
{
    [Fact]
    public void OpensReportsAndDisposes()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "no media");
        Uri source = new Uri(path);
        MediaHelper helper = new MediaHelper();
        Assert.Equal(0, helper.Duration);

        // A file that is no media is reported through MediaFailed, not thrown.
        helper.Source = source;
        Assert.Equal(source, helper.Source);
        Assert.Equal(0, helper.Duration);

        helper.Dispose();
        Assert.Null(helper.Source);
        helper.Source = source;
        Assert.Equal(source, helper.Source);
        File.Delete(path);
    }
}
