using Siemens.NorsaRio.Sdk.Osc.Common.Feature;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{

    // NOTE: Generated code may require at least .NET Framework 4.5 or .NET Core/Standard 2.0.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common", IsNullable = false)]
    public partial class SdkConfiguration
    {

        private DelegateTargets[] targetsField;

        private WebServerURL webServerURLField;

        private ClientURL[] clientURLsField;

        private IPC ipcField;

        private ODC odcField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("delegateTargets", IsNullable = false)]
        public DelegateTargets[] targets
        {
            get
            {
                return this.targetsField;
            }
            set
            {
                this.targetsField = value;
            }
        }

        /// <remarks/>
        public WebServerURL webServerURL
        {
            get
            {
                return this.webServerURLField;
            }
            set
            {
                this.webServerURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("clientURL", IsNullable = false)]
        public ClientURL[] clientURLs
        {
            get
            {
                return this.clientURLsField;
            }
            set
            {
                this.clientURLsField = value;
            }
        }

        /// <remarks/>
        public IPC ipc
        {
            get
            {
                return this.ipcField;
            }
            set
            {
                this.ipcField = value;
            }
        }

        /// <remarks/>
        public ODC odc
        {
            get
            {
                return this.odcField;
            }
            set
            {
                this.odcField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class DelegateTargets
    {

        private string currentTargetField;

        private string delegateTypeField;

        private DelegateTarget[] delegateTargetField;

        /// <remarks/>
        public string currentTarget
        {
            get
            {
                return this.currentTargetField;
            }
            set
            {
                this.currentTargetField = value;
            }
        }

        /// <remarks/>
        public string delegateType
        {
            get
            {
                return this.delegateTypeField;
            }
            set
            {
                this.delegateTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delegateTarget")]
        public DelegateTarget[] delegateTarget
        {
            get
            {
                return this.delegateTargetField;
            }
            set
            {
                this.delegateTargetField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class DelegateTarget
    {

        private string targetField;

        private string assemblyField;

        private string instanceField;

        /// <remarks/>
        public string target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class ODC
    {

        private int startupDelayField;

        private string programNameField;

        /// <remarks/>
        public int startupDelay
        {
            get
            {
                return this.startupDelayField;
            }
            set
            {
                this.startupDelayField = value;
            }
        }

        /// <remarks/>
        public string programName
        {
            get
            {
                return this.programNameField;
            }
            set
            {
                this.programNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class IPC
    {

        private int replyTimeoutField;

        /// <remarks/>
        public int replyTimeout
        {
            get
            {
                return this.replyTimeoutField;
            }
            set
            {
                this.replyTimeoutField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class ClientURL
    {

        private string functionNameField;

        private string functionURLField;

        /// <remarks/>
        public string functionName
        {
            get
            {
                return this.functionNameField;
            }
            set
            {
                this.functionNameField = value;
            }
        }

        /// <remarks/>
        public string functionURL
        {
            get
            {
                return this.functionURLField;
            }
            set
            {
                this.functionURLField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class WebServerURL
    {

        private int portField;

        private string addressField;

        private string protocolField;

        /// <remarks/>
        public int port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        public string address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <remarks/>
        public string protocol
        {
            get
            {
                return this.protocolField;
            }
            set
            {
                this.protocolField = value;
            }
        }
    }

    public class ConfigurationManager
    {

        private const String SDK_CONFIG_FILE_NAME = "PridaLorSdk.Configuration.xml";
        private const String FEATURE_CONFIG_FILE_NAME = "PridaLorSdk.FeatureConfiguration.xml";

        private static String sdkConfigFile = "PridaLorSdk.Configuration.xml";
        private static SdkConfiguration SDK_CONFIG_INSTANCE = null;
        private static FeatureSet FEATURE_SET_INSTANCE = null;
        private static Object configLock = new Object();
        private static String productId = null;
        private static LogDispatcher log = LogDispatcher.Instance;

        // Serializers
        private static XmlSerializer featureSerializer = new XmlSerializer(typeof(SdkFeatureConfiguration));
        private static XmlSerializer sdkSerializer = new XmlSerializer(typeof(SdkConfiguration));

        private ConfigurationManager() { }

        /// <summary>
        /// Provides a singleton instance of the sdk configuration
        /// </summary>
        public static SdkConfiguration getInstance()
        {
            return getSDKConfiguration();
        }

        /// <summary>
        /// Set a product id
        /// </summary>
        public static void setProductId(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                productId = null;
            }
            else
            {
                log.debug("Setting ProductId: " + id);
                productId = id;
            }
        }

        public static string getFeatureConfigurationFileName()
        {
            return FEATURE_CONFIG_FILE_NAME;
        }

        public static string getSDKConfigurationFileName()
        {
            return SDK_CONFIG_FILE_NAME;
        }

        /// <summary>
        /// Provides a singleton instance of the sdk configuration. It
        /// does not allow loading the config from another thank the
        /// configFile in the actual folder
        /// </summary>
        public static SdkConfiguration getSDKConfiguration()
        {
            return getSDKConfigurationInstance(null);
        }

        /// <summary>
        /// Provides a singleton instance of the sdk configuration
        /// </summary>
        public static SdkConfiguration getSDKConfiguration(String fullQualifiedFileName)
        {
            if (string.IsNullOrEmpty(fullQualifiedFileName))
            {
                if (null == fullQualifiedFileName)
                    throw new ArgumentNullException("Full Qualified File Name must not be null.");
                else
                    throw new ArgumentException("Full Qualified File Name must not be empty.");
            }

            return getSDKConfigurationInstance(fullQualifiedFileName);
        }

        /// <summary>
        /// Provides a singleton instance of the sdk configuration
        /// </summary>
        private static SdkConfiguration getSDKConfigurationInstance(String fullQualifiedFileName)
        {
            lock (configLock)
            {
                if (SDK_CONFIG_INSTANCE == null)
                {
                    SDK_CONFIG_INSTANCE = readSDKConfiguration(fullQualifiedFileName);

                    // set the IPC reply timeout as soon as the configuration was read in order to make sure, all
                    // SDK applications have that timeout.
                    setIPCReplyTimeout(SDK_CONFIG_INSTANCE);
                }

                return SDK_CONFIG_INSTANCE;
            }
        }

        /// <summary>
        /// Provides a singleton instance of the feature configuration
        /// </summary>
        public static FeatureSet getFeatureConfiguration()
        {
            return getFeatureConfigurationInstance(null);
        }

        /// <summary>
        /// Provides a singleton instance of the feature configuration
        /// </summary>
        public static FeatureSet getFeatureConfiguration(String fullQualifiedFileName)
        {
            if (string.IsNullOrEmpty(fullQualifiedFileName))
            {
                if (null == fullQualifiedFileName)
                    throw new ArgumentNullException("Full Qualified File Name must not be null.");
                else
                    throw new ArgumentException("Full Qualified File Name must not be empty.");
            }

            return getFeatureConfigurationInstance(fullQualifiedFileName);
        }

        public static string getProducId()
        {
            return productId;
        }

        /// <summary>
        /// Provides a singleton instance of the feature configuration
        /// </summary>
        private static FeatureSet getFeatureConfigurationInstance(String fullQualifiedFileName)
        {
            lock (configLock)
            {
                if (FEATURE_SET_INSTANCE == null)
                {
                    FEATURE_SET_INSTANCE = new FeatureSet(readFeatureConfiguration(fullQualifiedFileName));
                }

                return FEATURE_SET_INSTANCE;
            }
        }

        /// <summary>
        /// Reads the SDK configuration from the given file.
        /// </summary>
        private static SdkConfiguration readSDKConfiguration(String sdkConfigFile)
        {
            SdkConfiguration sdkConfig = null;
            FileStream fileStream = null;

            try
            {
                if (String.IsNullOrEmpty(sdkConfigFile))
                {
                    sdkConfigFile = ConfigPath.getFullConfigFilePath(productId, SDK_CONFIG_FILE_NAME);
                }

                fileStream = new FileStream(sdkConfigFile, FileMode.Open, FileAccess.Read);
                log.info("Opened SDK configuration file: " + sdkConfigFile);

                sdkConfig = (SdkConfiguration)sdkSerializer.Deserialize(fileStream);
            }
            catch (System.Exception exception)
            {
                log.error("Error reading SDK Configuration File : " + exception);
                throw exception;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return sdkConfig;
        }

        /// <summary>
        /// Reads the feature configuration from the given file.
        /// </summary>
        private static SdkFeatureConfiguration readFeatureConfiguration(String featureConfigFile)
        {
            SdkFeatureConfiguration featureSet = null;
            FileStream fileStream = null;

            try
            {
                if (String.IsNullOrEmpty(featureConfigFile))
                {
                    featureConfigFile = ConfigPath.getFullConfigFilePath(productId, FEATURE_CONFIG_FILE_NAME);
                }

                fileStream = new FileStream(featureConfigFile, FileMode.Open, FileAccess.Read);
                log.info("Reading Feature Configuration File: " + featureConfigFile);

                featureSet = (SdkFeatureConfiguration)featureSerializer.Deserialize(fileStream);
            }
            catch (System.Exception exception)
            {
                log.error("Error reading Feature Configuration File : " + exception);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return featureSet;
        }

        /// <summary>
        /// Writes the given object which represents the SDK configuration to the configFile that is 
        /// provided.
        /// </summary>
        private static void writeSDKConfiguration(SdkConfiguration sdkConfig)
        {
            TextWriter textWriter = null;
            try
            {
                textWriter = new StreamWriter(sdkConfigFile);
                sdkSerializer.Serialize(textWriter, sdkConfig);

                // reset SDK configuration such that changes become visible
                SDK_CONFIG_INSTANCE = null;
            }
            catch (System.Exception e)
            {
                log.error("Exception during write SDK configuration to a file : " + sdkConfigFile, e);
                throw e;
            }
            finally
            {
                if (textWriter != null)
                    textWriter.Close();
            }
        }

        /// <summary>
        /// Sets the IPC reply timeout
        /// </summary>
        private static void setIPCReplyTimeout(SdkConfiguration sdkConfig)
        {
            if (sdkConfig != null)
            {
                int ipcReplyTimeoutFromCfgFile = sdkConfig.ipc.replyTimeout;
                RequestReplyManagerFactory.getInstance().setReplyTimeout(ipcReplyTimeoutFromCfgFile);
            }
            else
            {
                log.error("Unable to set IPC Reply Timeout value, due to problems reading configuration");
            }
        }
    }
}
