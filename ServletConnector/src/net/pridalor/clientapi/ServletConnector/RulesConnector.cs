/*
 * Maps rule operations onto the servlet's REST paths under "rules": rule cards by id, the rule
 * book, simple forwarding settings and the rule profile. Every method forwards to the shared
 * WebRequestHandler, which handles transport and status codes. A creation reply reaches this class
 * as a CreatedException whose Location ends in the new id. Read methods deserialize the returned
 * text with Json.NET into the proto type. Each method writes its exit trace in a finally block, so
 * it appears whether the call returned or threw.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

using ServletConnector.Exceptions;

using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Thin wrapper over the servlet's rules resource: every call is traced on entry and exit, and
    /// a reply that fails to parse is rethrown as IxdefenServletConnectorException carrying the raw
    /// text.
    /// </summary>
    public class RulesConnector : IRulesConnector
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Request handler supplied by the constructor and used by every method; apart from it,
        /// this class keeps no state between calls.
        /// </summary>
        private readonly WebRequestHandler _reqHandler;

        public RulesConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        public string AddRuleCard(RuleCard ruleCard)
        {
            Logger.Trace(">>> AddRuleCard");

            string ruleCardId = "";

            try
            {
                // A successful creation is handled by the catch below, because the handler reports
                // it as a CreatedException. If this call returns normally instead, ruleCardId
                // keeps its empty initial value and "" is returned to the caller.
                _reqHandler.TriggerPostRequestStringResponse("rules/rulecard", ruleCard);
            }
            catch (CreatedException ce)
            {
                if (ce.GetLocation() == null ||
                    string.IsNullOrEmpty(ce.GetLocation().AbsolutePath))
                {
                    throw new IxdefenServletConnectorException("Rule card was created but it's location is missing");
                }
                // The id is the last segment of the Location path: /rules/rulecard/42 gives "42".
                // A path ending in '/' would give an empty id, because Split yields a trailing
                // empty segment.
                ruleCardId = ce.GetLocation().AbsolutePath.Split('/').Last();
            }
            finally
            {
                // Runs even when the exception above propagates, in which case the empty id is
                // traced.
                Logger.Trace("<<< AddRuleCard -> <{0}>", ruleCardId);
            }

            return ruleCardId;
        }

        public void DeleteRuleCard(string ruleCardId)
        {
            Logger.Trace(">>> DeleteRuleCard <{0}>", ruleCardId);

            try
            {
                // The id is appended unchanged after "rules/rulecard/". No body is sent and the
                // reply text is discarded.
                _reqHandler.TriggerDeleteRequestStringResponse("rules/rulecard/" + ruleCardId);
            }
            finally
            {
                Logger.Trace("<<< DeleteRuleCard <{0}>", ruleCardId);
            }
        }

        public RuleBook GetRuleBook()
        {
            Logger.Trace(">>> GetRuleBook");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("rules");

                // Only Json.NET failures are caught and rewrapped here, with the raw reply in the
                // message. Exceptions thrown by the request itself pass through unchanged, and the
                // exit trace then shows response as "".
                return (RuleBook)JsonConvert.DeserializeObject(response, typeof(RuleBook));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to RuleBook: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetRuleBook -> <{0}>", response);
            }
        }

        public RuleCard GetRuleCard(string ruleCardId)
        {
            Logger.Trace(">>> GetRuleCard <{0}>", ruleCardId);

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("rules/rulecard/" + ruleCardId);

                // Same parse-and-rewrap pattern as GetRuleBook, but the target type is RuleCard
                // and the path includes the id.
                return (RuleCard)JsonConvert.DeserializeObject(response, typeof(RuleCard));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to RuleCard: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetRuleCard <{0}> -> <{1}>", ruleCardId, response);
            }
        }

        public ForwardingSettings GetSimpleForwardingSettings()
        {
            Logger.Trace(">>> GetSimpleForwardingSettings>");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("rules/forwarding");

                return (ForwardingSettings)JsonConvert.DeserializeObject(response, typeof(ForwardingSettings));
            }
            catch (JsonException e)
            {
                var msg =
                    String.Format("JsonException occured when trying to deserialize <{0}> to ForwardingSettings: <{1}>",
                        response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetSimpleForwardingSettings -> <{0}>", response);
            }
        }

        public void UpdateRuleCard(string ruleCardId, RuleCard ruleCard)
        {
            Logger.Trace(">>> UpdateRuleCard <{0}>", ruleCardId);

            try
            {
                // The id appears only in the path; the RuleCard body is serialized by the handler
                // and the reply is ignored.
                _reqHandler.TriggerPutRequestStringResponse("rules/rulecard/" + ruleCardId, ruleCard);
            }
            finally
            {
                Logger.Trace("<<< UpdateRuleCard <{0}>", ruleCardId);
            }
        }

        public void UpdateSimpleForwardingSettings(ForwardingSettings forwardingSettings)
        {
            Logger.Trace(">>> UpdateSimpleForwardingSettings");

            try
            {
                _reqHandler.TriggerPutRequestStringResponse("rules/forwarding", forwardingSettings);
            }
            finally
            {
                Logger.Trace("<<< UpdateSimpleForwardingSettings");
            }
        }

        public void ActivateRuleProfile(RuleProfile ruleProfile)
        {
            Logger.Trace(">>> ActivateRuleProfile");

            try
            {
                _reqHandler.TriggerPutRequestStringResponse("rules/ruleprofile", ruleProfile);
            }
            finally
            {
                Logger.Trace("<<< ActivateRuleProfile");
            }
        }

        public void DeactivateRuleProfile()
        {
            Logger.Trace(">>> DeactivateRuleProfile");

            try
            {
                // Deactivation PUTs to the same resource as ActivateRuleProfile, sending a null
                // body instead of a RuleProfile.
                _reqHandler.TriggerPutRequestStringResponse("rules/ruleprofile", null);
            }
            finally
            {
                Logger.Trace("<<< DeactivateRuleProfile");
            }
        }
    }
}
