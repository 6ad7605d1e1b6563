/*
 * Runs one queued FusionAction as a scheduled task, and only acts on FindContact actions. For
 * those, when Cache holds nothing for the action's predicate, it first asks a communication
 * address resolver for a UC contact. It then resolves the predicate as an Outlook recipient and
 * builds a ContactInformation from the recipient, the UC phone numbers and, for Exchange users,
 * the directory's SMTP address and work and mobile numbers. It stores that contact in Cache under
 * several keys. The outcome is reported to the base Task through handleSuccess or handleFailure,
 * which pass the action's internal id to onExecutionSucceeded or onExecutionFailed.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Task = Fusion4Office.Outlook.Common.TaskScheduling.Task;
using Redemption;

namespace Fusion4Office.Outlook.Common
{
    public class ActionTask : Task
    {
        /// <summary>
        /// Both constants go to the base Task constructor as its start delay and its number of
        /// attempts.
        /// </summary>
        private const int DEFAULT_NUMBER_OF_ATTEMPTS = 1;
        private const int DELAY_BEFORE_START_TASK_MILLISECONDS = 60;

        private FusionAction action;
        private Siemens.NorsaRio.Sdk.Osc.Communication.ICommunicationAddress communicationAddressCache;        
        private RDOSession _rdoSession;        
        /// <summary>
        /// Guards execute and both outcome callbacks; because C# Monitor locks are reentrant,
        /// handleSuccess and handleFailure can lock again while execute already holds the lock.
        /// </summary>
        private object syncLock = new object();

        public ActionTask(FusionAction currentAction, 
            Fusion4Office.Outlook.Common.TaskScheduling.TaskExecutionListener listener, RDOSession rdoSession)
            : base(DELAY_BEFORE_START_TASK_MILLISECONDS, DEFAULT_NUMBER_OF_ATTEMPTS, listener)
        {
            action = currentAction;            
            _rdoSession = rdoSession;
        }

        private void handleFailure( System.Exception e ) {
            lock ( syncLock ) {
                onExecutionFailed( action.GetActionInternalID(), e );
            }
        }

        private void handleSuccess() {
            lock ( syncLock ) {
                onExecutionSucceeded( action.GetActionInternalID() );
            }
        }
       
        /// <summary>
        /// Builds a resolver from the predicate and the RDO session, then forces a lookup. It
        /// returns the UC contact and remembers it in communicationAddressCache, or logs a warning
        /// and returns null when no resolver of the abstract type is produced or it finds nothing.
        /// </summary>
        private ICommunicationAddress FindUcContactByMail()
        {
            ICommunicationAddress ucContact = null;
            log.debug(string.Format("Find UC contact by email sender: {0}", action.GetPredicate()));

            AbstractCommunicationAddressResolver packageCommAddrResolver
                 = CommunicationAddressResolverFactory.getCommunicationAddressResolver(action.GetPredicate(), _rdoSession) as AbstractCommunicationAddressResolver;

            if (packageCommAddrResolver != null)
            {
                packageCommAddrResolver.setRightClick(false);
                // The 'as' cast above yields null for a resolver of another type, so this lookup
                // only runs for AbstractCommunicationAddressResolver instances.
                ucContact = packageCommAddrResolver.resolve(PhoneNumber.FindMode.FORCE, false);
                if (ucContact != null)
                {
                    communicationAddressCache = ucContact;
                    log.info(string.Format("UC Contact found {0} {1}", ucContact.getName(), ucContact.getEmailAddress()));
                    
                    return ucContact;
                }
            }

            log.warning("No UC contact found for " + action.GetPredicate());
            return null;
        }
        
        protected override void execute() {
            try
            {
                lock (syncLock) {
                    if (action.GetActionType() == FusionActionType.FindContact)
                    {
                        bool found = false;
                        // A cached entry for the predicate skips every lookup below, so found
                        // stays false.
                        if (Cache.Instance.GetContactInformation(action.GetPredicate()) == null)
                        {
                            // The UC lookup runs before the Outlook resolution so that its phone
                            // numbers can be copied into the contact built below.
                            ICommunicationAddress ucContact = FindUcContactByMail();
                            // Recipient resolution only happens when an RDO session was given to
                            // the constructor, even though the recipient comes from the Outlook
                            // application session.
                            if (_rdoSession != null)
                            {
                                Recipient recipient = OutlookContext.getOutlookApplication().Session.CreateRecipient(action.GetPredicate());
                                // If Resolve returns false, found stays false and the task reports
                                // a failure.
                                if (recipient.Resolve())
                                {
                                    log.debug("Found user: " + recipient.Name + " type: " + recipient.AddressEntry.AddressEntryUserType);
                                    found = true;
                                    var contact = new ContactInformation();
                                    contact.Address = recipient.Address;
                                    contact.Name = recipient.Name;

                                    //Add UC numbers
                                    if (ucContact != null && ucContact.IsThereUCPhoneNumbers())
                                    {
                                        foreach(var number in ucContact.getUCPhoneNumbers())
                                        {
                                            contact.UcPhoneNumbers.Add(number);
                                        }
                                    }

                                    // Only Exchange user entries get the SMTP address and
                                    // directory phone numbers, and only those are cached under the
                                    // lower-cased SMTP address and the display name as well.
                                    if (recipient.AddressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry)
                                    {
                                        ExchangeUser exchangeUser = recipient.AddressEntry.GetExchangeUser();
                                        if (exchangeUser != null)
                                        {
                                            contact.EmailAddress = exchangeUser.PrimarySmtpAddress;
                                            // Empty or missing directory numbers are skipped, so
                                            // the contact may end up with zero, one or two phone
                                            // numbers.
                                            if (!string.IsNullOrEmpty(exchangeUser.BusinessTelephoneNumber))
                                            {
                                                PhoneNumber number = new PhoneNumber(PhoneNumber.Types.WORK, exchangeUser.BusinessTelephoneNumber);
                                                contact.PhoneNumbers.Add(number);
                                            }

                                            if (!string.IsNullOrEmpty(exchangeUser.MobileTelephoneNumber))
                                            {
                                                PhoneNumber number = new PhoneNumber(PhoneNumber.Types.MOBILE, exchangeUser.MobileTelephoneNumber);
                                                contact.PhoneNumbers.Add(number);
                                            }
                                            Cache.Instance.AddContact(contact.EmailAddress.ToLower(), contact);
                                            Cache.Instance.AddContact(contact.Name, contact);
                                        }
                                    }

                                    // Every resolved recipient is cached under its lower-cased
                                    // Outlook address, in addition to the Exchange keys above.
                                    Cache.Instance.AddContact(contact.Address.ToLower(), contact);
                                }
                            }
                        }
                        if (found)
                        {
                            handleSuccess();
                        }
                        else
                        {
                            // The failure message carries the action's GetID value, not its
                            // internal id.
                            SystemException e = new SystemException("Task execution error: " + action.GetID());
                            handleFailure(e);
                        }
                    }
                }
            }
            catch (System.Exception e) {
                // Any exception thrown while building or caching the contact, COM errors included,
                // is reported as a failure for this action.
                handleFailure( e );
            }
        }
    }
}
