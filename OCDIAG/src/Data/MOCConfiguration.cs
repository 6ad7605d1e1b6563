/*
 * Reads the add-in's ApplicationPath from the local machine registry once, when getInstance is
 * first called, and keeps it. isInstalled answers from whether that value is non-empty; the value
 * is not re-read afterwards.
 */
using OCDIAG.Utils;
using System;

namespace OCDIAG.Data
{
    public class MOCConfiguration
    {
        private static MOCConfiguration INSTANCE = null;
        private string _appPath = null;

        private MOCConfiguration()
        {
            init();
        }

        /// <summary>
        /// Lazily builds the single instance, whose constructor does the only registry read.
        /// </summary>
        public static MOCConfiguration getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new MOCConfiguration();
            }
            return INSTANCE;
        }

        private void init()
        {
            var registryUtils = new RegistryUtils("LocalMachine");

            _appPath = registryUtils.Read("SOFTWARE\\\\Siemens\\\\NorsaRio\\\\AppIntegration\\\\Moc", "ApplicationPath");
        }

        /*
         * check MOC application path whether moc plugin is installed or not 
         */
        public bool isInstalled()
        {
            if (string.IsNullOrEmpty(_appPath))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /*
         * get MOC path
         */
        public String getApplicationPath()
        {
            return _appPath;
        }
    }
}
