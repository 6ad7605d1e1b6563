/*
 * Plain data carriers for the rules service: forwarding settings made of an on/off flag plus up to
 * three forwarding targets, result wrappers that pair the success state of ServiceResultArgs with
 * rule set references, and a profile record holding an id, an active flag and a name. None of
 * these types validates its inputs or copies them. Each field is set from the constructor, and
 * every type except the result wrappers lets it be replaced through a setter.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Web.Services.Protocols;
using Siemens.Runtime;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.Symphonia.Services.RulesWebService;

namespace Siemens.Symphonia.Services.RulesService
{
    /// <summary>
    /// Each of the three ForwardItem slots may be null, which is also the default, and
    /// ForwardingActivated is stored independently of whether any target is set.
    /// </summary>
    public class ForwardingSettings
    {
        private bool _forwardingActivated = false;
        private ForwardItem _forwardOnBusy = null;
        private ForwardItem _forwardAfterTime = null;
        private ForwardItem _forwardUnconditionally = null;
        public ForwardingSettings(bool forwardingActivated, ForwardItem forwardOnBusy, 
            ForwardItem forwardAfterTime, ForwardItem forwardUnconditionally)
        {
            _forwardingActivated = forwardingActivated;
            _forwardOnBusy = forwardOnBusy;
            _forwardAfterTime = forwardAfterTime;
            _forwardUnconditionally = forwardUnconditionally;
        }
        public bool ForwardingActivated { get { return _forwardingActivated; } set { _forwardingActivated = value; } }
        public ForwardItem ForwardOnBusy { get { return _forwardOnBusy; } set { _forwardOnBusy = value; } }
        public ForwardItem ForwardAfterTime { get { return _forwardAfterTime; } set { _forwardAfterTime = value; } }
        public ForwardItem ForwardUnconditionally {  get { return _forwardUnconditionally; } set { _forwardUnconditionally = value;  } }
    }
    /// <summary>
    /// Address and ContactId start as empty strings, but the constructor overwrites both with
    /// whatever is passed, null included.
    /// </summary>
    public class ForwardItem
    {
        private string _address = "";
        private string _contactId = "";
        public ForwardItem(string address, string contactId)
        {
            _address = address;
            _contactId = contactId;
        }
        public string Address { get { return _address; } set { _address = value; } }
        public string ContactId { get { return _contactId; } set { _contactId = value; } }
    }
    /// <summary>
    /// The parameterless constructor passes false to the base, the one taking a reference passes
    /// true and stores it, and the exception one hands the exception to the base; RuleSetRefRC
    /// stays null except after the second.
    /// </summary>
    public class GetActiveRuleSetResultArgs : ServiceResultArgs
    {
        private RuleSetRefRC m_RuleSetRefRC;
        internal GetActiveRuleSetResultArgs() : base(false) { }
        public GetActiveRuleSetResultArgs(RuleSetRefRC RuleSetRefRC) : base(true)
        {
            m_RuleSetRefRC = RuleSetRefRC;
        }
        public GetActiveRuleSetResultArgs(Exception ex) : base(ex) { }
        public RuleSetRefRC RuleSetRefRC { get { return m_RuleSetRefRC; } }
    }
    public class GetAllRuleSetResultArgs : ServiceResultArgs
    {
        private RuleSetRefRC[] m_RuleSetRefRCs;
        internal GetAllRuleSetResultArgs() : base(false) { }
        /// <summary>
        /// The array is kept by reference, so later changes to the caller's array show through
        /// RuleSetRefRCs.
        /// </summary>
        internal GetAllRuleSetResultArgs(RuleSetRefRC[] RuleSetRefRCs) : base(true)
        {
            m_RuleSetRefRCs = RuleSetRefRCs;
        }
        internal GetAllRuleSetResultArgs(Exception ex) : base(ex) { }
        public RuleSetRefRC[] RuleSetRefRCs { get { return m_RuleSetRefRCs; } }
    }
    /// <summary>
    /// Mutable record of a profile whose id and name default to empty strings until the constructor
    /// assigns them.
    /// </summary>
    public class RuleProfileArgs
    {
        private string _id = "";
        private bool _active = false;
        private string _name = "";

        public RuleProfileArgs(string id, bool active, string name)
        {
            _id = id;
            _active = active;
            _name = name;
        }
        public string Id { get { return _id; } set { _id = value; } }
        public bool Active { get { return _active; } set { _active = value; } }
        public string Name { get { return _name; } set { _name = value; } }
    }
}
