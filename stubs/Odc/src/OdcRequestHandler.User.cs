// Stands in for the desktop client ODC: the answers to the SDK's user requests (directory look-ups by ONS, external system and external id; the user's flags).
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user directory the stand-in looks users up in: the own user and two colleagues, each
    /// with an ONS number and ids in external systems. The own user's flags come with it.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private class DirectoryEntry
        {
            public User User;

            /// <summary>
            /// External system id to the user's id in that system.
            /// </summary>
            public Dictionary<string, string> ExternalIds = new Dictionary<string, string>();
        }

        private List<DirectoryEntry> directory;

        private bool webRtcEnableScreenSharing = true;
        private bool surveyEnable = false;
        private bool isUCV11OrHigher = true;
        private bool makeCallFromSoftphone = true;

        /// <summary>
        /// Built on first use, so the own user carries the id the stand-in was started with.
        /// </summary>
        private List<DirectoryEntry> Directory
        {
            get
            {
                lock (state.Lock)
                {
                    if (directory == null)
                    {
                        directory = new List<DirectoryEntry>
                        {
                            NewEntry(state.OwnUserId, state.OwnUserId, "+49 89 7007 100", "crm", "C-100"),
                            NewEntry("anna.berg", "Anna Berg", "+49 89 7007 101", "crm", "C-101"),
                            NewEntry("jan.kurz", "Jan Kurz", "+49 89 7007 102", "hr", "H-102")
                        };
                    }
                    return directory;
                }
            }
        }

        private static DirectoryEntry NewEntry(string userId, string displayName, string ons, string system, string externalId)
        {
            DirectoryEntry entry = new DirectoryEntry
            {
                User = new User { userID = userId, displayName = displayName, ons = ons, mailAddress = userId + "@example.com", imAddress = userId + "@example.com" }
            };
            entry.ExternalIds[system] = externalId;
            return entry;
        }

        /// <summary>
        /// Only the digits count, so "+49 89 7007 101" and "49897007101" name the same number.
        /// </summary>
        private static string Digits(string number)
        {
            return number == null ? "" : new string(number.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// The users whose ONS number is the one asked for; a count below 1 means all of them.
        /// </summary>
        private Reply Answer(FindUserByONSRequest request)
        {
            string digits = Digits(request.ons);
            IEnumerable<User> found = Directory.Where(e => Digits(e.User.ons) == digits).Select(e => e.User).Skip(Math.Max(request.index, 0));
            if (request.count > 0)
            {
                found = found.Take(request.count);
            }
            return new FindUserByONSReply { users = found.ToArray() };
        }

        /// <summary>
        /// One page of the users known in the external system; maxResult is their total number.
        /// </summary>
        private Reply Answer(FindUserByExternalSystemRequest request)
        {
            List<User> known = Directory.Where(e => e.ExternalIds.ContainsKey(request.systemId)).Select(e => e.User).ToList();
            IEnumerable<User> page = known.Skip(request.index);
            if (request.count > 0)
            {
                page = page.Take(request.count);
            }
            User[] users = page.ToArray();
            return new FindUserByExternalSystemReply { users = users, index = request.index, count = users.Length, maxResult = known.Count };
        }

        /// <summary>
        /// The user with that id in that system, or no user.
        /// </summary>
        private Reply Answer(FindUserByExternalIdRequest request)
        {
            DirectoryEntry entry = Directory.FirstOrDefault(e =>
            {
                string id;
                return e.ExternalIds.TryGetValue(request.systemId, out id) && id == request.externalId;
            });
            return new FindUserByExternalIdReply { user = entry != null ? entry.User : null };
        }

        private Reply Answer(GetWebRtcEnableScreenSharingRequest request)
        {
            return new GetWebRtcEnableScreenSharingReply { webRtcEnableScreenSharing = webRtcEnableScreenSharing };
        }

        private Reply Answer(GetSurveyEnableRequest request)
        {
            return new GetSurveyEnableReply { surveyEnableReply = surveyEnable };
        }

        private Reply Answer(GetIsUCV11Request request)
        {
            return new GetIsUCV11Reply { isUCV11OrHigher = isUCV11OrHigher };
        }

        private Reply Answer(GetMakeCallFromSoftphoneRequest request)
        {
            return new GetMakeCallFromSoftphoneReply { makeCallFromSoftphoneReply = makeCallFromSoftphone };
        }
    }
}
