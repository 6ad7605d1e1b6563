using System.Collections.Generic;

namespace OCDIAG.Data
{

    /// <summary>
    /// This interface defines the different commands 
    /// for the config settings.
    /// </summary>
    public interface IConfiguration
     {
        /// <summary>
        /// The concrete types are used here, not interfaces, so the whole object graph can be
        /// serialized; UIConfigImpl and WinFile are both [Serializable].
        /// </summary>
        CommonConfigImpl Common { get; set; }
        List<Provider> Providers { get; set; }
        UIConfigImpl UI { get; set; }
    }
}
