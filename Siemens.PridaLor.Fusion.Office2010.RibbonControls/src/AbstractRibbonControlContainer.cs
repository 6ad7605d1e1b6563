using PridaLor.Logger;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    /// <summary>
    /// Ribbon Control.
    /// 
    /// This class implements everything, which is common for all types of ribbon controls
    /// and do exist in this particular level; otherwise it is declared as an abstract
    /// method.
    /// </summary>
    public abstract class AbstractRibbonControlContainer : IRibbonControlContainer, IRibbonControl {
        protected System.Text.StringBuilder ribbonControlXml = new System.Text.StringBuilder();
        protected string id;
        protected LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// An id with a space is rejected. The id is written unquoted-safe into an attribute and
        /// used as a control identifier. A null id throws a NullReferenceException here.
        /// </summary>
        public AbstractRibbonControlContainer(string id) {
            if (id.Contains(" ")) {
                throw new Exception("Error: blank(s) within an id is/are not allowed: " + "'" + id + "'");
            }
            this.id = id;
            // The opening tag is written first so every later setter appends inside it.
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
            // Each call rebuilds the text and logs it at debug level.
            String retVal = getString();
            log.debug(id + " : " + retVal);
            return retVal;
        }

        protected abstract String getType();
        protected abstract String getString();

        public abstract void @add(IRibbonControl ribbonControl);
    }
}
