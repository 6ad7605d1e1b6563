using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    /// <summary>
    /// Provides configuration for deployment time
    /// </summary>
    public interface IDeploymentConfiguration
    {
        /// <summary>
        /// Retrieves version of the fallback configuration.
        /// </summary>
        /// <returns>Version of the fallback configuration</returns>
        string getVersion();


        /// <summary>
        /// Used if the configuration version was not specified in the application configuration file
        /// </summary>
        /// <param name="versionReadFromConfig">fallback value</param>
        void setVersion(string versionReadFromConfig);

        /// <summary>
        /// Retrieves ID used to idenitify the hosing UC software or service
        /// </summary>
        /// <returns>ID used to idenitify the hosing UC software or service</returns>
        string getHostingID();

        /// <summary>
        /// Retrieves prefix part of the Ribbon XML configuration file declaration.
        /// </summary>
        /// <returns>declaration for the Ribbon XML configuration file</returns>
        string getRibbonXMLDeclarationPrefix();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Outlook Explorer window
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Outlook Explorer window</returns>
        List<WrappedControlDescription> getExplorerWrappedControls();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Outlook Inspecor window and Mail item
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Outlook Inspecor window and Mail item</returns>
        List<WrappedControlDescription> getInspectorMailReadWrappedControls();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Outlook Inspecor window and Meeting item
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Outlook Inspecor window and Meeting item</returns>
        List<WrappedControlDescription> getInspectorMeetingWrappedControls();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Outlook Inspecor window and Contact item
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Outlook Inspecor window and Contact item</returns>
        List<WrappedControlDescription> getInspectorContactWrappedControls();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Outlook Inspecor window and Appointment item
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Outlook Inspecor window and Appointment item</returns>
        List<WrappedControlDescription> getInspectorAppointmeentWrappedControls();

        /// <summary>
        /// Retrieves description of the Ribbon XML loaded for Contact Card inline display of
        /// contact information
        /// </summary>
        /// <returns>Description of the Ribbon XML loaded for Contact Card inline display</returns>
        List<WrappedControlDescription> getContactCardWrappedControls();

        /// <summary>
        /// Sets wrapped control descriptions for Outlook Explorer window
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setExplorerWrappedControls(List<WrappedControlDescription> controls );

        /// <summary>
        ///  Sets wrapped control descriptions for Outlook Inspecor window and Mail item
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setInspectorMailReadWrappedControls(List<WrappedControlDescription> controls );

        /// <summary>
        ///  Sets wrapped control descriptions for Outlook Inspecor window and Meeting item
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setInspectorMeetingWrappedControls(List<WrappedControlDescription> controls );

        /// <summary>
        ///  Sets wrapped control descriptions for Outlook Inspecor window and Contact item
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setInspectorContactWrappedControls(List<WrappedControlDescription> controls );


        /// <summary>
        ///  Sets wrapped control descriptions for Outlook Inspecor window and Appointment item
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setInspectorAppointmentWrappedControls(List<WrappedControlDescription> controls );

        /// <summary>
        /// Sets wrapped control descriptions for the inline UI (Contact Card)
        /// </summary>
        /// <param name="controls">Wrapped control descriptions</param>
        void setContactCardWrappedControls(List<WrappedControlDescription> controls);


    }
}
