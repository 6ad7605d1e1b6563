using System;

namespace Siemens.OptiClient.SharedServices
{
    //
    // A unit of work the worker thread runs (Handle) or drops (Cancel)
    //
    public interface Task
    {
        void Handle();
        void Cancel();
    }

    //
    // Handler an event trigger task calls with its event payload
    //
    public delegate void EventTrigger<T>(T args) where T : EventArgs;
}
