/*
 * Each user query comes in three overloads: a blocking one with no request parameters, a blocking
 * one that takes RequestParams, and a void one. The void overload reports to the
 * UserCallbackListener method with the matching name, for example findUserByONS to
 * onFindUserByONS.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public interface UserDelegate
    {
        User[] findUserByONS(string ons);

        User[] findUserByONS(string ons, RequestParams reqParams);

        void findUserByONS(string ons, UserCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// index and count pick a page of the given system's users. The returned UserList carries
        /// its own index, count and max result.
        /// </summary>
        UserList findUserByExternalSystem(string systemId, int index, int count);

        UserList findUserByExternalSystem(string systemId, int index, int count, RequestParams reqParams);

        void findUserByExternalSystem(string systemId, int index, int count, UserCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns a single User, where the ONS lookup returns an array. The lookup is keyed by an
        /// external id within the named system.
        /// </summary>
        User findUserByExternalId(string externalId, string systemId);

        User findUserByExternalId(string externalId, string systemId, RequestParams reqParams);

        void findUserByExternalId(string externalId, string systemId, UserCallbackListener listener, RequestParams reqParams);

        string getOwnUserId();

        string getOwnUserId(RequestParams reqParams);

        void getOwnUserId(UserCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// The four boolean getters that start here follow the same three-overload pattern, each
        /// with its own onGet callback.
        /// </summary>
        bool getWebRtcEnableScreenSharing();

        bool getWebRtcEnableScreenSharing(RequestParams reqParams);

        void getWebRtcEnableScreenSharing(UserCallbackListener listener, RequestParams reqParams);

        bool getSurveyEnable();

        bool getSurveyEnable(RequestParams reqParams);

        void getSurveyEnable(UserCallbackListener listener, RequestParams reqParams);

        bool getIsUCV11();

        bool getIsUCV11(RequestParams reqParams);

        void getIsUCV11(UserCallbackListener listener, RequestParams reqParams);

        bool getMakeCallFromSoftphone();

        bool getMakeCallFromSoftphone(RequestParams reqParams);

        void getMakeCallFromSoftphone(UserCallbackListener listener, RequestParams reqParams);
    }
}
