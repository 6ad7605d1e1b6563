/*
 * Hands a fixed TaskItem to AbstractTaskItemAddressResolver and supplies no phone numbers or name,
 * and no conference notification.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {
    public class TaskItemAddressResolver : AbstractTaskItemAddressResolver {

        private TaskItem taskItem;

        public TaskItemAddressResolver(TaskItem taskItem) {
            this.taskItem = taskItem;
        }

        /// <summary>
        /// Returns the item exactly as given to the constructor, which may be null.
        /// </summary>
        protected override Microsoft.Office.Interop.Outlook.TaskItem getTaskItem() {
            return taskItem;
        }

        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name) {
            name = null;
            return null;
        }

        protected override bool isConferenceNotification() {
            return false;
        }
    }
}
