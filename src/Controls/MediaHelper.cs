/*
 * MediaHelper creates an InternalMediaHelper the first time Source is assigned and hands each new
 * Uri to it. On every assignment the inner helper frees its previous DirectShow graph and builds a
 * new one from the Uri. It tries to render every output pin of the source filter, then passes the
 * graph to the inherited seeking setup. Open failures are reported through the MediaFailed event
 * instead of being thrown. Dispose frees the graph and drops the helper, so a later Source
 * assignment starts fresh.
 */
using System;
using System.Linq;
using WPFMediaKit.DirectShow.MediaPlayers;

namespace WPFMediaKit.DirectShow.Controls
{
    public class MediaHelper : IDisposable
    {
        #region Variables

        /// <summary>
        /// Null until Source is first set, and null again after Dispose.
        /// </summary>
        InternalMediaHelper internalHelper;

        #endregion

        #region Constructors

        public MediaHelper() { }

        #endregion

        #region Properties

        public Uri Source
        {
            get { return internalHelper != null ? internalHelper.Source : null; }
            set
            {
                // The helper is created even when the first value is null; its OpenSource then
                // just frees resources and returns.
                if (internalHelper == null)
                    internalHelper = new InternalMediaHelper();

                internalHelper.Source = value;
            }
        }

        public long Duration
        {
            get 
            {
                // A null Source covers both "no helper yet" and "helper holding a null Uri", so 0
                // is returned without touching the helper.
                if (Source == null)
                    return 0;
                
                return internalHelper.Duration;
            }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            if (internalHelper != null)
            {
                internalHelper.Dispose();
                internalHelper = null;
            }
        }

        #endregion
    }


    class InternalMediaHelper : MediaSeekingPlayer, IDisposable
    {

        #region Constructors

        public InternalMediaHelper()
        {
        }

        #endregion

        #region Variables
        DirectShowLib.IGraphBuilder m_graph;
        DirectShowLib.IMediaSeeking m_mediaSeeking;
        Uri m_sourceUri;
        #endregion

        #region Properties

        public System.Uri Source
        {
            get { return m_sourceUri; }
            set
            {
                m_sourceUri = value;

                //open it
                OpenSource();
            }
        }
        #endregion

        #region Properties
        protected VideoRendererType VideoRenderer { get; set; }
        #endregion

        #region Methods

        #region OpenSource

        /// <summary>
        /// On success it raises MediaOpened. On any failure it frees the partial graph and raises
        /// MediaFailed.
        /// </summary>
        protected virtual void OpenSource()
        {
            // Freeing first means reassigning Source, even to null or an empty string, closes the
            // media that was open before.
            FreeResources();

            if (m_sourceUri == null)
                return;

            String source = m_sourceUri.OriginalString;

            if (String.IsNullOrEmpty(source))
                return;

            try
            {
                m_graph = new DirectShowLib.FilterGraphNoThread() as DirectShowLib.IGraphBuilder;

                if (m_graph == null)
                    throw new Exception("Could not create a graph");

                DirectShowLib.IFilterGraph2 filterGraph = m_graph as DirectShowLib.IFilterGraph2;

                if (filterGraph == null)
                    throw new Exception("Could not QueryInterface for the IFilterGraph2");

                DirectShowLib.IBaseFilter sourceFilter;

                // The same string serves as both the file name and the filter's name in the graph.
                int hr = filterGraph.AddSourceFilter(source, source, out sourceFilter);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);

                DirectShowLib.IEnumPins pinEnum;

                hr = sourceFilter.EnumPins(out pinEnum);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);

                IntPtr fetched = IntPtr.Zero;
                DirectShowLib.IPin[] pins = new DirectShowLib.IPin[1];

                int renderCount = 0;

                // Pins are fetched one at a time; Next returns 0 only while a pin was actually
                // returned.
                while (pinEnum.Next(pins.Length, pins, fetched) == 0)
                {
                    // A pin that fails to render is not fatal, only successes are counted; with
                    // two pins where one renders, renderCount is 1 and opening continues.
                    if (filterGraph.RenderEx(pins[0], DirectShowLib.AMRenderExFlags.None, IntPtr.Zero) >= 0)
                        renderCount++;

                    // Each pin is released whether or not it rendered.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pins[0]);
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pinEnum);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(sourceFilter);

                if (renderCount == 0)
                    throw new Exception("Could not render any streams from the source Uri");

                SetupFilterGraph(m_graph);

                HasVideo = true;

            }
            catch (Exception ex)
            {
                // Releases whatever graph was built before the failure, and MediaOpened is skipped
                // by the early return.
                FreeResources();
                InvokeMediaFailed(new MediaFailedEventArgs(ex.Message, ex));
                return;
            }

            InvokeMediaOpened();
        }

        #endregion

        #region FreeResources

        protected override void FreeResources()
        {
            // Playback is stopped before the base cleanup and before the graph is released.
            // MediaClosed fires only when a graph actually existed.
            StopInternal();
            base.FreeResources();

            if (m_graph != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_graph);
                m_graph = null;
                InvokeMediaClosed(new EventArgs());
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            try
            {
                // Exceptions during cleanup are swallowed so Dispose never throws.
                FreeResources();
            }
            catch (Exception) { }
        }
        #endregion

        #endregion


    }
}
