namespace Microsoft.Office.Interop.Outlook
{
    // Summary:
    //     Specifies the connection status of the current session. Both Exchange Cache
    //     mode (Cached) and Online mode are shown.
    [System.Runtime.InteropServices.TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode")]
    public enum OlExchangeConnectionMode
    {
        // Summary:
        //     No Exchange.
        olNoExchange = 0,
        //
        // Summary:
        //     Offline.
        olOffline = 100,
        //
        // Summary:
        //     Offline using Cached Exchange Mode.
        olCachedOffline = 200,
        //
        // Summary:
        //     Offline using Off-Line Folders.
        olDisconnected = 300,
        //
        // Summary:
        //     Offline using Off-Line Folders in Cached Exchange Mode.
        olCachedDisconnected = 400,
        //
        // Summary:
        //     Online in using cached Exchange Mode.
        olCachedConnectedHeaders = 500,
        //
        // Summary:
        //     Online in using cached Exchange Mode.
        olCachedConnectedDrizzle = 600,
        //
        // Summary:
        //     Online in using cached Exchange Mode.
        olCachedConnectedFull = 700,
        //
        // Summary:
        //     Online using Microsoft Exchange.
        olOnline = 800,
    }
}
