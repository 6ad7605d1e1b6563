/*
 * Result-argument types for presence-service calls, each deriving from ServiceResultArgs and
 * adding one payload. Most start from a failed state through base(false) or base(exception). They
 * become successful either through a constructor that passes true together with the payload, or
 * through a setter that stores the value and then calls ChangeTo(true). Callers read the payload
 * through properties, and only Subscriptions and Permission also have setters.
 */
using System;
using System.Collections.Generic;

using Siemens.Symphonia.Services.PresenceWebService31;

using Siemens.Diagnostics;
using Siemens.Runtime;

namespace Siemens.Symphonia.Services.PresenceService
{
    #region SubscribePresentityStatusArgs
    /// <summary>
    /// The success flag comes straight from the constructor argument, and Subscriptions stays null
    /// until its internal setter is used.
    /// </summary>
    public class SubscribePresentityStatusArgs : ServiceResultArgs
    {
        private PresenceSubscriberPresentityStatus[] m_eSubscriptions;

        internal SubscribePresentityStatusArgs(bool bResult) : base(bResult)
        {
        }

        public PresenceSubscriberPresentityStatus[] Subscriptions
        {
            get { return m_eSubscriptions; }
            internal set { m_eSubscriptions = value; }
        }
    }
    #endregion

    #region GetDeploymentModeResultArgs
    public class GetDeploymentModeResultArgs : ServiceResultArgs
    {
        private PresenceManagement31.DeploymentMode m_eDeploymentMode;

        /// <summary>
        /// This constructor starts in the failed state, and only SetDeploymentMode switches it to
        /// successful.
        /// </summary>
        public GetDeploymentModeResultArgs() : base(false)
        {
        }

        internal GetDeploymentModeResultArgs(Exception ex)
            : base(ex)
        {
        }

        public PresenceManagement31.DeploymentMode DeploymentMode
        {
            get { return m_eDeploymentMode; }
        }

        /// <summary>
        /// The mode is stored before ChangeTo(true), so DeploymentMode already holds the value by
        /// the time the args report success.
        /// </summary>
        public void SetDeploymentMode(PresenceManagement31.DeploymentMode DeploymentMode)
        {
            m_eDeploymentMode = DeploymentMode;

            ChangeTo(true);
        }
    }
    #endregion

    #region GetMediaPresenceStatusResultArgs31
    public class GetMediaPresenceStatusResultArgs31 : ServiceResultArgs
    {
        private PresenceAggMediaStatus[] m_PresenceAggMediaStates;

        internal GetMediaPresenceStatusResultArgs31() : base(false)
        {
        }

        internal GetMediaPresenceStatusResultArgs31(Exception ex)
            : base(ex)
        {
        }
        /// <summary>
        /// Of the three constructors, only this one passes true, so a successful instance carries
        /// the array given here, which may itself be null.
        /// </summary>
        internal GetMediaPresenceStatusResultArgs31(PresenceAggMediaStatus[] PresenceAggMediaStates) : base(true)
        {
            m_PresenceAggMediaStates = PresenceAggMediaStates;
        }

        public PresenceAggMediaStatus[] PresenceAggMediaStates
        {
            get { return m_PresenceAggMediaStates; }
        }
    }
    #endregion

    #region GetOverrideUserFreeFormNoteResultArgs
    public class GetOverrideUserFreeFormNoteResultArgs : ServiceResultArgs
    {
        private string m_sFreeFormNote;

        internal GetOverrideUserFreeFormNoteResultArgs() : base(false)
        {
        }


        /// <summary>
        /// Only this overload passes true to the base, pairing success with the given note.
        /// </summary>
        internal GetOverrideUserFreeFormNoteResultArgs(string sFreeFormNote) : base (true)
        {
            m_sFreeFormNote = sFreeFormNote;
        }

        public string FreeFormNote
        {
            get { return m_sFreeFormNote; }
        }
    }
    #endregion


    #region GetUserPreferenceReciprocateResultArgs
    public class GetUserPreferenceReciprocateResultArgs : ServiceResultArgs
    {
        private bool m_bReciprocatePreference;

        internal GetUserPreferenceReciprocateResultArgs()
            : base(false)
        {
        }

        internal GetUserPreferenceReciprocateResultArgs(Exception ex)
            : base(ex)
        {
        }

        public bool ReciprocatePreference
        {
            get { return m_bReciprocatePreference; }
        }

        /// <summary>
        /// Follows the same order as SetDeploymentMode: store the value first, then switch to
        /// success.
        /// </summary>
        internal void SetReciprocatePreference(bool ReciprocatePreference)
        {
            m_bReciprocatePreference = ReciprocatePreference;

            ChangeTo(true);
        }
    }
    #endregion


    #region MediaStatusResultArgs
    public class MediaStatusResultArgs : ServiceResultArgs
    {
        /// <summary>
        /// Entries accumulate through AddMediaStatus. The element type is qualified with
        /// PresenceWebService, unlike the types imported from PresenceWebService31 at the top.
        /// </summary>
        private readonly List<PresenceWebService.PresenceAggMediaStatus> m_listMediaStatus = new List<PresenceWebService.PresenceAggMediaStatus>();

        internal MediaStatusResultArgs(Exception ex)
            : base(ex)
        {
        }

        /// <summary>
        /// ToArray builds a new array on every read, so changing the returned array leaves the
        /// internal list untouched.
        /// </summary>
        public PresenceWebService.PresenceAggMediaStatus[] MediaStatus
        {
            get
            {
                return m_listMediaStatus.ToArray();
            }
        }

        internal void AddMediaStatus(PresenceWebService.PresenceAggMediaStatus status)
        {
            m_listMediaStatus.Add(status);
        }
    }
    #endregion

    #region PermissionResultArgs31
    public class PermissionResultArgs31 : ServiceResultArgs
    {
        /// <summary>
        /// Starts as None, which is what ToString prints on success when no permission was
        /// assigned.
        /// </summary>
        private PresenceManagement31.Permissions m_ePermission = PresenceManagement31.Permissions.None;

        public PermissionResultArgs31(bool bResult) : base(bResult)
        {
        }

        public PresenceManagement31.Permissions Permission
        {
            get { return m_ePermission; }
            set { m_ePermission = value; }
        }

        /// <summary>
        /// Prints the permission name when Successful is true, and otherwise defers to the base
        /// formatting.
        /// </summary>
        public override string ToString()
        {
            if (Successful)
                return m_ePermission.ToString();
            else
                return base.ToString();
        }
    }
    #endregion
}
