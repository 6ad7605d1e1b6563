/*
 * Checks the rules for adding and removing a conference's URL artefacts before passing the change
 * to the base manager. Both requests first ask the AmIModerator property whether the local user
 * moderates the conference. An add also rejects empty URLs and any URL already held by a live
 * artefact, then builds an Artefact bound to the same conference. Failures come back as result
 * objects that carry a message, not as exceptions.
 */
using Siemens.Runtime;
using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{

    /// <summary>
    /// Artefact manager class.
    /// </summary>
    internal class ArtefactsManager : Siemens.OptiClient.ConferenceService.ArtefactsManager
    {
        /// <summary>
        /// These are static initializers, so each message is fetched once, when the class is first
        /// used, not on every request.
        /// </summary>
        private static string l_sErrorAddNotAllowedActiveText = Lng.GetString("Conference.ArtefactsManager", "errorNotAllowedToAddArtefact.Text", "You are not allowed to add an artefact/URL to running conferences.");
        private static string l_sErrorAddNotAllowedNotModeratorText = Lng.GetString("Conference.ArtefactsManager", "errorNotAllowedToAddArtefact.Text", "You are not moderator and not allowed to add an artefact/URL.");
        private static string l_sErrorAddUrlEmptyText = Lng.GetString("Conference.ArtefactsManager", "errorUrlEmpty.Text", "The given URL for the artefact is empty.");
        private static string l_sErrorAddUrlExistsText = Lng.GetString("Conference.ArtefactsManager", "errorUrlExists.Text", "The given URL for the artefact still exists.");
        private static string l_sErrorRemoveNotAllowedActiveText = Lng.GetString("Conference.ArtefactsManager", "errorNotAllowedToAddArtefact.Text", "You are not allowed to remove an artefact/URL from running conferences.");
        private static string l_sErrorRemoveNotAllowedNotModeratorText = Lng.GetString("Conference.ArtefactsManager", "errorNotAllowedToAddArtefact.Text", "You are not moderator and not allowed to remove an artefact/URL.");

        /// <summary>
        /// The method AddArtefactRequest can be used to add an
        /// Artefact (URL) to a Conference.
        /// </summary>
        /// <param name="sUrl"></param>
        public override ArtefactResultArgs AddArtefactRequest(string sUrl)
        {
            //* Der Moderator darf immer, sonst niemand!

            if (!this.AmIModerator)
                return new ArtefactResultArgs(l_sErrorAddNotAllowedNotModeratorText, "");

            // Null and empty are both rejected here, which also keeps the ToLowerInvariant call
            // below from meeting a null URL.
            if (string.IsNullOrEmpty(sUrl))
                return new ArtefactResultArgs(l_sErrorAddUrlEmptyText, "");

            foreach (Artefact artefact2 in base.Items)
            {
                if (artefact2.SaveState != Artefact.SaveStates.Removed
                    &&
                    artefact2.Url.ToLowerInvariant() == sUrl.ToLowerInvariant())
                    return new ArtefactResultArgs(l_sErrorAddUrlExistsText, "");
            }

            // If the conference is not this assembly's Conference type, the as-cast yields null
            // and that null is passed on.
            Artefact artefact = new Artefact(this.Conference as Conference, sUrl);

            if (this.AddArtefact(artefact))
                return new ArtefactResultArgs(artefact);
            return new ArtefactResultArgs("Method failed.", "");
        }

        /// <summary>
        /// The RemoveArtefactRequest can be used to remove
        /// an Artefact (URL) from a Conference.
        /// </summary>
        /// <param name="oArtefact"></param>
        public override ResultArgs RemoveArtefactRequest(Siemens.OptiClient.ConferenceService.Artefact artefact)
        {
            if (!this.AmIModerator)
                return new ResultArgs(l_sErrorRemoveNotAllowedNotModeratorText, "");

            // The outcome of the base removal is not inspected; once the moderator check passes,
            // success is returned.
            base.RemoveArtefact(artefact);

            return new ResultArgs(true);
        }

        #region Local methods

        /// <summary>
        /// Internal wrappers that give other classes in this assembly the base add and remove
        /// methods with the derived artefact type.
        /// </summary>
        internal bool AddArtefact(Artefact artefact)
        {
            return base.AddArtefact(artefact);
        }

        internal void RemoveArtefact(Artefact artefact)
        {
            base.RemoveArtefact(artefact);
        }

        /// <summary>
        /// See if I am moderator. Not Safe!
        /// </summary>
        private bool AmIModerator
        {
            get
            {
                // A conference of any other type, or none at all, counts as not moderator, so both
                // requests are refused.
                Conference c = this.Conference as Conference;
                if (c == null)
                    return false;
                return c.AmIModerator;
            }
        }

        #endregion
    }
}
