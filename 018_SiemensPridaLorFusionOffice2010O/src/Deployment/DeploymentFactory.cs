using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    /// <summary>
    /// The DeploymentFactory is responsible for providing the deploymentConfiguration
    /// "apply profile" for a given scenario (deployedForHost).
    /// <para>
    /// </summary>
    public static class DeploymentFactory
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// The private readonly member deploymentConfigFile stands for the file path and name of the 
        /// deployment configuration file.
        /// The file is stored directly within the configuration folder of the PridaLor for Outlook 
        /// runtime directory.
        /// </summary>
        private static readonly string deploymentConfigFile = @"PridaLor4Outlook.Deployments.xml";

        /// <summary>
        /// The static member deploymentSerializer
        /// </summary>
        private static XmlSerializer deploymentSerializer = null;
        private static OFODeployment deployment = null;

        /// <summary>
        /// The private member variable theDelegate stands for the embedded 
        /// ConfigurationManagerDelegate instance.
        /// </summary>
        private static ConfigurationManagerDelegate theDelegate = null;

        private static IDeploymentConfiguration theDeploymentConfiguration = null;

        /// <summary>
        /// The DeploymentFactory static initializer constructs the serializer and the
        /// delegate and reads the deployment configuration file.
        /// </summary>
        static DeploymentFactory()
        {
            deploymentSerializer = new System.Xml.Serialization.XmlSerializer(typeof(OFODeployment));

            // constructs the delegate and passes it the parameters
            theDelegate = new ConfigurationManagerDelegate(deploymentSerializer);
            deployment = theDelegate.readConfigurationFromFile(deploymentConfigFile) as OFODeployment;
        }

        /// <summary>
        /// Public method stands for creation of the desired deploymentConfiguration 
        /// instance.
        /// <para>
        /// </summary>
        public static IDeploymentConfiguration getDeploymentConfiguration() 
        { 
            IDeploymentConfiguration _theDeploymentConfiguration = null;
            if (theDeploymentConfiguration != null) 
            {
                _theDeploymentConfiguration = theDeploymentConfiguration;
            }
            else if (deployment != null)
            { 
                log.debug("Try to create the deploymentconfiguration for the given scenario: " + deployment.deployedForHost);
                foreach (DeploymentDescriptor deploymentDescriptor in deployment.availableDeployments)
                {
                    try 
                    {
                        if (String.Equals(deployment.deployedForHost, deploymentDescriptor.host))
                        {
                            List<WrappedControlDescription> wrappedRibbonDescriptions = new List<WrappedControlDescription>();

                            #region requirement checks
                            //Step1: check if controlId and className for requested host are defined in theDeployment.xml and
                            //Step2: check and load the deploymentConfigurationClass with the basics
                            _theDeploymentConfiguration = (IDeploymentConfiguration)Activator.CreateInstance(
                                deploymentDescriptor.assembly, 
                                deploymentDescriptor.instance).Unwrap();

                            if (_theDeploymentConfiguration != null) 
                            {
                                //Step3: create the requirements to return
                                #region register wrapped Remote Controls
                                //register ExplorerRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.explorerWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setExplorerWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();


                                    
                                //register MailRead InspectorRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.mailInspectorWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setInspectorMailReadWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();



                                //register Meeting InspectorRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.meetingInspectorWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setInspectorMeetingWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();


                                    
                                //register Contact InspectorRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.contactInspectorWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setInspectorContactWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();



                                //register Appointment InspectorRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.appointmentInspectorWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setInspectorAppointmentWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();


                                    
                                //register ContactCardRibbonControls
                                foreach (RibbonControlWrapperType descriptor in deploymentDescriptor.contactCardWrapper)
                                {
                                    WrappedControlDescription wrappedControlDescription = 
                                        new WrappedControlDescription(descriptor.controlId, descriptor.fqcn);
                                    wrappedRibbonDescriptions.Add(wrappedControlDescription);
                                }
                                _theDeploymentConfiguration.setContactCardWrappedControls(
                                    new List<WrappedControlDescription>(wrappedRibbonDescriptions));
                                wrappedRibbonDescriptions.Clear();
                                #endregion
                            }
                            //at last in the case of success set the readed version and keep everything as static to allow faster access 
                            _theDeploymentConfiguration.setVersion(deployment.version);
                            theDeploymentConfiguration = _theDeploymentConfiguration;
                            break;
                            #endregion
                        }
                           
                    }
                    catch (Exception e) 
                    {
                        log.error("Deployment configuration for choosen scenario {0} cannot be loaded {1}", 
                            deployment.deployedForHost, e);
                    }
                }
            }
            return _theDeploymentConfiguration;
        }
    }

    #region Transform Deployment.xsd to C-Types
#pragma warning disable 1591
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment", IsNullable=false)]
    public partial class OFODeployment {
        
        /// <remarks/>
        private string versionField;

        /// <remarks/>
        private string deployedForHostField;

        /// <remarks/>
        private DeploymentDescriptor[] availableDeploymentsField;
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string deployedForHost {
            get {
                return this.deployedForHostField;
            }
            set {
                this.deployedForHostField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ofoDeployment", IsNullable=false)]
        public DeploymentDescriptor[] availableDeployments {
            get {
                return this.availableDeploymentsField;
            }
            set {
                this.availableDeploymentsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    public partial class DeploymentDescriptor {
        
        /// <remarks/>
        private string hostField;
        
        private string assemblyField;
        
        private string instanceField;
        
        private RibbonControlWrapperType[] explorerWrapperField;

        private RibbonControlWrapperType[] mailInspectorWrapperField;
         
        private RibbonControlWrapperType[] meetingInspectorWrapperField;
        
        private RibbonControlWrapperType[] contactInspectorWrapperField;
        
        private RibbonControlWrapperType[] appointmentInspectorWrapperField;
        
        private RibbonControlWrapperType[] contactCardWrapperField;
        
        /// <remarks/>
        public string host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        public string assembly {
            get {
                return this.assemblyField;
            }
            set {
                this.assemblyField = value;
            }
        }

        /// <remarks/>
        public string instance {
            get {
                return this.instanceField;
            }
            set {
                this.instanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] explorerWrapper {
            get {
                return this.explorerWrapperField;
            }
            set {
                this.explorerWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] mailInspectorWrapper {
            get {
                return this.mailInspectorWrapperField;
            }
            set {
                this.mailInspectorWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] meetingInspectorWrapper {
            get {
                return this.meetingInspectorWrapperField;
            }
            set {
                this.meetingInspectorWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] contactInspectorWrapper {
            get {
                return this.contactInspectorWrapperField;
            }
            set {
                this.contactInspectorWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] appointmentInspectorWrapper {
            get {
                return this.appointmentInspectorWrapperField;
            }
            set {
                this.appointmentInspectorWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable=false)]
        public RibbonControlWrapperType[] contactCardWrapper {
            get {
                return this.contactCardWrapperField;
            }
            set {
                this.contactCardWrapperField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    public partial class RibbonControlWrapperType {
        
        /// <remarks/>
        private string controlIdField;

        /// <remarks/>
        private string fqcnField;
        
        /// <remarks/>
        public string controlId {
            get {
                return this.controlIdField;
            }
            set {
                this.controlIdField = value;
            }
        }
        
        /// <remarks/>
        public string fqcn {
            get {
                return this.fqcnField;
            }
            set {
                this.fqcnField = value;
            }
        }
    }
#pragma warning restore 1591
    #endregion


}
