/*
 * Decides whether an outgoing audio connection can be started for a destination and starts it by
 * placing a call through the shared call-control service. Destination strings may carry a suffix
 * after the first semicolon, which is stripped before dialing and, if it is a normalize=
 * parameter, sets the flag passed along with the call. The Uri overloads forward the Uri's Address
 * to the string overloads.
 */
using System;
using System.Text;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Elmerio.OptiClient.ServletServices.CallControl;

namespace Elmerio.OptiClient.ServletServices.AudioConnectionService
{
    internal class AudioConnectionService : ConnectionService
    {
        private static readonly string l_sText = Lng.GetString(nameof(AudioConnectionService), "Text", "Audio Connection Service");
        private readonly CallControlService _callControlService;
        private static readonly string NORMALIZE = "normalize=";

        public AudioConnectionService(Plugin plugin, CallControlService callControlService)
            : base(plugin, false, MediaTypes.AudioOut, "ServletServicesAudioConnectionService", l_sText)
        {
            _callControlService = callControlService;
        }

        public override bool CanInitConnection(MediaTypes eMediaType, string sDestination)
        {
            // Every bit of AudioOut must be set in the requested media type, so combined flags
            // that include it also pass.
            if (((int)eMediaType & (int)MediaTypes.AudioOut) == (int)MediaTypes.AudioOut && !string.IsNullOrEmpty(sDestination))
            {
                return true;
            }

            return false;
        }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            bool bCanInitConnection=CanInitConnection(eMediaType, uriDestination.Address);
            return new ResultArgs(bCanInitConnection);
        }

        public override bool InitConnection(MediaTypes eMediaType, string sDestination)
        {
            try
            {
                if (((int)eMediaType & (int)MediaTypes.AudioOut) == (int)MediaTypes.AudioOut && !string.IsNullOrEmpty(sDestination))
                {
                    // The out parameter overwrites sDestination, so MakeCall dials only the part
                    // before the first semicolon.
                    var addLineOut = GetNormalizeIO(sDestination, out sDestination);

                    _callControlService.MakeCall(sDestination, addLineOut);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing or MakeCall is handed to Failure and the method falls
                // through to return false.
                Failure.DoException(ex);
            }

            return false;
        }

        private static bool GetNormalizeIO(string inputDestination, out string outputDestination)
        {
            bool addLineOut=true;
            outputDestination = inputDestination;

            var extractSemiColonPosition = outputDestination.IndexOf(';');

            // A semicolon at index 0 is not treated as a separator, so such a destination is
            // dialed unchanged with the flag left true.
            if (extractSemiColonPosition > 0)
            {
                var secondAdresspart = outputDestination.Substring(extractSemiColonPosition + 1);
                outputDestination = outputDestination.Substring(0, extractSemiColonPosition);

                if (secondAdresspart.StartsWith(NORMALIZE))
                {
                    var mediaParameter = secondAdresspart.Substring(NORMALIZE.Length);
                    // Only the exact text "false" yields true: "1234;normalize=true" gives false,
                    // "1234;normalize=false" gives true, and "1234;other" keeps the default true.
                    addLineOut = mediaParameter == "false";
                }
            }

            return addLineOut;
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            bool bInitConnection = InitConnection(eMediaType, uriDestination.Address);
            return new ResultArgs(bInitConnection);
        }
       
    }
}
