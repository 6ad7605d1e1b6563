/*
 * Holds what TargetInformationTask produces: the preferred target and the target set. Both are
 * null until the task stores them, and execute sets them back to null at the start of each
 * attempt.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class TargetInformationTaskData
    {
        private PreferredTarget preferredTarget;
        private Targets targets;

        public PreferredTarget getPreferredTarget()
        {
            return preferredTarget;
        }

        public void setPreferredTarget(PreferredTarget preferredTarget)
        {
            this.preferredTarget = preferredTarget;
        }

        public Targets getTargets()
        {
            return targets;
        }

        public void setTargets(Targets targets)
        {
            this.targets = targets;
        }
    }
}
