using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
  /*-----------------------------------------------------------------------
   * Type: IDeploymentConfiguration
   *
   * Description: interface to be used if deployment configuration shall be used to retrieve information about the hostingID which should be used
   -----------------------------------------------------------------------*/
  public interface IDeploymentConfiguration
  {
    // version of the plugin deployment
    string getVersion();

    /// <summary>
    /// Set by the factory from the version string of the deployment description once the matching
    /// host entry is created.
    /// </summary>
    void setVersion(string versionReadFromConfig);

    // retrieves the hosting ID which shall be used in the current scenario
    string getHostingID();

    // retrieves the Ribbon.xml declaration prefix to be used in the current scenario
    string getRibbonXMLDeclarationPrefix();

    // get list of wrapped controls of the Explorer
    List<WrappedControlDescription> getExplorerWrappedControls();

    // get list of wrapped controls of the MailRead Inspector
    List<WrappedControlDescription> getInspectorMailReadWrappedControls();

    // get list of wrapped controls of the Meeting Inspector
    List<WrappedControlDescription> getInspectorMeetingWrappedControls();

    // get list of wrapped controls of the Contact Inspector
    List<WrappedControlDescription> getInspectorContactWrappedControls();

    // get list of wrapped controls of the Appointment Inspector
    List<WrappedControlDescription> getInspectorAppointmeentWrappedControls();

    // get list of wrapped controls of the ContactCard
    List<WrappedControlDescription> getContactCardWrappedControls();

    // set list of wrapped controls of the Explorer
    void setExplorerWrappedControls(List<WrappedControlDescription> controls);

    // set list of wrapped controls of the MailRead Inspector
    void setInspectorMailReadWrappedControls(List<WrappedControlDescription> controls);

		// set list of wrapped controls of the Meeting Inspector
		void setInspectorMeetingWrappedControls(List<WrappedControlDescription> controls);

		// set list of wrapped controls of the Contact Inspector
		void setInspectorContactWrappedControls(List<WrappedControlDescription> controls);

		// set list of wrapped controls of the Appointment Inspector
		void setInspectorAppointmentWrappedControls(List<WrappedControlDescription> controls);

		// set list of wrapped controls of the ContactCard
		void setContactCardWrappedControls(List<WrappedControlDescription> controls);
  }
}
