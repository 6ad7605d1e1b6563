using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
	/// <summary>
	/// Base for ribbon buttons that act on one communication address; subclasses may override the
	/// setter to react to a new address.
	/// </summary>
	public abstract class AbstractCommunicationButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper, ICommunicationAddressDependentWrapper
	{
		/// <summary>
		/// Communication address.
		/// </summary>
		internal Siemens.NorsaRio.Sdk.Osc.Communication.ICommunicationAddress communicationAddress = null;

		/// <summary>
		/// Is my own.
		/// </summary>
		internal bool isMyOwn = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="controlId">ControlId of the control.</param>
		public AbstractCommunicationButtonWrapper(string controlId) : base(controlId)
		{
		}

		/// <summary>
		/// Returns the communication address.
		/// </summary>
		/// <returns>Communication address instance.</returns>
		public ICommunicationAddress getCommunicationAddress()
		{
			return this.communicationAddress;
		}

		/// <summary>
		/// Sets the communication address.
		/// </summary>
		/// <param name="communicationAddress">Communication address instance.</param>
		public virtual void setCommunicationAddress(ICommunicationAddress communicationAddress)
		{
			this.communicationAddress = communicationAddress;
		}

		/// <summary>
		/// Sets the is my own field.
		/// </summary>
		/// <param name="isMyOwn">Is my own.</param>
		public void setIsMyOwn(bool isMyOwn)
		{
			this.isMyOwn = isMyOwn;
		}
	}
}
