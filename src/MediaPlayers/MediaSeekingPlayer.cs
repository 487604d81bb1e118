using System;
using DirectShowLib;

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    /// <summary>
    /// The DirectShow video renderers a player can use.
    /// </summary>
    public enum VideoRendererType
    {
        VideoMixingRenderer9,
        EnhancedVideoRenderer
    }

    /// <summary>
    /// Event data for media that failed to open.
    /// </summary>
    public class MediaFailedEventArgs : EventArgs
    {
        public string Message { get; }
        public Exception Exception { get; }

        public MediaFailedEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }
    }

    /// <summary>
    /// Base of the players built on a DirectShow graph: keeps the graph's control and seeking
    /// interfaces and the media's length.
    /// </summary>
    public abstract class MediaSeekingPlayer
    {
        #region Variables
        IMediaControl m_mediaControl;
        IMediaSeeking m_mediaSeeking;
        #endregion

        #region Events
        public event EventHandler MediaOpened;
        public event EventHandler MediaClosed;
        public event EventHandler<MediaFailedEventArgs> MediaFailed;
        #endregion

        #region Properties

        /// <summary>
        /// The media's length in DirectShow's 100-nanosecond units.
        /// </summary>
        public long Duration { get; protected set; }

        public bool HasVideo { get; protected set; }

        #endregion

        #region Methods

        protected virtual void SetupFilterGraph(IGraphBuilder graph)
        {
            m_mediaControl = graph as IMediaControl;
            m_mediaSeeking = graph as IMediaSeeking;

            long duration;
            DsError.ThrowExceptionForHR(m_mediaSeeking.GetDuration(out duration));
            Duration = duration;
        }

        protected void StopInternal()
        {
            if (m_mediaControl != null)
                m_mediaControl.Stop();
        }

        protected virtual void FreeResources()
        {
            // The graph itself is released by the derived class.
            m_mediaControl = null;
            m_mediaSeeking = null;
            Duration = 0;
            HasVideo = false;
        }

        protected void InvokeMediaOpened()
        {
            MediaOpened?.Invoke(this, EventArgs.Empty);
        }

        protected void InvokeMediaClosed(EventArgs e)
        {
            MediaClosed?.Invoke(this, e);
        }

        protected void InvokeMediaFailed(MediaFailedEventArgs e)
        {
            MediaFailed?.Invoke(this, e);
        }

        #endregion
    }
}
