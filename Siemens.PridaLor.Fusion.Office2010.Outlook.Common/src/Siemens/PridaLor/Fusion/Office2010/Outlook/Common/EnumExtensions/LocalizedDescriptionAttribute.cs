/*
 * A Description attribute whose text is fetched from a resource table each time Description is
 * read, so it follows the current UI culture. A missing or empty entry shows the key in double
 * brackets; for example, key Busy gives "[[Busy]]".
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.EnumExtensions
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resource;
        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resource = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }
        public override string Description
        {

            get
            {
                var displayName = _resource.GetString(_resourceKey);

                return string.IsNullOrEmpty(displayName)
                    ? string.Format("[[{0}]]", _resourceKey) : displayName;
            }
        }
    }
}
