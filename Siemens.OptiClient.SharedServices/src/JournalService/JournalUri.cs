/*
 * Builds a Siemens.Runtime.Uri from the input with a fixed "tel" argument, and lets callers
 * overwrite its Local part.
 */
using System;

using Siemens.Runtime;

namespace Siemens.OptiClient.SharedServices.JournalService
{
	internal class JournalUri : Siemens.Runtime.Uri
	{
		public JournalUri(string sInput)
			:
			base(sInput, "tel", "")
		{
		}

		internal void SetLocal(string sLocal)
		{
			this.Local = sLocal;
		}
	}
}
