using System;
using Siemens.Runtime;
using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
	/// <summary>
    /// Artefact class.
	/// </summary>
    internal class Artefact : Siemens.OptiClient.ConferenceService.Artefact
    {
        #region Fields

        /// <summary>
        /// State for save process with the virtual service.
        /// </summary>
        internal SaveStates SaveState;

        /// <summary>
        /// Kept as the concrete Conference type passed in, alongside what the base class stores.
        /// </summary>
        private Conference m_conference;
        
        #endregion

        #region Ctor

        /// <summary>
        /// Creates a new instance of an artefact.
        /// </summary>
        /// <param name="conference"></param>
        /// <param name="sUrl"></param>
        public Artefact(Conference conference, string sUrl)
            : base(conference, sUrl)
        {
            // Only the reference is stored; the conference is not checked for null here.
            this.m_conference = conference;
        }

        #endregion

        #region Save and load methods

        /// <summary>
        /// Changes the url of an artefact.
        /// </summary>
        /// <param name="sUrl"></param>
        public override bool ChangeToRequest(string sUrl)
        {
            // We need to detect if it is changed and update SaveState then.
            this.UrlChanged += new EventHandler(Artefact_PropertyChanged);
            // The handler is attached only around this assignment, so Url changes made elsewhere
            // do not alter SaveState.
            this.Url = sUrl;
            // Removing at once keeps the handler from piling up over repeated calls; event removal
            // finds the equal delegate.
            this.UrlChanged -= new EventHandler(Artefact_PropertyChanged);
            // Always true, whether or not the url actually changed.
            return true;
        }

        /// <summary>
        /// Moves only Unchanged to Modified, so an Added or Removed artefact keeps that state and
        /// is saved as an add or a remove.
        /// </summary>
        private void Artefact_PropertyChanged(object sender, EventArgs e)
        {
            if (this.SaveState == SaveStates.Unchanged)
                this.SaveState = SaveStates.Modified;
        }

        #endregion

        #region SaveState enumeration

        /// <summary>
        /// Artefact's save states.
        /// </summary>
        internal enum SaveStates
        {
            /// <summary>
            /// Unchanged.
            /// </summary>
            Unchanged = -1,
            /// <summary>
            /// Added.
            /// </summary>
            Added = 0,
            /// <summary>
            /// Modified.
            /// </summary>
            Modified = 1,
            /// <summary>
            /// Removed.
            /// </summary>
            Removed = 9
        }

        #endregion
    }
}
