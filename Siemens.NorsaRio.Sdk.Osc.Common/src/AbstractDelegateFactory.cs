/*
 * Creates delegate objects from the SDK configuration. Each method fetches the cached
 * configuration from ConfigurationManager and looks for a targets entry whose delegateType text
 * equals the requested Type's ToString(). It then creates objects from that entry's DelegateTarget
 * records with Activator.CreateInstance(assembly, instance). getInstances builds every target
 * named in the semicolon-separated currentTarget. getInstance(Type) builds only the first name in
 * that list. getInstance(Type, String) builds the given target and ignores currentTarget.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// an abstract factory class, that instantiates a Delegate from the configuration file
    /// </summary>
    public class AbstractDelegateFactory
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Overwritten on every call with the configuration from ConfigurationManager, which reads
        /// the file once and then returns the same object.
        /// </summary>
        private static SdkConfiguration sdkConfig = null;

        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private AbstractDelegateFactory() { }

        /// <summary>
        /// gets all instances of the requested Delegate type
        /// </summary>
        public static List<object> getInstances(Type delegateType)
        {
            object type = null;
            List<object> instances = new List<object>();

            try
            {
                    sdkConfig = ConfigurationManager.getInstance();
                    for (int i = 0; i < sdkConfig.targets.Length; i++)
                    {
                        // Ordinal, case-sensitive match against Type.ToString(), which for a plain
                        // type is the namespace-qualified name, so the XML must spell it exactly.
                        if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                        {
                            string currentTarget = sdkConfig.targets[i].currentTarget;
                            DelegateTarget[] targets = sdkConfig.targets[i].delegateTarget;

                            // For example, "A;B" gives ["A","B"]. Instances are added in that
                            // order, and within one name in DelegateTarget order. "A;A" or two
                            // records named A create two objects, and an empty segment matches
                            // only a target whose name is empty.
                            string[] targetTypes = currentTarget.Split(';');
                            foreach (string targetType in targetTypes)
                            {
                                foreach (DelegateTarget target in targets)
                                {
                                    if (target.target.Equals(targetType))
                                    {
                                        string assembly = target.assembly;
                                        string instance = target.instance;
                                        // Loads the named assembly and runs the type's public
                                        // parameterless constructor, so each call yields a new
                                        // object with no reuse.
                                        ObjectHandle wrappedObject = Activator.CreateInstance(assembly, instance);

                                        type = wrappedObject.Unwrap();
                                        instances.Add(type);
                                    }
                                }
                            }

                            // Returns after the first matching entry, even when no name matched;
                            // the list is then empty and no exception is thrown.
                            return instances;
                        }
                    }

                    // Reached only when no entry's delegateType matches; unlike the other two
                    // methods, this one logs nothing before rethrowing.
                    throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// an abstract method that is responsible to get an instance of a certain
        /// Delegate type
        /// </summary>
        /// <param name="delegateType">the type of the Delegate to instantiate</param>
        public static object getInstance(Type delegateType)
        {
            try
            {
                sdkConfig = ConfigurationManager.getInstance();
                for (int i = 0; i < sdkConfig.targets.Length; i++)
                {
                    if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                    {
                        string currentTarget = sdkConfig.targets[i].currentTarget;
                        string[] targetParts = currentTarget.Split(';');

                        // Only the first name is used, so "A;B" becomes "A"; text without ';' is
                        // used whole.
                        if (targetParts.Length > 0)
                            currentTarget = targetParts[0];

                        DelegateTarget[] targets = sdkConfig.targets[i].delegateTarget;
                        // The first record with that name wins. If none matches, the outer loop
                        // goes on to any later entry with the same delegateType.
                        foreach (DelegateTarget target in targets)
                        {
                            if (target.target.Equals(currentTarget))
                            {
                                string assembly = target.assembly;
                                string instance = target.instance;
                                ObjectHandle wrappedObject = Activator.CreateInstance(assembly, instance);

                                return wrappedObject.Unwrap();
                            }
                        }
                    }
                }

                // Also thrown when the type is configured but no target record matches, although
                // the message names only the type.
                throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
            }
            catch (System.Exception e)
            {
                // This catch also receives the "Cannot find" exception above, so that failure is
                // logged as well.
                log.error("delegate factory exception: "+e.Message);
                throw e;
            }
        }

        /// <summary>
        /// an abstract method that is responsible to get an instance of a certain
        /// Delegate type
        /// </summary>
        /// <param name="delegateType">the type of the Delegate to instantiate</param>
        public static object getInstance(Type delegateType, String target)
        {
            try
            {
                sdkConfig = ConfigurationManager.getInstance();
                for (int i = 0; i < sdkConfig.targets.Length; i++)
                {
                    if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                    {
                        DelegateTarget[] targets = sdkConfig.targets[i].delegateTarget;
                        foreach (DelegateTarget tg in targets)
                        {
                            // A null target never matches and ends in the exception below.
                            if (tg.target.Equals(target))
                            {
                                string assembly = tg.assembly;
                                string instance = tg.instance;
                                ObjectHandle wrappedObject = Activator.CreateInstance(assembly, instance);

                                return wrappedObject.Unwrap();
                            }
                        }
                    }
                }

                throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
            }
            catch (System.Exception e)
            {
                log.error("delegate factory (by target) exception: " + e.Message);
                throw e;
            }
        }
    }
}
