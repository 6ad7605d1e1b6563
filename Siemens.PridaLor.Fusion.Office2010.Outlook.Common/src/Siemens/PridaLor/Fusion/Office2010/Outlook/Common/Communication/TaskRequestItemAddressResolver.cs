/*
 * Lets AbstractTaskItemAddressResolver resolve addresses from the task carried by a task request.
 * It supplies no phone numbers or name and never reports a conference notification.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {
    public class TaskRequestItemAddressResolver : AbstractTaskItemAddressResolver {
        private TaskRequestItem taskRequestItem;

        public TaskRequestItemAddressResolver( TaskRequestItem taskRequestItem ) {
            this.taskRequestItem = taskRequestItem;
        }

        /// <summary>
        /// Returns null without a request item. Otherwise it passes true as Outlook's
        /// GetAssociatedTask add-to-task-list flag when fetching the task.
        /// </summary>
        protected override TaskItem getTaskItem() {
            TaskItem taskItem = null;
            if ( taskRequestItem != null ) {
                taskItem = taskRequestItem.GetAssociatedTask( true );
            }
            return taskItem;
        }

        protected override List<PhoneNumber> getPhoneNumbersAndName( out string name ) {
            name = null;
            return null;
        }

        protected override bool isConferenceNotification() {
            return false;
        }
    }
}
