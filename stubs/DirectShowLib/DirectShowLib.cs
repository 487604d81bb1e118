// Stand-in for DirectShowLib, the DirectShow interop library, which no registry serves; DirectShow
// itself is part of Windows. It declares only the members this project calls. FilterGraphNoThread
// is no filter graph, so no media opens here, as on a machine without DirectShow.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public interface IPin { }

    public interface IEnumPins
    {
        int Next(int cPins, IPin[] ppPins, IntPtr pcFetched);
    }

    public interface IBaseFilter
    {
        int EnumPins(out IEnumPins ppEnum);
    }

    public interface IGraphBuilder { }

    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter);
        int RenderEx(IPin pPinOut, AMRenderExFlags dwFlags, IntPtr pvContext);
    }

    public interface IMediaControl
    {
        int Stop();
    }

    public interface IMediaEventEx { }

    public interface IMediaSeeking
    {
        int GetDuration(out long pDuration);
    }

    public enum AMRenderExFlags
    {
        None = 0
    }

    public class FilterGraphNoThread { }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            // A negative HRESULT is a failure.
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);
        }
    }
}
