/*
 * Lets AbstractTaskItemAddressResolver resolve addresses from the task behind an accepted task
 * request. It supplies no phone numbers or name and never reports a conference notification.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {
    public class TaskRequestAcceptItemAddressResolver : AbstractTaskItemAddressResolver {

        private TaskRequestAcceptItem taskRequestAcceptItem;

        public TaskRequestAcceptItemAddressResolver( TaskRequestAcceptItem taskRequestAcceptItem ) {
            this.taskRequestAcceptItem = taskRequestAcceptItem;
        }

        /// <summary>
        /// Returns null without a request item. Otherwise it passes true as Outlook's
        /// GetAssociatedTask add-to-task-list flag, so the associated task is also added to the
        /// task list.
        /// </summary>
        protected override TaskItem getTaskItem() {
            TaskItem taskItem = null;
            if ( taskRequestAcceptItem != null ) {
                taskItem = taskRequestAcceptItem.GetAssociatedTask( true );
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
