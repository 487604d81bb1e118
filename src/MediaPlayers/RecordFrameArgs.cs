/*
 * Carries one Bitmap and one DateTime together as EventArgs, so an event handler receives both
 * values in a single object.
 */
using System;
using System.Windows;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Drawing;
using System.Windows.Threading;
using DirectShowLib;

using IBaseFilter = DirectShowLib.IBaseFilter;
using IGraphBuilder = DirectShowLib.IGraphBuilder;
using IMediaControl = DirectShowLib.IMediaControl;
using IMediaEventEx = DirectShowLib.IMediaEventEx;

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    public class RecordFrameArgs : EventArgs
    {
        public Bitmap Image { get; }
        public DateTime Time { get; }

        /// <summary>
        /// Stores both arguments as given, without a null check; the properties are get-only, so
        /// they can't be reassigned after construction.
        /// </summary>
        public RecordFrameArgs(Bitmap image,DateTime time)
        {
            Image = image;
            Time = time;
        }
    }
}
