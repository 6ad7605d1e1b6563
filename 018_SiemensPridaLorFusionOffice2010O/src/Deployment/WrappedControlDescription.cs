/*
 * Holds one ribbon control id paired with a class name; DeploymentFactory builds one of these for
 * each wrapper entry read from the deployment XML and passes them in lists to the deployment
 * configuration.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment
{
    public class WrappedControlDescription
    {
        //defines the ControlID to request the SiemensCustomControlClass
        private String controlId;
        //defines the fully qualified class name of the implementation for the control
        private String fqcn;
        /// <summary>
        /// Leaves both values null, so isValid reports false until setControlId and setClassName
        /// are both called with non-empty text.
        /// </summary>
        public WrappedControlDescription ()
        {
            fqcn = null;
            controlId = null;
        }

        public WrappedControlDescription(String ctrlId, String className)
        {
            controlId = ctrlId;
            fqcn = className;
        }

        public void setClassName(String classByName)
        {
            fqcn = classByName;
        }

        public void setControlId(String ctrlId)
        {
            controlId = ctrlId;
        }

        public String getClassName()
        {
            return fqcn;
        }

        public String getControlId() 
        {
            return controlId;
        }

        /// <summary>
        /// Returns false when either value is null or empty; whitespace-only text still counts as
        /// valid.
        /// </summary>
        public bool isValid()
        {
            bool valid = true;
            if (String.IsNullOrEmpty(fqcn) || String.IsNullOrEmpty(controlId))
                valid = false;
            return valid;
        }
    }
}
