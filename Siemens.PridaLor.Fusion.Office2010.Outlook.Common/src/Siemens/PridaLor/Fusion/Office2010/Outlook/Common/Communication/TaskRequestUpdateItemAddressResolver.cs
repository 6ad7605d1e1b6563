/*
 * Lets AbstractTaskItemAddressResolver resolve addresses from the task behind a task update
 * request. It supplies no phone numbers or name and never reports a conference notification.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {
    public class TaskRequestUpdateItemAddressResolver : AbstractTaskItemAddressResolver{
        private TaskRequestUpdateItem taskRequestUpdateItem;

        public TaskRequestUpdateItemAddressResolver(TaskRequestUpdateItem taskRequestUpdateItem) {
            this.taskRequestUpdateItem = taskRequestUpdateItem;
        }

        /// <summary>
        /// Returns null without a request item. Otherwise it passes true as Outlook's
        /// GetAssociatedTask add-to-task-list flag when fetching the updated task.
        /// </summary>
        protected override TaskItem getTaskItem() {
            TaskItem taskItem = null;
            if ( taskRequestUpdateItem != null ) {
                taskItem = taskRequestUpdateItem.GetAssociatedTask( true );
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
