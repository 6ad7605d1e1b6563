namespace Siemens.NorsaRio.Sdk.Osc.Common.Scheduling
{
    /// <summary>
    /// run executes once; stop ends the task for good.
    /// </summary>
    public interface Runnable
    {
        /**
	 * Executes the task; contents are provided within implementing class.
	 */

        void run();

        /**
         * Stops the task; contents are provided within implementing class.
         */

        void stop();
    }
}
