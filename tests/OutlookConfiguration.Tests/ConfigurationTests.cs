/*
 * Checks the add-in's configuration code against the shared Outlook environment fixture. It covers
 * the user's XML file being read and written with change listeners, settings exchanged with the
 * desktop client through the SDK's external configuration, user and machine registry values
 * merged, and the deployment chosen from the installed templates. Each constructor takes the
 * fixture only so that xunit creates it first. The tests run one after another on the same user
 * file, so a value one test writes is what the next one reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Xunit;

namespace OutlookConfiguration.Tests
{
    [Collection("Outlook")]
    public class ConfigurationTests
    {
        public ConfigurationTests(OutlookEnvironment environment)
        {
        }

        /// <summary>
        /// The user's file is read; a change is written to it and the listeners are told.
        /// </summary>
        [Fact]
        public void UserConfigurationIsReadWrittenAndListenersAreTold()
        {
            Listener listener = new Listener();
            ConfigurationManager.addListener(listener);
            IConfiguration configuration = ConfigurationManager.readConfiguration();
            // Home comes from the 1.3 file the fixture writes, whose locations are Office and
            // Home.
            Assert.Contains("Home", configuration.getLocations());

            configuration.setDockPosition("left");
            // As the assertions after it require, writeConfiguration reports success and calls
            // onConfigurationChanged on each registered listener.
            Assert.True(ConfigurationManager.writeConfiguration(configuration));

            Assert.True(listener.Told);
            Assert.Contains("<DockPosition>left</DockPosition>", File.ReadAllText(OutlookEnvironment.ConfigFile));
            // The listener is removed so that writes in later tests do not reach it.
            ConfigurationManager.removeListener(listener);
        }

        /// <summary>
        /// The first start pushes the local settings to the desktop client, which confirms them
        /// (DlsSaved); settings changed there are pulled back into the user's file.
        /// </summary>
        [Fact]
        public void ExternalConfigurationIsPushedOnceAndPulledBack()
        {
            IConfiguration configuration = ConfigurationManager.readConfiguration();
            // DlsSaved is cleared first so the start has something to push. The loop then polls up
            // to 100 times at 100 ms, about 10 seconds, until the flag is set again.
            configuration.setDlsSaved(false);
            ConfigurationManager.writeConfiguration(configuration);

            ExternalConfigurationManager.Instance.start();
            for (int i = 0; i < 100 && !ConfigurationManager.readConfiguration().getDlsSaved(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(ConfigurationManager.readConfiguration().getDlsSaved());

            Dictionary<string, byte[]> changed = new Dictionary<string, byte[]>();
            // Values travel as UTF-8 bytes keyed by setting name. Per the assertions below, "1"
            // here turns voice mail preview on and the "setDockPosition" key carries the dock
            // position.
            changed["EnablePlaybackOfVoiceMails"] = Encoding.UTF8.GetBytes("1");
            changed["setDockPosition"] = Encoding.UTF8.GetBytes("bottom");
            ConfigurationDelegateFactory.getInstance().putExternalConfiguration("OutlookFusionPlugin", changed);
            // The pull is requested directly rather than waited for. OdcSaved is expected to be
            // set once values have come back from the desktop client.
            ExternalConfigurationManager.Instance.GetExternalConfiguration();

            IConfiguration pulled = ConfigurationManager.readConfiguration();
            Assert.True(pulled.isVoiceMailPreview());
            Assert.Equal("bottom", pulled.getDockPosition());
            Assert.True(pulled.getOdcSaved());
        }

        /// <summary>
        /// Registry configuration: the user's values win over the machine's of the same name.
        /// </summary>
        [Fact]
        public void UserRegistryValuesWinOverMachineValues()
        {
            // The machine key gets a dock position and locations; the user key gets only a dock
            // position, so only that name appears in both.
            using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(Constants.REGISTRY_CONFIG_KEY))
            using (RegistryKey user = Registry.CurrentUser.CreateSubKey(Constants.REGISTRY_CONFIG_KEY))
            {
                machine.SetValue(Constants.CONFIG_TAG_DOCK_POSITION, "right");
                machine.SetValue(Constants.CONFIG_TAG_LOCATIONS, "Office;Home");
                user.SetValue(Constants.CONFIG_TAG_DOCK_POSITION, "left");
            }
            try
            {
                RegistryConfigData data = RegistryConfigManager.Instance.loadUserData(Constants.REGISTRY_CONFIG_KEY);

                Assert.Equal("left", data.getString(Constants.CONFIG_TAG_DOCK_POSITION));
                // Locations exist only in the machine key, so the machine value is used, split at
                // the semicolon: "Office;Home" becomes Office and Home.
                Assert.Equal(new[] { "Office", "Home" }, data.getArray(Constants.CONFIG_TAG_LOCATIONS));
            }
            finally
            {
                // Only the user key is deleted, so the machine values stay in the fixture's
                // registry folder for later tests.
                Registry.CurrentUser.DeleteSubKeyTree(Constants.REGISTRY_CONFIG_KEY);
            }
        }

        /// <summary>
        /// DeploymentFactory reads templates\PridaLor4Outlook.Deployments.xml from the install path
        /// and creates the deployment it names for the host: the standalone Outlook deployment.
        /// </summary>
        [Fact]
        public void DeploymentFactoryCreatesTheStandaloneDeployment()
        {
            // null is passed as the argument. The expected type and values come from the templates
            // in the test output folder.
            IDeploymentConfiguration deployment = DeploymentFactory.getDeploymentConfiguration(null);

            Assert.Equal("Siemens.PridaLor.Fusion.Office2010.Outlook.Deployment.Standalone.OutlookDeployment", deployment.GetType().FullName);
            Assert.Equal("OSC_OUTLOOK", deployment.getHostingID());
            Assert.Equal("Outlook", deployment.getRibbonXMLDeclarationPrefix());
            Assert.Equal("1.0.0", deployment.getVersion());
        }

        private class Listener : ConfigurationChangedListener
        {
            /// <summary>
            /// Set on notification and read by the test after writeConfiguration returns.
            /// </summary>
            public bool Told;

            public void onConfigurationChanged()
            {
                Told = true;
            }
        }
    }
}
