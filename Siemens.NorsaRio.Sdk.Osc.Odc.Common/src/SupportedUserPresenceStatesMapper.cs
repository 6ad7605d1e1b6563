using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
using DeploymentMode = Siemens.OptiClient.RemoteControlObjects.DeploymentMode;
using System;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   /// <summary>
   /// Turns the presence codes reported by the client into the API presence states, keeping only
   /// those that belong to the reported deployment mode.
   /// </summary>
   public sealed class SupportedUserPresenceStatesMapper
   {
      /// <summary>
      /// This variable refers to single instance of PresenceStateMapper.
      /// </summary>
      private static readonly SupportedUserPresenceStatesMapper INSTANCE = new SupportedUserPresenceStatesMapper();


      /// <summary>
      /// This variable refers to Log Dispatcher used by SupportedUserPresenceStatesMapper to dispatch logs.
      /// </summary>
      private static LogDispatcher log = LogDispatcher.Instance;

      /// <summary>
      /// This is a private (singleton) constructor of PresenceStatesCreator class.
      /// </summary>
      private SupportedUserPresenceStatesMapper()
      {
      }

      /// <summary>
      /// This API returns the instance of PresenceStatesMapper.
      /// </summary>
      /// <returns>Returns : 'instance of PresenceStatesMapper'.</returns>
      public static SupportedUserPresenceStatesMapper getInstance()
      {
         return INSTANCE;
      }

      /// <summary>
      /// This API maps a presence state code of ODC to the presence state of the API.
      /// </summary>
      /// <param name="scode">This parameter is the presence state code as text.</param>
      /// <returns>Returns : Corresponding presence state on API.</returns>
      private UserPresenceState mapOdcPresenceCodeToPluginPresenceCode(string scode)
      {
         // int.MaxValue matches no case below, so empty or unparsable text ends in the PridaLor
         // unknown state at the bottom of the method.
         int code = int.MaxValue;
         if (!string.IsNullOrEmpty(scode))
         {
            try
            {
               code = int.Parse(scode);
            }
            catch (Exception ee)
            {
               code = int.MaxValue;
            }
         }

         // The same state name exists for several families, such as unknown, offline and in
         // meeting, so the code alone decides which family the result belongs to. For example, 0
         // is ST offline while 18500 is OCS offline.
         switch (code)
         {

            //ST basic desktop states (deprecated)
            case ODCUserPresenceStates.ST_USER_STATUS_UNKNOWN:
               return STUserPresenceState.USER_STATUS_UNKNOWN;

            case ODCUserPresenceStates.ST_USER_STATUS_OFFLINE:
               return STUserPresenceState.USER_STATUS_OFFLINE;

            //PridaLor Desktop Client proprietary ones
            case -1:
               return PridaLorUserPresenceState.USER_STATUS_UNKNOWN;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_NO_INTERRUPTIONS:
               return PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_BE_RIGHT_BACK:
               return PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_UNAVAILABLE:
               return PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_BUSY:
               return PridaLorUserPresenceState.USER_STATUS_BUSY;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_IN_MEETING:
               return PridaLorUserPresenceState.USER_STATUS_IN_MEETING;

            case ODCUserPresenceStates.ST_USER_STATUS_IN_MEETING:
               return STUserPresenceState.USER_STATUS_IN_MEETING;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_AVAILABLE:
               return PridaLorUserPresenceState.USER_STATUS_AVAILABLE;

            case ODCUserPresenceStates.PRIDALOR_USER_STATUS_INACALL:
               return PridaLorUserPresenceState.USER_STATUS_IN_A_CALL;

            //ST configurable desktop states (see ST HiPath 8000 LDAP Provisioning Document)
            case ODCUserPresenceStates.ST_USER_STATUS_ACTIVE:
               return STUserPresenceState.USER_STATUS_ACTIVE;

            case ODCUserPresenceStates.ST_USER_STATUS_NOT_USING:
               return STUserPresenceState.USER_STATUS_NOT_USING;

            case ODCUserPresenceStates.ST_USER_STATUS_AWAY:
               return STUserPresenceState.USER_STATUS_AWAY;

            case ODCUserPresenceStates.ST_USER_STATUS_DND:
               return STUserPresenceState.USER_STATUS_DND;

            case ODCUserPresenceStates.ST_USER_STATUS_MOBILE:
               return STUserPresenceState.USER_STATUS_MOBILE;

            case ODCUserPresenceStates.ST_USER_STATUS_ACTIVE_MOBILE:
               return STUserPresenceState.USER_STATUS_ACTIVE_MOBILE;


            //ST OSC Not officially supported presence states (for internal use)
            case ODCUserPresenceStates.ST_USER_STATUS_DONTCARE:
               return STUserPresenceState.USER_STATUS_DONTCARE;


            //OCS basic desktop states (deprecated)
            case 1500:
               return OCSUserPresenceState.USER_STATUS_UNKNOWN;

            case ODCUserPresenceStates.OCS_USER_STATUS_ONLINE:
               return OCSUserPresenceState.USER_STATUS_ONLINE;

            case ODCUserPresenceStates.OCS_USER_STATUS_BUSY:
               return OCSUserPresenceState.USER_STATUS_BUSY;

            case ODCUserPresenceStates.OCS_USER_STATUS_DND:
               return OCSUserPresenceState.USER_STATUS_DND;

            case ODCUserPresenceStates.OCS_USER_STATUS_BE_RIGHT_BACK:
               return OCSUserPresenceState.USER_STATUS_BE_RIGHT_BACK;

            case ODCUserPresenceStates.OCS_USER_STATUS_AWAY:
               return OCSUserPresenceState.USER_STATUS_AWAY;

            case ODCUserPresenceStates.OCS_USER_STATUS_OFFLINE:
               return OCSUserPresenceState.USER_STATUS_OFFLINE;

            case ODCUserPresenceStates.OCS_USER_STATUS_INACALL:
               return OCSUserPresenceState.USER_STATUS_IN_A_CALL;
         }

         // Any code that is not listed falls back to the PridaLor unknown state. In ST_OSC or OCS
         // mode this makes the caller throw.
         return PridaLorUserPresenceState.USER_STATUS_UNKNOWN;
      }

      /// <summary>
      /// This API maps a list of ODC presence state codes to presence states defined on API.
      /// </summary>
      /// <param name="list">This parameter is the list of presence state codes with comma as alphabetical separator</param>
      /// <param name="mode">This parameter is the PridaLor DesktopClient DeploymentMode</param>
      /// <returns>Returns : Corresponding presence states on API.</returns>
      private UserPresenceState[] mapOdcPresenceCodesToPluginPresenceCodeArray(string list, DeploymentMode mode)
      {
         // A null list throws here; mapToSupportedStates only calls this method with a non-empty
         // list.
         list = list.Trim();
         List<string> codeList = new List<string>();
         string buff = "";
         // The list is split on commas by hand. Blank entries are dropped, so " 10, ,3," gives the
         // two codes "10" and "3".
         for (int i = 0; i < list.Length; i++)
         {
            char ch = list[i];
            if (ch == ',')
            {
               buff = buff.Trim();
               if (buff.Length > 0)
               {
                  codeList.Add(buff);
               }
               buff = "";
            }
            else
            {
               buff += ch.ToString();
            }
         }// for
         buff = buff.Trim();
         if (buff.Length > 0)
         {
            codeList.Add(buff);
         }

         string[] scodeArray = new String[codeList.Count];
         for (int i = 0; i < scodeArray.Length; i++)
         {
            scodeArray[i] = codeList[i];
         }

         if ((scodeArray == null) || (scodeArray.Length == 0))
         {
            return new UserPresenceState[0];
         }


         UserPresenceState[] psArray = new UserPresenceState[scodeArray.Length];
         for (int i = 0; i < scodeArray.Length; i++)
         {

            UserPresenceState ps = mapOdcPresenceCodeToPluginPresenceCode(scodeArray[i]);
            // Every code must belong to the family of the deployment mode; one code from another
            // family stops the whole list with an exception. A mode that has no case here leaves
            // its slots null.
            switch (mode)
            {
               case DeploymentMode.ST_OSC:
                  if (ps is STUserPresenceState)
                  {
                     psArray[i] = ps;
                  }
                  else
                  {
                     throw new Exception("received a presence state incompatible with this deployment mode, index = " + i);
                  }
                  break;

               case DeploymentMode.OCS:
                  if (ps is OCSUserPresenceState)
                  {
                     psArray[i] = ps;
                  }
                  else
                  {
                     throw new Exception("received a presence state incompatible with this deployment mode, index = " + i);
                  }
                  break;

               case DeploymentMode.OPEN_OSC:
                  if (ps is PridaLorUserPresenceState)
                  {
                     psArray[i] = ps;
                  }
                  else
                  {
                     throw new Exception("received a presence state incompatible with this deployment mode, index = " + i);
                  }
                  break;
            }
         }// for
         return psArray;
      }

      /// <summary>
      /// This API maps the response of GetDeploymentMode operation to SupportedUserPresence.
      /// </summary>
      /// <param name="reply">This parameter is the reply for command GetDeploymentMode</param>
      /// <returns>Returns : 'The SupportedUserPresence on the basis of GetDeploymentMode reply'.</returns>
      public SupportedUserPresenceStates mapToSupportedStates(GetDeploymentModeReply reply)
      {

         // get codes of supported states
         String scodeList = reply.availablePresenceStates;
         log.debug("availablePresenceStates=" + scodeList);

         // With no list from the client, the default states of the mode are used; their order is
         // the order in which they come back.
         if (String.IsNullOrEmpty(scodeList))
         {
            // use the default states of the deployment mode

            switch (reply.deploymentMode)
            {
               case DeploymentMode.ST_OSC:
                  scodeList = "32,128,8,96,0"; // active, do not disturb, in meeting, away, offline
                  break;
               case DeploymentMode.OCS:
                  scodeList = "3500,9500,6500,15500,12500,18500"; // online, DND, busy, away, back, offline
                  break;
               case DeploymentMode.OPEN_OSC:
                  scodeList = "10,3,1,2,4,5"; // available, unavailable, no interruptions, be right back, busy, in meeting
                  break;
            }
         }

         UserPresenceState[] supportedStates = null;
         // An unknown deployment mode with no list leaves supportedStates null, and that null is
         // what SupportedUserPresenceStates receives.
         if (!String.IsNullOrEmpty(scodeList))
         {
            supportedStates = this.mapOdcPresenceCodesToPluginPresenceCodeArray(scodeList, reply.deploymentMode);
         }

         return new SupportedUserPresenceStates(supportedStates);
      }
   }
}
