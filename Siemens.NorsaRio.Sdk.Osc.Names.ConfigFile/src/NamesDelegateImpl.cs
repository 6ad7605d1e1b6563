using System;
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Names.ConfigFile
{
    /// <summary>
    /// This class is an implementation of the delegate contract NamesDelegate,
    /// with the help of which the names can be resolved.
    /// The contacts are read from an XML config file.
    /// </summary>
    public class NamesDelegateImpl : NamesDelegate
    {
        /// <summary>
        /// Reference to logger instance
        /// </summary>
        static private readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// The configFile
        /// </summary>
        private String configFile = "Names.xml";

        /// <summary>
        /// Creates a new instance and resolves the full path of the config file.
        /// </summary>
        public NamesDelegateImpl ()
        {
            // Resolved once here; the file itself is reloaded on every lookup, so edits take
            // effect without restarting.
            configFile = ConfigPath.getFullConfigFilePath(null, configFile);
        }

        /// <summary>
        /// Finds a contact by its URI.
        /// </summary>
        /// <param name="uri">the URI of the contact to find, never null.</param>
        /// <returns> 
        /// a Contact that is indentified by the URI 
        /// or null if no such contact is found.
        /// </returns>
        public Contact findContact (string uri)
        {
            log.info("findContact(" + uri + ")");

            // Null and empty are both rejected up front, each with its own exception type; this
            // throw happens outside the try, so the caller sees it instead of a null result.
            if (String.IsNullOrEmpty(uri))
            {
                if (uri == null)
                {
                    throw new System.ArgumentNullException("URI must not be null.");
                }
                throw new System.ArgumentException("URI must not be empty.");
            }

            // Any load, parse or XPath failure is logged and turns into a null result, the same as
            // contact not found.
            try
            {
                CommunicationAddress.AddressType eIMAddressType = CommunicationAddress.AddressType.Instant_Messaging;
                System.Xml.XmlNode newNode;

                // Define the query for looking up the contact of the specified URI
                String strQuery = "/contacts/contact[@uri=" + ToXPathLiteral(uri) + "]";

                String email = "";
                String displayName = "";
                String userId = "";
                String imAddress = "";
                List<PhoneAddress> phoneAddresses = new List<PhoneAddress>();

                var emailAddressList = new List<EmailAddress>();
                var imAddressList = new List<IMAddress>();

                log.debug("Executing getContact(" + uri + ") on file: " + configFile);

                var xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, external entities and DTDs named in the file are not fetched
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFile);

                // Only the first contact with a matching uri attribute is used; later duplicates
                // are ignored.
                var contactNode = xmlDoc.SelectSingleNode(strQuery) as System.Xml.XmlElement;

                if (contactNode != null)
                {
                    log.debug("Found Contact Data:" + contactNode.OuterXml);

                    newNode = contactNode.SelectSingleNode("email");
                    if (newNode != null)
                    {
                        // InnerXml keeps markup and entity escapes, so a value such as a&amp;b
                        // comes back escaped, unlike the number, which uses InnerText.
                        email = newNode.InnerXml;
                    }

                    newNode = contactNode.SelectSingleNode("displayName");
                    if (newNode != null)
                    {
                        displayName = newNode.InnerXml;
                    }

                    newNode = contactNode.SelectSingleNode("PridaLorUserId");
                    if (newNode != null)
                    {
                        userId = newNode.InnerXml;
                    }

                    newNode = contactNode.SelectSingleNode("imAddress");
                    if (newNode != null)
                    {
                        imAddress = newNode.InnerXml;
                    }

                    System.Xml.XmlNode numbers = contactNode.SelectSingleNode("phoneAddresses");

                    if (numbers != null)
                    {
                        // Every child of phoneAddresses is visited whatever its element name; a
                        // child without a Number element or with an empty number is skipped.
                        foreach (System.Xml.XmlNode numberNode in numbers)
                        {
                            String name;

                            System.Xml.XmlNode numberValueNode = numberNode.SelectSingleNode("Number");
                            if (numberValueNode != null)
                            {
                                String number = numberValueNode.InnerText;

                                if (!string.IsNullOrEmpty(number))
                                { 
                                    log.debug("Found Number:" + number);

                                    System.Xml.XmlNode nameNode = numberNode.SelectSingleNode("Name");
                                    if(nameNode != null)
                                    {
                                        name = nameNode.InnerXml;
                                    }
                                    else
                                    {
                                        // A number without a Name element is kept with an empty
                                        // name.
                                        name = "";
                                    }
                                    
                                    if (!string.IsNullOrEmpty(number))
                                    {
                                        log.debug("Found PhoneAddress Entry: " + name + "=" + number);
                                        // Phone entries are created with the instant-messaging
                                        // address type held in eIMAddressType.
                                        phoneAddresses.Add(new PhoneAddress(eIMAddressType, name, number));
                                    }
                                    else
                                    {
                                        log.debug("Skip PhoneAddress Enty, due to empty number.");
                                    }

                                }
                            }
                        }
                    }

                    // Empty IM and e-mail values produce empty lists instead of entries holding
                    // empty strings.
                    if (!string.IsNullOrEmpty(imAddress))
                    {
                        imAddressList.Add(new IMAddress(0, "IMAddress", imAddress));
                    }

                    if (!string.IsNullOrEmpty(email))
                    {
                        emailAddressList.Add(new EmailAddress(0, "Email", email));
                    }

                    // Missing displayName, user id or e-mail elements leave their values as empty
                    // strings, so a listed contact always yields a Contact even with no child
                    // data.
                    return new Contact(new ContactId(uri, null),
                            userId,
                            "",
                            "",
                            "",
                            null,
                            new Person(displayName),
                            null,
                            imAddressList,
                            emailAddressList,
                            phoneAddresses,
                            null,
                            null);
                }
            }
            catch (System.Exception e)
            {
                log.error("Error reading Config file: " + e);
            }

            return null;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="searchString">the search string</param>
        /// <returns> nothing </returns>
        public Contact[] findContacts (string searchString)
        {
            // Free-text search is not offered; callers must look up by URI through findContact.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds an XPath string literal for the given value.
        /// </summary>
        private static String ToXPathLiteral (String value)
        {
            // Prefer single quotes; a value without them needs no escaping, so abc becomes 'abc'.
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            // A value with ' but no " can sit in double quotes unchanged.
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // Neither quote kind can wrap a value holding both, so each ' closes the single-quoted
            // part, is emitted as "'" and reopens it; a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
    }
}
