using System;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    /*-----------------------------------------------------------------------
     * Type: AbstractDeploymentConfiguration
     *
     * Description: represents the configuration scheme of a plugin deployment
     -----------------------------------------------------------------------*/
    public abstract class AbstractDeploymentConfiguration : IDeploymentConfiguration
    {
        #region Members

        // list holding the wrapped controls of the Explorer
        private List<WrappedControlDescription> wrappedExplorerControls;

        // list holding the wrapped controls of the Mail Inspector
        private List<WrappedControlDescription> wrappedInspectorMailReadControls;

        // list holding the wrapped controls of the Meeting Inspector
        private List<WrappedControlDescription> wrappedInspectorMeetingControls;

        // list holding the wrapped controls of the Contact Inspector
        private List<WrappedControlDescription> wrappedInspectorContactControls;

        // list holding the wrapped controls of the Appointment Inspector
        private List<WrappedControlDescription> wrappedInspectorAppointmentControls;

        // list holding the wrapped controls of the ContactCard
        private List<WrappedControlDescription> wrappedContactCardControls;

        //member holding the version of the deployment configuration
        private string version;

        #endregion

        #region Methods and functions

        /*-----------------------------------------------------------------------
         * Method: setExplorerWrappedControls
         -----------------------------------------------------------------------*/
        public void setExplorerWrappedControls(List<WrappedControlDescription> controls) {
            // The list is stored as given, not copied; the factory passes a fresh copy so later
            // clearing of its work list does not empty this one.
            this.wrappedExplorerControls = controls;
        }

        /*-----------------------------------------------------------------------
         * Method: setInspectorMailReadWrappedControls
         -----------------------------------------------------------------------*/
        public void setInspectorMailReadWrappedControls(List<WrappedControlDescription> controls) {
            // Stored by reference as given; null is accepted and returned unchanged by the getter.
            this.wrappedInspectorMailReadControls = controls;
        }

        /*-----------------------------------------------------------------------
         * Method: setInspectorMeetingWrappedControls
         -----------------------------------------------------------------------*/
        public void setInspectorMeetingWrappedControls(List<WrappedControlDescription> controls)
        {
            // Stored by reference as given; an empty list means no wrapped controls for this
            // inspector.
            this.wrappedInspectorMeetingControls = controls;
        }

		/*-----------------------------------------------------------------------
		* Method: setInspectorContactWrappedControls
		-----------------------------------------------------------------------*/
		public void setInspectorContactWrappedControls(List<WrappedControlDescription> controls)
		{
			// Stored by reference as given; an empty list means no wrapped controls for this
			// inspector.
			this.wrappedInspectorContactControls = controls;
		}

		/*-----------------------------------------------------------------------
		* Method: setInspectorAppointmentWrappedControls
		-----------------------------------------------------------------------*/
		public void setInspectorAppointmentWrappedControls(List<WrappedControlDescription> controls)
		{
			// Stored by reference as given; its getter is named
			// getInspectorAppointmeentWrappedControls.
			this.wrappedInspectorAppointmentControls = controls;
		}

		/*-----------------------------------------------------------------------
		* Method: setContactCardWrappedControls
		-----------------------------------------------------------------------*/
		public void setContactCardWrappedControls(List<WrappedControlDescription> controls)
		{
			// Stored by reference as given; an empty list means no wrapped controls for the
			// contact card.
			this.wrappedContactCardControls = controls;
		}

		/*-----------------------------------------------------------------------
         * Method: getExplorerWrappedControls
         -----------------------------------------------------------------------*/
		public List<WrappedControlDescription> getExplorerWrappedControls() {
            // Returns the stored list itself, so changes by the caller alter this configuration;
            // null until the setter has run.
            return (this.wrappedExplorerControls);
        }

        /*-----------------------------------------------------------------------
         * Method: getInspectorMailReadWrappedControls
         -----------------------------------------------------------------------*/
        public List<WrappedControlDescription> getInspectorMailReadWrappedControls() {
            return (this.wrappedInspectorMailReadControls);
        }

        /*-----------------------------------------------------------------------
         * Method: getInspectorMeetingWrappedControls
         -----------------------------------------------------------------------*/
        public List<WrappedControlDescription> getInspectorMeetingWrappedControls()
        {
            return (this.wrappedInspectorMeetingControls);
        }

		/*-----------------------------------------------------------------------
         * Method: getInspectorContactWrappedControls
         -----------------------------------------------------------------------*/
		public List<WrappedControlDescription> getInspectorContactWrappedControls()
		{
			return (this.wrappedInspectorContactControls);
		}

		/*-----------------------------------------------------------------------
		* Method: getInspectorAppointmeentWrappedControls
		-----------------------------------------------------------------------*/
		public List<WrappedControlDescription> getInspectorAppointmeentWrappedControls()
		{
			return (this.wrappedInspectorAppointmentControls);
		}

		/*-----------------------------------------------------------------------
		* Method: getContactCardWrappedControls
		-----------------------------------------------------------------------*/
		public List<WrappedControlDescription> getContactCardWrappedControls()
		{
			return (this.wrappedContactCardControls);
		}

		/*-----------------------------------------------------------------------
         * Method: setVersion
         *
         * Description: set given version string 
         -----------------------------------------------------------------------*/
		public void setVersion(string versionReadFromConfig)
        {
            // Set by the factory from the deployment description after the wrapped controls are
            // assigned.
            this.version = versionReadFromConfig;
        }

        /*-----------------------------------------------------------------------
         * Method: getVersion
         *
         * Description: get current version string 
         -----------------------------------------------------------------------*/
        public string getVersion()
        {
            return (this.version);
        }

        /// <summary>
        /// Each host-specific subclass supplies the hosting ID chosen for its scenario.
        /// </summary>
        public abstract string getHostingID();

        /// <summary>
        /// Each host-specific subclass supplies the prefix used for its Ribbon.xml declarations.
        /// </summary>
        public abstract string getRibbonXMLDeclarationPrefix();

    #endregion
  }

  /*-----------------------------------------------------------------------
   * Type: WrappedControlDescription
   *
   * Description: represents a wrapped control of a specific deployment
  -----------------------------------------------------------------------*/
  public class WrappedControlDescription
  {
    #region Members
    // control id of the wrapper noe within the Ribbon.xml
    private string controlId;

    // fully qualified class name to be initialized as wrapped control in this scenario
    private string fqcn;
    #endregion

    #region Constructors
    /*-----------------------------------------------------------------------
     * Method: Constructor
     *
     * Description: standard type constructor to create a scenario based wrapped control config
     -----------------------------------------------------------------------*/
    public WrappedControlDescription()
    {
      // Both fields start null, so isValid is false until both setters have given non-empty
      // values.
      fqcn = null;
      controlId = null;
    }

    /*-----------------------------------------------------------------------
     * Method: Constructor
     *
     * Description: standard constructor to create a scenario based wrapped control config
     -----------------------------------------------------------------------*/
    public WrappedControlDescription(string ctrlId, string className)
    {
      controlId = ctrlId;
      fqcn = className;
    }
    #endregion Constructors

    #region Methods and functions
    /*-----------------------------------------------------------------------
     * Method: setClassName
     *
     * Description: set the fqcn
     -----------------------------------------------------------------------*/
    public void setClassName(string classByName)
    {
      fqcn = classByName;
    }

    /*-----------------------------------------------------------------------
     * Method: setControlId
     *
     * Description: set the control id
     -----------------------------------------------------------------------*/
    public void setControlId(string ctrlId)
    {
      controlId = ctrlId;
    }

    /*-----------------------------------------------------------------------
     * Method: getClassName
     *
     * Description: returns the fully qualified class name of this wrapped control instance
     -----------------------------------------------------------------------*/
    public string getClassName()
    {
      return fqcn;
    }

    /*-----------------------------------------------------------------------
     * Method: getControlId
     *
     * Description: returns the wrapper controls id withinthe Ribbon.xml file
     -----------------------------------------------------------------------*/
    public string getControlId()
    {
      return controlId;
    }

    /*-----------------------------------------------------------------------
     * Method: isValid
     *
     * Description: returns true if both, fqcn and controlId have been set
     -----------------------------------------------------------------------*/
    public bool isValid()
    {
      bool res = true;

      // Empty strings count as unset, so a description read with an empty controlId or class name
      // is invalid.
      if (String.IsNullOrEmpty(this.fqcn) || String.IsNullOrEmpty(this.controlId))
        res = false;

      return res;
    }

    #endregion
  }
}
