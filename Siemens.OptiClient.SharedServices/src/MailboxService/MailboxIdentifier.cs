/*
 * Represents one ANI phone-number identifier of a user. It pairs the identifier string shown by
 * the base class with the server's external identifier DTO and the user identity that server calls
 * need. ChangeIdentifierRequest converts the new number to international form through the
 * provider's address translator. It then replaces the server entry by deleting the old one and
 * adding the new one. If the add fails, it tries to re-add the old number. Entry and leave lines
 * are traced under category "SSMBS" only while tracing is active.
 */
using System;
using Microsoft.Win32;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Common;
using Siemens.Runtime;

using m4n=Siemens.OptiClient.MailboxService;


namespace Siemens.OptiClient.SharedServices.MailboxService
	{
	class MailboxIdentifier : m4n.MailboxIdentifier
		{
		// construction

		internal MailboxIdentifier(SharedServicesProvider provider, Symphonia.Services.UserWebService.UserIdentityDTO userIdentityDto, Symphonia.Services.UserWebService.ExternalIdentifierDTO dtoExternalIdentifier)
			{
			// basic initialization
			m_provider = provider;
			m_userIdentityDto = userIdentityDto;
			m_dtoExternalIdentifier = dtoExternalIdentifier;
			// The identifier string starts as the DTO's number, which is also what ToString
			// returns.
			base.Identifier = dtoExternalIdentifier.externalIdentifier;
			}

		internal Symphonia.Services.UserWebService.ExternalIdentifierDTO ExternalIdentifierDto
			{
			get	{ return m_dtoExternalIdentifier; }
			// Replaced whenever the server hands back a new DTO, so later deletes target the
			// current server entry.
			set { m_dtoExternalIdentifier = value; }
			}

		// m4n.MailboxIdentifier methods



		public override Siemens.Runtime.ResultArgs ChangeIdentifierRequest(string sIdentifier)
			{
			TWE("ChangeIdentifierRequest", "Identifier = '" + sIdentifier + "'");

			// analyse number
 			Siemens.Runtime.UriResultArgs uraLocalActivationNumber = m_provider.AddressTranslatorService.ConvertToInternationalEx(sIdentifier);
			if(!uraLocalActivationNumber.Successful)
				{
				TWL("ChangeIdentifierRequest", uraLocalActivationNumber);
				return uraLocalActivationNumber;
				}

			// check for change
			if(uraLocalActivationNumber.Uri.Address == ExternalIdentifierDto.externalIdentifier)
				{
				TWL("ModifyMailboxIdentifierRequest", "number is not changed");
				return uraLocalActivationNumber;
				}

			// delete old phone number
			Symphonia.Services.ServiceResultArgs srares = m_provider.UserDeviceService.UserServiceManagement.DeleteANIIdentifier(ExternalIdentifierDto, m_userIdentityDto);
			if (!srares.Successful)
				{
				TWL("ChangeMailboxIdentifierRequest", srares);
				return srares;
				}

			// add new phone number
			Symphonia.Services.UserService.ExternalIdentifierDtoResultArgs edrares = m_provider.UserDeviceService.UserServiceManagement.AddANIIdentifier(uraLocalActivationNumber.Uri.Address, m_userIdentityDto);
			if (!edrares.Successful)
				{
				// restore old phone number
				Symphonia.Services.UserService.ExternalIdentifierDtoResultArgs rbres = m_provider.UserDeviceService.UserServiceManagement.AddANIIdentifier(ExternalIdentifierDto.externalIdentifier, m_userIdentityDto);
				if (rbres.Successful)
					ExternalIdentifierDto = rbres.ExternalIdentifierDto;
				TWL("ChangeMailboxIdentifierRequest", edrares);
				return edrares;
				}

			// adopt new identifier and changed external-Identifier-object
			base.Identifier = edrares.ExternalIdentifierDto.externalIdentifier;
			ExternalIdentifierDto = edrares.ExternalIdentifierDto;
 			TWL("ModifyMailboxIdentifierRequest", edrares);
			return edrares;
			}

		public override string ToString()
			{
			return base.Identifier;
			}

		// helper

		private void TWE(string sName, string sParameters)
			{
			// An empty parameter string gives "Name (E)"; otherwise it gives "Name (E) -
			// parameters".
			if(string.IsNullOrEmpty(sParameters))
				{ TW(sName + " (E)"); return; }
			TW(sName + " (E) - " + sParameters);
			}

		private void TWL(string sName, object oReturn)
			{
			if(oReturn == null)
				{ TW(sName + " (L)"); return; }
			// Formats as "Name (L) - Return = " followed by the value's ToString.
			TW(sName + " (L) - Return = " + oReturn.ToString());
			}

		private void TW(string sText)
			{
			// Tracing is skipped entirely when it is not active.
			if(!Trace.Active)
				return;
			Trace.WriteLine(sText, "SSMBS");
			}

		// member variable

		Symphonia.Services.UserWebService.ExternalIdentifierDTO m_dtoExternalIdentifier;
		SharedServicesProvider m_provider;
		Symphonia.Services.UserWebService.UserIdentityDTO m_userIdentityDto;
		}
	}
