/*
 * Resolves the communication address of the single item selected in the active Outlook explorer
 * for the context menu. detectCommunicationAddress must run first: it fills
 * communicationAddressCache and, on its Exchange step only, isMyOwn. resolveCommunicationAddress
 * and isMyOwnAddress merely return those fields, so they reflect the last detection.
 * IsValidOutlookInspector checks only whether a resolver exists for the single selected item, and
 * CleanUpCommunicationAddress drops the cached address. Explorer and selection COM objects are
 * wrapped in SafeCOMObject inside using blocks, so they are disposed when each block ends.
 */
using Fusion4Office.Outlook.Common;
using PridaLor.Logger;
using Redemption;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ContextMenuWrapper : AbstractContextMenuWrapper
    {
        #region private fields

        /// <summary>
        /// Result of the last detection; null before any detection, after
        /// CleanUpCommunicationAddress, or when detection found nothing.
        /// </summary>
        private ICommunicationAddress communicationAddressCache;

        /// <summary>
        /// Written only by the Exchange step of detectCommunicationAddress; every other path leaves
        /// the previous value.
        /// </summary>
        private bool isMyOwn;

        #endregion

        public ContextMenuWrapper()
            : base()
        {
        }

        protected override void initialize()
        {
            log.info("initialize");
        }

        protected override void close()
        {
            log.info("close");
        }

        /// <summary>
        /// Returns true only when exactly one item is selected and the factory yields an
        /// AbstractCommunicationAddressResolver for it. No address is resolved here, and a missing
        /// explorer or selection gives false.
        /// </summary>
        public override bool IsValidOutlookInspector()
        {
            using (var safeCOMObject = new SafeCOMObject(Globals.ThisAddIn.Application.ActiveExplorer()))
            {
                Outlook.Explorer explorer = safeCOMObject.Explorer;
                if (explorer != null)
                {
                    using (var safeCOMObject2 = new SafeCOMObject(explorer.Selection))
                    {
                        Outlook.Selection selection = safeCOMObject2.Selection;
                        if (selection != null && selection.Count == 1)
                        {
                            // Outlook collections are 1-based, so selection[1] is the single
                            // selected item.
                            AbstractCommunicationAddressResolver target = CommunicationAddressResolverFactory.getCommunicationAddressResolver(selection[1]) as AbstractCommunicationAddressResolver;
                            if (target != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves in order: contact fields, then the item's own resolver, then a UC lookup by
        /// SMTP address, then Exchange. Skipped entirely when PridaLor is unavailable. Clearing
        /// the cache first means any failure leaves it null.
        /// </summary>
        public override void detectCommunicationAddress(bool chatButton)
        {
            log.debug("start");
            ICommunicationAddress commAddress = null;
            // Cleared before the availability check, so a result from an earlier selection is not
            // returned after this call, even when nothing is resolved.
            communicationAddressCache = null;
            // Raw address stamped on the result in the finally block: SenderEmailAddress for mail
            // and meeting items, EntryID for contacts, null for other items.
            string smtpRawAddressOfCachedMailSender = null;
            // Stays empty unless a mail item, a meeting item or an SMTP-typed contact supplies an
            // address; only a value that EmailUtils accepts leads to the UC lookup further down.
            string resolvedSmtpAddress = string.Empty;

            // When the lifecycle manager reports unavailability, nothing is resolved and the cache
            // stays null.
            if (lifecycleManager.isPridaLorAvailable())
            {
                try
                {
                    using (var safeCOMObject = new SafeCOMObject(Globals.ThisAddIn.Application.ActiveExplorer()))
                    {
                        Outlook.Explorer explorer = safeCOMObject.Explorer;
                        if (explorer != null)
                        {
                            using (var safeCOMObj = new SafeCOMObject(explorer.Selection))
                            {
                                Outlook.Selection selection = safeCOMObj.Selection;
                                if (selection != null)
                                {

                                    // Zero or several selected items are only logged below, and
                                    // the cache stays null.
                                    if (selection.Count == 1)
                                    {
                                        // Set true only by a successful UC lookup, which is what
                                        // skips the Exchange step; every other outcome leaves it
                                        // false.
                                        bool resolveUserByExchange = false;
                                        log.debug("right click single selection");
                                        // In Outlook cached mode the contact, item-resolver and UC
                                        // steps are all skipped and only the Exchange step runs.
                                        if (!Cache.Instance.CachedMode)
                                        {
                                            // Mail and meeting items follow the same path: the
                                            // sender's raw address is kept and the cache maps the
                                            // item to an SMTP address for the UC lookup.
                                            if (selection[1] is Outlook.MailItem)
                                            {
                                                Outlook.MailItem mailItem = selection[1] as Outlook.MailItem;
                                                if (mailItem != null)
                                                {
                                                    log.info("Resolve user by UC - find contact by mail procedure");
                                                    smtpRawAddressOfCachedMailSender = mailItem.SenderEmailAddress;
                                                    resolvedSmtpAddress = Cache.Instance.GetSmtpOfSender(mailItem);
                                                }
                                            }
                                            if (selection[1] is Outlook.MeetingItem)
                                            {
                                                Outlook.MeetingItem meetingItem = selection[1] as Outlook.MeetingItem;
                                                if (meetingItem != null)
                                                {
                                                    log.info("Resolve user by UC - find contact by meeting item procedure");
                                                    smtpRawAddressOfCachedMailSender = meetingItem.SenderEmailAddress;
                                                    resolvedSmtpAddress = Cache.Instance.GetSmtpOfSender(meetingItem);
                                                }
                                            }
                                            if (selection[1] is Outlook.ContactItem)
                                            {
                                                Outlook.ContactItem contact = selection[1] as Outlook.ContactItem;
                                                if (contact != null)
                                                {
                                                    // For contacts the raw address is the EntryID, not
                                                    // an e-mail address.
                                                    smtpRawAddressOfCachedMailSender = contact.EntryID;
                                                    // The type check ignores case, so "smtp" also
                                                    // qualifies. Any other type skips the contact-field
                                                    // step but still tries the item resolver below, and
                                                    // the UC lookup then receives an empty address.
                                                    if (string.Compare(contact.Email1AddressType, "SMTP", StringComparison.OrdinalIgnoreCase) == 0)
                                                    {
                                                        resolvedSmtpAddress = contact.Email1Address;
                                                        // Collects non-empty phone fields in a fixed order:
                                                        // business, business 2, mobile, primary, home, home
                                                        // 2, other, callback, car, company main, radio,
                                                        // ISDN. Empty fields add no entry, so the list can
                                                        // stay empty.
                                                        var deviceList = new System.Collections.Generic.List<PhoneNumber>();
                                                        if (!string.IsNullOrEmpty(contact.BusinessTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Business, contact.BusinessTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.Business2TelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Business2, contact.Business2TelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.MobileTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Mobile, contact.MobileTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.PrimaryTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Primary, contact.PrimaryTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.HomeTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Home, contact.HomeTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.Home2TelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Home2, contact.Home2TelephoneNumber));
                                                        }

                                                        if (!string.IsNullOrEmpty(contact.OtherTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Other, contact.OtherTelephoneNumber));
                                                        }

                                                        if (!string.IsNullOrEmpty(contact.CallbackTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Callback, contact.CallbackTelephoneNumber));
                                                        }

                                                        if (!string.IsNullOrEmpty(contact.CarTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Car, contact.CarTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.CompanyMainTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Company, contact.CompanyMainTelephoneNumber));
                                                        }
                                                        if (!string.IsNullOrEmpty(contact.RadioTelephoneNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.Radio, contact.RadioTelephoneNumber));
                                                        }

                                                        if (!string.IsNullOrEmpty(contact.ISDNNumber))
                                                        {
                                                            deviceList.Add(new PhoneNumber(PhoneNumber.Types.ISDN, contact.ISDNNumber));
                                                        }

                                                        // Built before the checks below, so it is discarded
                                                        // when they fail.
                                                        var result = new CommunicationAddress(deviceList, null, resolvedSmtpAddress, contact.IMAddress, null, contact.FullName);

                                                        // Contact fields are accepted only with at least one
                                                        // phone number and an SMTP address, and for the chat
                                                        // button also an IM address. Example: a contact with
                                                        // a mobile number and an SMTP e-mail but no IM
                                                        // address is accepted for the call menu, but for
                                                        // chat it falls through to the item resolver.
                                                        if (deviceList.Count > 0
                                                            && !string.IsNullOrEmpty(resolvedSmtpAddress)
                                                            && (!chatButton || !string.IsNullOrEmpty(contact.IMAddress)))
                                                        {
                                                            communicationAddressCache = commAddress = result;
                                                            // Returning inside the try still runs the finally
                                                            // block, which stamps the contact's EntryID on this
                                                            // result; the debug line at the very end of the
                                                            // method is not reached.
                                                            return;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        log.warning("Email 1 from contact item is not a valid SMTP address type");
                                                    }

                                                }

                                                // Reached for contact items only, when their own
                                                // fields were not enough; a null result falls
                                                // through to the UC and Exchange steps with
                                                // right-click off.
                                                AbstractCommunicationAddressResolver target = CommunicationAddressResolverFactory.getCommunicationAddressResolver(selection[1]) as AbstractCommunicationAddressResolver;
                                                if (target != null)
                                                {
                                                    target.setRightClick(false);
                                                    commAddress = target.resolve(PhoneNumber.FindMode.All, false);
                                                    if (commAddress != null)
                                                    {
                                                        // Cache the resolved smtp address in case it isn't resolvable later.
                                                        resolvedSmtpAddress = commAddress.getEmailAddress();
                                                        // The early return skips both the UC and Exchange
                                                        // steps, so isMyOwn keeps its earlier value.
                                                        communicationAddressCache = commAddress;
                                                        return;
                                                    }
                                                }

                                            }

                                            // Resolve by raw smtp address string only, if it is due the SMTP Guidelines.
                                            if (EmailUtils.IsValid(resolvedSmtpAddress))
                                            {
                                                log.debug(String.Format("Searching address ({0}) in UC all contacts", resolvedSmtpAddress));
                                                log.debug("Creating RDO Session: new_RDOSession() (1)");
                                                // A fresh RDO session is attached to Outlook's
                                                // current MAPI session through MAPIOBJECT instead of
                                                // logging on separately.
                                                RDOSession rdoSession = RedemptionLoader.new_RDOSession();
                                                rdoSession.MAPIOBJECT = OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
                                                AbstractCommunicationAddressResolver target = CommunicationAddressResolverFactory.getCommunicationAddressResolver(resolvedSmtpAddress, rdoSession) as AbstractCommunicationAddressResolver;
                                                if (target != null)
                                                {
                                                    target.setRightClick(false);
                                                    // Only this call passes true as the second resolve
                                                    // argument, and it asks for all find modes.
                                                    ICommunicationAddress result = target.resolve(PhoneNumber.FindMode.All, true);
                                                    if (result != null)
                                                    {
                                                        target.setRightClick(true); //Do this because the user is known

                                                        // Caching here and setting resolveUserByExchange to
                                                        // true marks the UC lookup as successful, so the
                                                        // Exchange step below is skipped.
                                                        communicationAddressCache = commAddress = result;
                                                        log.debug("Contact found in UC");
                                                        resolveUserByExchange = true;
                                                    }
                                                }
                                            }
                                        }

                                        // Runs in cached mode, or when the UC lookup was not tried
                                        // or found nothing. Its result is cached even when it is
                                        // null.
                                        if (resolveUserByExchange == false)
                                        {
                                            // Resolve by mail item server entry or error
                                            log.info("Resolve user by Exchange");
                                            AbstractCommunicationAddressResolver target = CommunicationAddressResolverFactory.getCommunicationAddressResolver(selection[1]) as AbstractCommunicationAddressResolver;
                                            if (target != null)
                                            {
                                                target.setRightClick(true);
                                                commAddress = target.resolve(PhoneNumber.FindMode.All, false);
                                                communicationAddressCache = commAddress;
                                                // The only place isMyOwn is written; after an early
                                                // return or a UC hit it keeps whatever an earlier
                                                // detection left.
                                                isMyOwn = target.isMyOwnAddress();
                                                log.debug("Contact resolved by Exchange");
                                            }
                                            else
                                            {
                                                log.warning("no responsible resolver found");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        log.warning("aspect a single item select, but selection count is count = " + selection.Count);
                                    }
                                }
                                else
                                {
                                    log.warning("selection is null");
                                }
                            }
                        }
                    }
                } // try
                catch (Exception ex)
                {
                    // Exceptions are logged, and the finally block still runs.
                    log.error("unexpected error during resolveCommunicationAddress {0}", ex);
                }
                finally
                {
                    // Save the smtp address of the sender, in case it isn't resolvable later.
                    if (!string.IsNullOrEmpty(smtpRawAddressOfCachedMailSender) && commAddress != null)
                    {
                        // Also runs after the early returns above, since they leave the try.
                        // Nothing is stamped when commAddress is null or no raw address was kept.
                        // Example: a mail item whose sender was found in UC gets its
                        // SenderEmailAddress stamped.
                        commAddress.setRawAddress(smtpRawAddressOfCachedMailSender);
                    }

                    log.debug("end");
                } // finally
            }
            log.debug("end");
        }

        /// <summary>
        /// Does no resolving itself; without an earlier detectCommunicationAddress it returns null.
        /// </summary>
        public override ICommunicationAddress resolveCommunicationAddress()
        {
            return communicationAddressCache;
        }

        public override bool isMyOwnAddress()
        {
            return isMyOwn;
        }

        /// <summary>
        /// Drops only the address; isMyOwn keeps its value until the next Exchange step.
        /// </summary>
        public override void CleanUpCommunicationAddress()
        {
            communicationAddressCache = null;
        }

    }
}
