using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    /*-----------------------------------------------------------------------
     * Type: DeploymentFactory
     *
     * Description: Default implementation for the deployment management, provides operations to read and manage a single deployment configuration
     -----------------------------------------------------------------------*/
    public static class DeploymentFactory
    {
        #region Members
        //log related
        private static readonly LogDispatcher log;

        //declare the deployment config file to read from
        private static readonly string deploymentConfigFile;

        //declare the deployment serializer
        private static XmlSerializer deploymentSerializer;

        //declare the deployment
        private static OFODeployment deployment;

        // thread safe configuration management delegate
        private static ConfigurationManagerDelegate theDelegate;

        //member holding the created depoloyment configuration
        private static IDeploymentConfiguration theDeploymentConfiguration;
        #endregion

        #region Constructors
        /*-----------------------------------------------------------------------
         * Method: Constructor
         *
         * Description: standard type constructor creates the according log instance
         -----------------------------------------------------------------------*/
        static DeploymentFactory()
        {
            log = LogDispatcher.Instance;
            deploymentConfigFile = "PridaLor4Outlook.Deployments.xml";
            deploymentSerializer = null;
            theDeploymentConfiguration = null;
        }
        #endregion Constructors

        #region Methods and functions
        /*-----------------------------------------------------------------------
         * Method: LoadDeployment
         *
         * Description: loads the deployment from the given embedded resource or else from the deployment file
         -----------------------------------------------------------------------*/
        private static void LoadDeployment(string embeddedResource)
        {
			if (!string.IsNullOrEmpty(embeddedResource))
			{
				// setup and config the delegate for configuration data read
				deploymentSerializer = new XmlSerializer(typeof(OFODeployment));
				theDelegate = new ConfigurationManagerDelegate(deploymentSerializer);
				deployment = theDelegate.readDeploymentFromResource(embeddedResource) as OFODeployment;
			}
            else
            {
				// setup and config the delegate for configuration data read
				deploymentSerializer = new XmlSerializer(typeof(OFODeployment));
				theDelegate = new ConfigurationManagerDelegate(deploymentSerializer);
				deployment = theDelegate.readDeploymentFromFile(deploymentConfigFile) as OFODeployment;
			}
		}

		/*-----------------------------------------------------------------------
		 * Method: getDeploymentConfiguration
		 *
		 * Description: gets the deployment configuration object containing the set hosting ID for the current scenario
		 -----------------------------------------------------------------------*/
		public static IDeploymentConfiguration getDeploymentConfiguration(string embeddedResource)
        {
            IDeploymentConfiguration result = null;

            if (theDeploymentConfiguration == null)
                LoadDeployment(embeddedResource);

            if (theDeploymentConfiguration != null)
                result = theDeploymentConfiguration;
            else if (deployment != null)
            {
                log.debug("Try to create the deploymentconfiguration for the given scenario: " + deployment.deployedForHost);

                // look for the deployment that was read for the associated deployment assembly
                foreach (var deploymentDescriptor in deployment.availableDeployments)
                {
                    // try to create the deployment configuration for the given scenario
                    try
                    {
                        if (String.Equals(deployment.deployedForHost, deploymentDescriptor.host) == true)
                        {
                            List<WrappedControlDescription> wrappedControlDescriptionList = new List<WrappedControlDescription>();

                            result = (IDeploymentConfiguration)Activator.CreateInstance(deploymentDescriptor.assembly, deploymentDescriptor.instance).Unwrap();

                            if (result != null)
                            {
                                WrappedControlDescription wrappedControlDescription;

                                // transfer the wrapped control configuration of the deployment to the configured deployment scenario
                                if (deploymentDescriptor.explorerWrapper != null)
                                {
                                    foreach (var controlWrapperItem in deploymentDescriptor.explorerWrapper)
                                    {
                                        wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
                                        wrappedControlDescriptionList.Add(wrappedControlDescription);
                                    }
                                }
                                result.setExplorerWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
                                wrappedControlDescriptionList.Clear();

                                if (deploymentDescriptor.mailInspectorWrapper != null)
                                {
                                    foreach (var controlWrapperItem in deploymentDescriptor.mailInspectorWrapper)
                                    {
                                        wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
                                        wrappedControlDescriptionList.Add(wrappedControlDescription);
                                    }
                                }
                                result.setInspectorMailReadWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
                                wrappedControlDescriptionList.Clear();

                                if (deploymentDescriptor.meetingInspectorWrapper != null)
                                {
                                    foreach (var controlWrapperItem in deploymentDescriptor.meetingInspectorWrapper)
                                    {
                                        wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
                                        wrappedControlDescriptionList.Add(wrappedControlDescription);
                                    }
                                }
                                result.setInspectorMeetingWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
                                wrappedControlDescriptionList.Clear();

                                if (deploymentDescriptor.contactInspectorWrapper != null)
                                {
                                    foreach (var controlWrapperItem in deploymentDescriptor.contactInspectorWrapper)
                                    {
                                        wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
                                        wrappedControlDescriptionList.Add(wrappedControlDescription);
                                    }
                                }
                                result.setInspectorContactWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
                                wrappedControlDescriptionList.Clear();

                                if (deploymentDescriptor.appointmentInspectorWrapper != null)
                                {
                                    foreach (var controlWrapperItem in deploymentDescriptor.appointmentInspectorWrapper)
                                    {
                                        wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
                                        wrappedControlDescriptionList.Add(wrappedControlDescription);
                                    }
                                }
                                result.setInspectorAppointmentWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
                                wrappedControlDescriptionList.Clear();

								if (deploymentDescriptor.contactCardWrapper != null)
								{
									foreach (var controlWrapperItem in deploymentDescriptor.contactCardWrapper)
									{
										wrappedControlDescription = new WrappedControlDescription(controlWrapperItem.controlId, controlWrapperItem.fqcn);
										wrappedControlDescriptionList.Add(wrappedControlDescription);
									}
								}
								result.setContactCardWrappedControls(new List<WrappedControlDescription>(wrappedControlDescriptionList));
								wrappedControlDescriptionList.Clear();
							}

                            result.setVersion(deployment.version);
                            theDeploymentConfiguration = result;

                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.error("Deployment configuration for choosen scenario " + deployment.deployedForHost + " cannot be loaded {0}", ex);
                    }
                }
            }
            return result;
        }
		#endregion
	}

	#region Deployment serialization / deserialization classes

	/*-----------------------------------------------------------------------
	 * Deployment type definitions which are used for de- and serialization via xml
	 * NOTE! do not change anything since it is generated by the xsd.exe tool
	 -----------------------------------------------------------------------*/
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment", IsNullable = false)]
    public class OFODeployment
    {

        /// <remarks/>
        private string versionField;

        /// <remarks/>
        private string deployedForHostField;

        /// <remarks/>
        private DeploymentDescriptor[] availableDeploymentsField;

        /// <remarks/>
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        /// <remarks/>
        public string deployedForHost
        {
            get
            {
                return this.deployedForHostField;
            }
            set
            {
                this.deployedForHostField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ofoDeployment", IsNullable = false)]
        public DeploymentDescriptor[] availableDeployments
        {
            get
            {
                return this.availableDeploymentsField;
            }
            set
            {
                this.availableDeploymentsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    public class DeploymentDescriptor
    {

        /// <remarks/>
        private string hostField;

        /// <remarks/>
        private string assemblyField;

        /// <remarks/>
        private string instanceField;

        /// <remarks/>
        private RibbonControlWrapperType[] explorerWrapperField;

        /// <remarks/>
        private RibbonControlWrapperType[] mailInspectorWrapperField;

        /// <remarks/>
        private RibbonControlWrapperType[] meetingInspectorWrapperField;

		/// <remarks/>
		private RibbonControlWrapperType[] contactInspectorWrapperField;

		/// <remarks/>
		private RibbonControlWrapperType[] appointmentInspectorWrapperField;

		/// <remarks/>
		private RibbonControlWrapperType[] contactCardWrapperField;

		/// <remarks/>
		public string host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public string assembly
        {
            get
            {
                return this.assemblyField;
            }
            set
            {
                this.assemblyField = value;
            }
        }

        /// <remarks/>
        public string instance
        {
            get
            {
                return this.instanceField;
            }
            set
            {
                this.instanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
        public RibbonControlWrapperType[] explorerWrapper
        {
            get
            {
                return this.explorerWrapperField;
            }
            set
            {
                this.explorerWrapperField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
        public RibbonControlWrapperType[] mailInspectorWrapper
        {
            get
            {
                return this.mailInspectorWrapperField;
            }
            set
            {
                this.mailInspectorWrapperField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
        public RibbonControlWrapperType[] meetingInspectorWrapper
        {
            get
            {
                return this.meetingInspectorWrapperField;
            }
            set
            {
                this.meetingInspectorWrapperField = value;
            }
        }

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
		public RibbonControlWrapperType[] contactInspectorWrapper
		{
			get
			{
				return this.contactInspectorWrapperField;
			}
			set
			{
				this.contactInspectorWrapperField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
		public RibbonControlWrapperType[] appointmentInspectorWrapper
		{
			get
			{
				return this.appointmentInspectorWrapperField;
			}
			set
			{
				this.appointmentInspectorWrapperField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("ribbonControlWrapper", IsNullable = false)]
		public RibbonControlWrapperType[] contactCardWrapper
		{
			get
			{
				return this.contactCardWrapperField;
			}
			set
			{
				this.contactCardWrapperField = value;
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment")]
    public class RibbonControlWrapperType
    {

        /// <remarks/>
        private string controlIdField;

        /// <remarks/>
        private string fqcnField;

        /// <remarks/>
        public string controlId
        {
            get
            {
                return this.controlIdField;
            }
            set
            {
                this.controlIdField = value;
            }
        }

        /// <remarks/>
        public string fqcn
        {
            get
            {
                return this.fqcnField;
            }
            set
            {
                this.fqcnField = value;
            }
        }
    }
    #endregion
}
