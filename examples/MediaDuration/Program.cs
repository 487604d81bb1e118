using System;
using System.IO;
using WPFMediaKit.DirectShow.Controls;

class Program
{
    // Prints "path: duration" for each file given.
    static void Main(string[] args)
    {
        foreach (string path in args)
        {
            using (MediaHelper helper = new MediaHelper())
            {
                helper.Source = new Uri(Path.GetFullPath(path));
                // Duration is in 100-nanosecond units, which are TimeSpan ticks.
                Console.WriteLine("{0}: {1}", path, TimeSpan.FromTicks(helper.Duration));
            }
        }
    }
}
