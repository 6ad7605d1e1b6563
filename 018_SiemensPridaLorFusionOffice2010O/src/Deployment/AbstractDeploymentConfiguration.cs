using System;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    /// <summary>
    /// The AbstractDeploymentConfiguration holds the wrapped ribbon control descriptions
    /// and the version of a deployment configuration. Implementors define the hosting ID
    /// and the ribbonXML declaration prefix.
    /// </summary>
    public abstract class AbstractDeploymentConfiguration : IDeploymentConfiguration
    {
        /// <summary>
        /// Each list stays null until its setter is called, so the matching getter returns null,
        /// not an empty list, for a tab that was never configured.
        /// </summary>
        private List<WrappedControlDescription> wrappedExplorerControls;
        private List<WrappedControlDescription> wrappedInspectorMailReadControls;
        private List<WrappedControlDescription> wrappedInspectorMeetingControls;
        private List<WrappedControlDescription> wrappedInspectorContactControls;
        private List<WrappedControlDescription> wrappedInspectorAppointmentControls;
        private List<WrappedControlDescription> wrappedContactCardControls;

        /// <summary>
        /// Method stands for the implementors definition of the associated hosting ID
        /// the id represents the supported rendering hosts like Microsoft Office Outlook 
        /// or Siemens Mobile Phone Plugin
        /// <para>
        /// Implementors should declare here which assemblyId they are created for.
        /// </summary>
        public abstract string getHostingID();

        /// <summary>
        /// Method stands for the implementors definition of the associated prefix to be searched for
        /// ribbonXML declarations in the Deployment.xml
        /// <para>
        /// Implementors should declare here a unique prefix defining the ribbonXML entries
        /// to load from Deployment.xml that should affect this DeploymentConfiguration
        /// </summary>
        public abstract string getRibbonXMLDeclarationPrefix();

        private string version;

        /// <summary>
        /// A public parameterless constructor is needed, because DeploymentFactory creates
        /// implementors by assembly and type name through Activator.CreateInstance without
        /// arguments.
        /// </summary>
        public AbstractDeploymentConfiguration()
        {
        }

        /// <summary>
        /// Method stands for the definition of the visible control for the ribbon explorer tab
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setExplorerWrappedControls(List<WrappedControlDescription> controls) 
        {
            // The list reference is stored as given, not copied. Later changes by the caller show
            // up here; DeploymentFactory passes a fresh copy for this reason.
            wrappedExplorerControls = controls;
        }

        /// <summary>
        /// Method stands for the definition of the visible control for the mail inspector read tab
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setInspectorMailReadWrappedControls(List<WrappedControlDescription> controls) 
        {
            // Stored by reference like the explorer list; null is accepted and later returned by
            // the getter.
            wrappedInspectorMailReadControls = controls;
        }

        /// <summary>
        /// Method stands for the definition of the visible control for the meeting inspector tab
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setInspectorMeetingWrappedControls(List<WrappedControlDescription> controls) 
        {
            // Stored by reference; null is accepted and later returned by the getter.
            wrappedInspectorMeetingControls = controls;
        }

        /// <summary>
        /// Method stands for the definition of the visible control for the contact inspector tab
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setInspectorContactWrappedControls(List<WrappedControlDescription> controls) 
        {
            // Stored by reference; null is accepted and later returned by the getter.
            wrappedInspectorContactControls = controls;
        }

        /// <summary>
        /// Method stands for the definition of the visible control for the appointment inspector tab
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setInspectorAppointmentWrappedControls(List<WrappedControlDescription> controls) 
        {
            // Stored by reference; null is accepted and later returned by the getter.
            wrappedInspectorAppointmentControls = controls;
        }

        /// <summary>
        /// Method stands for the definition of the visible controls for the contactCard
        /// <para>
        /// Calling this method requires that the ControlId where read out of the Ribbon.XML file
        /// and also the FQCN of the implementor of the ribbon control interface.
        /// </summary>
        /// <param name="controls">contain collection of wrapped control descriptions</param>
        public void setContactCardWrappedControls(List<WrappedControlDescription> controls) 
        {
            // Stored by reference; null is accepted and later returned by the getter.
            wrappedContactCardControls = controls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the explorer tab.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getExplorerWrappedControls() 
        {
            // Returns the stored list itself, so callers that modify it change the configuration's
            // state.
            return wrappedExplorerControls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the mail inspector read tab.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getInspectorMailReadWrappedControls() 
        {
            return wrappedInspectorMailReadControls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the meeting inspector tab.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getInspectorMeetingWrappedControls() 
        {
            return wrappedInspectorMeetingControls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the contact inspector tab.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getInspectorContactWrappedControls() 
        {
            return wrappedInspectorContactControls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the appointment inspector tab.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getInspectorAppointmeentWrappedControls() 
        {
            // The method name is spelled as it stands; callers must use this exact spelling.
            return wrappedInspectorAppointmentControls;
        }

        /// <summary>
        /// Method stands for accessing the visible controls of the contactCard.
        /// <para>
        /// </summary>
        /// <returns>collection of the SiemensCustomControl implementer</returns>
        public List<WrappedControlDescription> getContactCardWrappedControls() 
        {
            return wrappedContactCardControls;
        }

        /// <summary>
        /// Method stands for setting the version of the current deploymentConfiguration 
        /// for debugging purposes
        /// <para>
        /// </summary>
        /// <param name="versionReadFromConfig"></param>
        public void setVersion(String versionReadFromConfig)
        {
            // DeploymentFactory sets this from the deployment file after all control lists are
            // assigned; it stays null if never set.
            version = versionReadFromConfig;
        }

        /// <summary>
        /// Method stands for reading out the version string
        /// for debugging purposes
        /// <para>
        /// </summary>
        public String getVersion() 
        {
            return version;
        }
    }
}
