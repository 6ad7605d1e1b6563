#region Using directives

using System.Collections.Generic;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;

#endregion


namespace Siemens.OptiClient.UserPreferencesService
{
    /// <summary>
    /// User preferences service.
    /// </summary>
    /// <since>10.50.04048</since>
    public abstract class UserPreferencesService : Service
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="plugin">The reference to the corresponding plugin.</param>
        /// <param name="name">The name of the service.</param>
        /// <param name="id">The service ID.</param>
        /// <param name="bIsConnected">True if connected to service otherwise false.</param>
        /// <since>10.50.04048</since>
        public UserPreferencesService(Plugin plugin, string name, string id, bool bIsConnected) : base(plugin, name, id, bIsConnected)
        {
        }
        #endregion


        #region Public interface

        /// <summary>
        /// Creates or updates the first key-value pair.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <param name="keyValue">The first keypair with the corresponding values to create or update in DRS.</param>
        /// <since>10.50.04048</since>
        public abstract void Save(string scope, KeyValuePair keyValue);

        /// <summary>
        /// Creates or updates all of the given key-value pairs.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <param name="keyValue">The keypair array with the corresponding values to create or update in DRS.</param>
        /// <since>10.50.04048</since>
        public abstract void Save(string scope, KeyValuePair[] keyValue);

        /// <summary>
        /// Gets the value of the first key-value pair that matches the given search criterial.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <param name="key">The key to search for.</param>
        /// <returns>The KeyPair of the first KeyPair found in the given scope.</returns>
        /// <since>10.50.04048</since>
        public abstract KeyValuePair Get(string scope, string key);

        /// <summary>
        /// Gets all key-value pairs that match the given search criterial.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <returns>The KeyValuePair array of the Keys found.</returns>
        /// <since>10.50.04048</since>
        public abstract KeyValuePair[] Get(string scope);

        /// <summary>
        /// Removes the first key-value pair from DRS which corresponds to the given key.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <param name="key">The key of the pair to remove.</param>
        /// <since>10.50.04048</since>
        public abstract void Delete(string scope, string key);

        /// <summary>
        /// Removes all key-value pairs from DRS which corresponds to the given keys.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <param name="keys">The keys of the pairs to remove.</param>
        /// <since>10.50.04048</since>
        public abstract void Delete(string scope, string[] keys);

        /// <summary>
        /// Removes all key-value pairs from DRS which corresponds to the given scope.
        /// </summary>
        /// <param name="scope">The namespace of the settings.</param>
        /// <since>10.50.04048</since>
        public abstract void Delete(string scope);
        #endregion
    }
}
