/*
 * Base for leaf ribbon controls: each instance collects its XML in a string builder that begins
 * with the subclass's opening tag. ToString asks the subclass to close it and logs the result at
 * debug level.
 */
using PridaLor.Logger;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    public abstract class AbstractRibbonControl : IRibbonControl {
        protected System.Text.StringBuilder ribbonControlXml = new System.Text.StringBuilder();
        protected string id;
        protected static LogDispatcher log = LogDispatcher.Instance;

        public AbstractRibbonControl(string id) {
            // Only the plain space character is rejected, and a null id throws from Contains
            // before this check can pass.
            if (id.Contains(" ")) {
                throw new Exception("Error: blank(s) within an id is/are not allowed: " + "'" + id + "'");
            }
            this.id = id;
            // id is assigned before this call so that the subclass's getType can embed it in the
            // opening tag.
            ribbonControlXml.Append(getType());
        }

        /**
		 * Return the id of the ribbon control
		 * @return String
		 **/
        public virtual string getId() {
            return this.id;
        }

        /**
		 * Return the ribbon control xml
		 * @return String
		 **/
        public sealed override string ToString() {
            String retVal = getString();
            log.debug(id + " : " + retVal);
            return retVal;
        }

        protected abstract String getType();
        protected abstract String getString();
    }
}
