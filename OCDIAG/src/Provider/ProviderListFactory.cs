/*
 * Turns configured provider definitions into live IDataProvider objects by reflection. The
 * constructor scans the executing assembly once for concrete classes that implement an interface
 * whose full name contains "IDataProvider". getProviderList matches each configured type name
 * against that list by simple class name and calls the six-argument constructor. Unknown names are
 * logged and skipped. A failure for one entry is logged and does not stop the others.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace OCDIAG.Provider
{
    class ProviderListFactory
    {
        private IConfiguration config = ConfigurationFactory.getConfiguration();
        private List<Type> typeList = null;
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        private static Assembly asm = Assembly.GetExecutingAssembly();

        public ProviderListFactory()
        {
            typeList = getTypeList();
        }
        public List<IDataProvider> getProviderList()
        {
            List<IDataProvider> list = new List<IDataProvider>();
            foreach (Data.Provider provider in config.Providers)
            {
                try
                {
                    log.Info("try to create a new provider " + provider.ProvderType + " : " + provider.Label);
                    Type providerType = getProviderType(provider.ProvderType);
                    if (null != providerType)
                    {
                        // Activator needs a public constructor that takes the file, inner zip dir,
                        // label, delete flag, target collection and custom parameters in this
                        // order. If none exists, the exception is caught below.
                        IDataProvider dataProvider = (IDataProvider)Activator.CreateInstance(providerType, provider.ProviderFile, provider.InnerZipDir, provider.Label, provider.DeleteAfterZip, provider.TargetCollection, provider.Custom);
                        if (dataProvider != null)
                        {
                            list.Add(dataProvider);
                        }
                    }
                    else
                    {
                        log.Warn("unknown provider type : " + provider.ProvderType);
                    }
                }
                catch (Exception e)
                {
                    log.Error("an exception occurs during create a provider ", e);
                }
            }

            return list;

        }

        private List<Type> getTypeList()
        {
            List<Type> types = new List<Type>();
            foreach (Type type in asm.GetTypes())
            {
                if (type.IsClass)
                {
                    if (!type.IsAbstract)
                    {
                        foreach (Type iFace in type.GetInterfaces())
                        {
                            // The match is a substring of the full name, and a class with two
                            // matching interfaces is added twice; lookups stop at the first match,
                            // so this does no harm.
                            if (iFace.FullName.Contains("IDataProvider"))
                            {
                                types.Add(type);
                            }
                        }
                    }
                }
            }

            return types;
        }

        private Type getProviderType(string name)
        {
            Type fi = null;
            // Returns null when nothing matches, and the caller turns that into an "unknown
            // provider type" warning.
            if (typeList != null)
            {
                foreach (Type type in typeList)
                {
                    // The comparison is exact, case-sensitive and ignores the namespace, so
                    // "FileProvider" matches OCDIAG.Provider.FileProvider.
                    if (type.Name.Equals(name))
                    {
                        fi = type;
                        break;
                    }
                }
            }

            return fi;
        }


    }
}
