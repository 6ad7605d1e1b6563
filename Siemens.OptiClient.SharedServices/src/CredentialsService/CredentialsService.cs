/*
 * Adapts the base credentials service to a provider whose Parameter holds
 * SharedServicesParameters. Login data and web access addresses are read from those parameters on
 * each call, and the security token comes from the shared service's authentication token.
 * GetWebAccessAddress splits a dotted feature id and sends ids whose first part is "RulesService"
 * to a helper. The helper answers by the second part. Any other first part is reported as a
 * development request and then passed to the base implementation.
 */
using System;
using Siemens.Diagnostics;

using Siemens.OptiClient.Plugins.Providers;
using m4n=Siemens.OptiClient.CredentialsService;

namespace Siemens.OptiClient.SharedServices.CredentialsService
	{
	public class CredentialsService : m4n.CredentialsService
		{
		public CredentialsService(Provider provider) : base(provider, false)
			{
			// The provider is kept rather than its parameters, so each property and method reads
			// the provider's current Parameter at call time.
			m_provider = provider;
			}

		#region Overrides of CredentialsService from OptiClient-Base

		#region public Attributes

		public override Siemens.OptiClient.CredentialsService.LoginParameter LoginParameter
			{
			get
				{
				// When the parameter is not SharedServicesParameters, an empty LoginParameter is
				// returned instead of null.
				SharedServicesParameters ssp = m_provider.Parameter as SharedServicesParameters;
				if(ssp != null) return new Siemens.OptiClient.CredentialsService.LoginParameter(ssp.Connection.Userid, ssp.Connection.Password);
				return new Siemens.OptiClient.CredentialsService.LoginParameter();
				}
			}

		public override string SecurityToken
			{
			get { return Symphonia.Services.Service.AuthenticationToken; }
			}

		#endregion

		#region public Methods

		public override string GetWebAccessAddress(string sFeatureId)
			{
			// split FeatureId 
			string[] asFeatureId = sFeatureId.Split('.');
			if(asFeatureId.Length < 1) { Failure.DoDevelopmentRequest("Less parts in FeatureId = " + sFeatureId); return null; }

			// main-FeatureId
			string main = asFeatureId[0];

			// switch...
			switch(main)
				{
				// For example, "RulesService.RulesPort" splits into ["RulesService", "RulesPort"],
				// and both the full id and its parts are passed on.
				case "RulesService": return GetWebAccessAddressOfRulesService(sFeatureId, asFeatureId);
 				}

			Failure.DoDevelopmentRequest("Unknown FeatureId = " + sFeatureId);
			// Unknown ids are still answered by the base after the development request is raised.
			return base.GetWebAccessAddress(sFeatureId);
			}

		/// <summary>
		/// Provides the web access address for the features of the rules service
		/// </summary>
		/// <returns>address string</returns>
		private string GetWebAccessAddressOfRulesService(string sFeatureId, string[] asFeatureId)
			{
			// A bare "RulesService" with no second part yields null.
			if(asFeatureId.Length < 2) { Failure.DoDevelopmentRequest("Less parts in FeatureId = " + sFeatureId); return null; }

			// Without SharedServicesParameters no address is available.
			SharedServicesParameters ssp = m_provider.Parameter as SharedServicesParameters;
			if(ssp == null) return null;

			// sub-FeatureId
			string sub = asFeatureId[1];

			switch(sub)
				{
				case "RulesConfiguration":
					{
					if(!ssp.Credentials.RulesView.StartsWith("http"))
						{
						if(ssp.Credentials.UseHttps)
							{
							ssp.Credentials.RulesView = "https://" + ssp.Credentials.RulesView;
							}
						else
							ssp.Credentials.RulesView = "http://" + ssp.Credentials.RulesView;
						}
					return ssp.Credentials.RulesView;
					}
				case "RulesPort":
					// The port is returned exactly as stored, with no scheme handling.
					return ssp.Credentials.RulesPort;
				default:
					Failure.DoDevelopmentRequest("Unknown FeatureId = " + sFeatureId); return null;
				}
			}


		#endregion

		#endregion

		#region private Variables and Methods of CredentialsService

		/// <summary>
		/// Set once in the constructor and read by every member that needs the parameters.
		/// </summary>
		private Provider m_provider;

		#endregion
		}
	}
