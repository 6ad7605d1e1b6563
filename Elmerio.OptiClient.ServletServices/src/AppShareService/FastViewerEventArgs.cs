/*
 * Event data naming a FastViewer application: the constructor stores the given name unchanged in
 * the public appName field, and no check is made, so null or empty names pass through.
 */
namespace Elmerio.OptiClient.ServletServices.AppShareService {
	using net.pridalor.clientapi.ServletConnector.proto;
	using System;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
	using Siemens.Symphonia.Services.AppShareService;
	using Siemens.Symphonia.Services.ConferencingService;
	using Elmerio.OptiClient.ServletServices.Provider;
	using Siemens.OptiClient.SharedServices;
	using Siemens.OptiClient.Runtime;

    public class FastViewerEventArgs : EventArgs {
        public string appName;
        public FastViewerEventArgs(string appName) {
            this.appName = appName;
        }
    }
}
