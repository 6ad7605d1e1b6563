/*
 * Declares four overloads that show the extended view window at given coordinates, adding in turn
 * a tab name, request parameters and a listener for the result.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView
{
    public interface ExtendedViewDelegate
    {
        void showExtendedViewWindow(int xCoord, int yCoord);

        void showExtendedViewWindow(string tabname, int xCoord, int yCoord);

        void showExtendedViewWindow(string tabname, int xCoord, int yCoord, RequestParams reqParams);

        void showExtendedViewWindow(string tabname, int xCoord, int yCoord, ExtendedViewCallbackListener listener, RequestParams reqParams);
    }
}
