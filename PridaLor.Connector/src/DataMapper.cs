/*
 * Converts conference, device and presence data between the connector's DTOs and two backend
 * models: the unqualified ConferenceData/Participant types, which
 * mapConferenceDataDTOToConferenceRCO also produces, and the servlet proto types. Each conference
 * mapper first builds the participant list, turning every call state into a user state through a
 * mapCallStateToUserState overload. It then fills the conference object with object initializers
 * and converts conference states through a mapConferenceStateToState overload. The presence result
 * mapper delegates in the same way to mapPresenceStateToUserStatus. The object mappers return null
 * for null input or when an exception is logged and swallowed, so callers must null-check. All
 * members are static and share only the log field, so calls need no particular order.
 */
using PridaLor.Connector.Dto;
using static PridaLor.Connector.Dto.PresenceManagement31;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Collections.Generic;

namespace PridaLor.Connector
{
    /// <summary>
    ///  Mapper class to convert mail data from different data models to the
    /// raw telegrams added for backwards compatibility to V2R1 clients
    /// and to convert them to the structures defined in the 3.0-3.1 APIs.
    /// </summary>
    internal static class DataMapper
    {
        #region Private Properties

        /// <summary>
        /// Static logger read when the class is initialized. Every mapper writes its entry and
        /// leave traces and swallowed exceptions through it.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        #endregion Private Properties

        #region Internal Methods

        /// <summary>
        /// Helper function to map the conference data (from backends) to the conference data dto result.
        /// </summary>
        /// <param name="confData">Map from this conference data.</param>
        /// <returns>The conference data dto result.</returns>
        internal static ConferenceDtoResultArgs mapConferenceDataToConferenceDtoResult(ConferenceData confData)
        {
            // This entry trace pairs with the leave trace in the finally block, so every call logs
            // both lines even when the mapping throws.
            log.debug("mapConferenceDataToConferenceDtoResult (E)");
            // The result stays null unless the whole initializer below completes. A null confData
            // or any exception therefore makes the method return null rather than throw.
            ConferenceDtoResultArgs result = null;
            try
            {
                // With null input nothing is built and the method returns null without logging an
                // error.
                if (confData != null)
                {
                    List<ConferenceUserDTO> users = new List<ConferenceUserDTO>();
                    // A null participants array is treated like an empty one: the DTO still gets
                    // users, as an empty array rather than null.
                    if (confData.participants != null)
                    {
                        // Participants are copied in array order, so users[i] in the DTO
                        // corresponds to participants[i] of the backend data.
                        foreach (Participant participant in confData.participants)
                        {
                            // participant.user is dereferenced without a check. A participant
                            // without a user object throws NullReferenceException, the catch below
                            // logs it, and the whole result becomes null. isDialout is the inverse
                            // of dialIn. Per-user web data exists only when the conference's
                            // webConferenceState is non-null.
                            ConferenceUserDTO user = new ConferenceUserDTO()
                            {
                                invitationAddress = participant.email,
                                role = participant.isModerator ? ConferencingConstants.USERROLE_MODERATOR : ConferencingConstants.USERROLE_PARTICIPANT,
                                userId = participant.user.userId,
                                displayName = participant.user.display,
                                voiceData = new VoiceUserDTO()
                                {
                                    calloutAddress = participant.address,
                                    isDialout = !participant.dialIn,
                                    state = mapCallStateToUserState(participant.state)
                                },
                                webData = confData.webConferenceState == null ? null : new WebUserDTO()
                                {
                                    link = participant.webUserLink,
                                    webLink = participant.webUserWebLink,
                                    userId = participant.user.userId
                                }
                            };
                            // Each participant, null or not, is expected to produce exactly one
                            // user entry here. A null participant element throws when its fields
                            // are read.
                            users.Add(user);
                        }
                    }

                    // bridgeNumbers is a single comma-separated string. For example, toll "123",
                    // tollfree null and other "9" give "toll:123,tollfree:,other:9", because C#
                    // concatenates null as an empty string. A missing bridgeNumbers object gives
                    // "toll:,tollfree:,other:". Null recurrence data becomes an empty byte array.
                    // Null isModerated or nameRecordingRequested becomes false. videoData is
                    // created only when videoEnabled is true; in that case its state is 1001, the
                    // same number mapConferenceStateToState returns for Prepared. webData always
                    // carries connectorId 1.
                    result = new ConferenceDtoResultArgs()
                    {
                        Dto = new ConferenceDataDTO()
                        {
                            conferenceId = confData.conferenceId,
                            creator = confData.creator == null ? string.Empty : confData.creator.userId,
                            bridgeNumbers = confData.bridgeNumbers == null ? "toll:,tollfree:,other:" : "toll:" + confData.bridgeNumbers.toll + ",tollfree:" + confData.bridgeNumbers.tollfree + ",other:" + confData.bridgeNumbers.other,
                            recurrenceInfo = new RecurrenceInformationDTO()
                            {
                                calendarData = confData.recurrenceInformation == null ? new byte[] { } : confData.recurrenceInformation.calendarData
                            },
                            isModerated = confData.isModerated == null ? false : confData.isModerated.Value,
                            subject = confData.title,
                            voiceData = new VoiceDataDTO()
                            {
                                hasNameRecording = confData.nameRecordingRequested == null ? false : confData.nameRecordingRequested.Value,
                                accessCode = confData.pin,
                                state = mapConferenceStateToState(confData.state),
                            },
                            //do videodata is done, but all other have to be set to null
                            videoData = confData.videoEnabled == null ? null : confData.videoEnabled.Value ? new VideoDataDTO()
                            {
                                state = 1001,
                                failedReason = 0, //const int0 aLEFRUndefined = 0;
                            } : null,
                            webData = confData.webConferenceState == null ? null : new WebDataDTO()
                            {
                                connectorId = 1,
                                state = mapConferenceStateToState(confData.webConferenceState),
                                conferenceId = confData.webConferenceId,
                                password = confData.webConferencePassword
                            },
                            properties = new KeyValuePair[] { },
                            users = users.ToArray()
                        },
                        Successful = true
                    };
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, not rethrown, so callers see just a null result.
                log.error(ex.ToString());
            }
            finally
            {
                // This runs after both the normal path and the catch, closing the trace started on
                // entry.
                log.debug("mapConferenceDataToConferenceDtoResult (L)");
            }

            // Returns either a fully built result with Successful set to true, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data (from backends, servlet version) to the conference data dto result.
        /// </summary>
        /// <param name="confData">Map from this conference data.</param>
        /// <returns>The conference data dto result.</returns>
        internal static ConferenceDtoResultArgs mapConferenceDataToConferenceDtoResult(net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData)
        {
            // This overload reads the servlet proto model. Its nullable state fields are unwrapped
            // with .Value instead of being passed as nullable.
            log.debug("mapConferenceDataToConferenceDtoResult (E)");
            // Stays null on null input or on any exception raised inside the try block.
            ConferenceDtoResultArgs result = null;
            try
            {
                if (confData != null)
                {
                    // Users are collected first so the finished array can be placed into the DTO
                    // in one initializer.
                    List<ConferenceUserDTO> users = new List<ConferenceUserDTO>();
                    // Unlike the other overload, participants is not null-checked. A null array
                    // throws when enumerated, which is caught below and yields a null result.
                    foreach (net.pridalor.clientapi.ServletConnector.proto.Participant participant in confData.participants)
                    {
                        // webData is always a WebUserDTO object here. When the conference has no
                        // web state, its three fields are null instead of the whole object being
                        // null. participant.user is dereferenced, so a null user leads to a null
                        // result.
                        ConferenceUserDTO user = new ConferenceUserDTO()
                        {
                            invitationAddress = participant.email,
                            role = participant.isModerator ? ConferencingConstants.USERROLE_MODERATOR : ConferencingConstants.USERROLE_PARTICIPANT,
                            userId = participant.user.userId,
                            displayName = participant.user.display,
                            voiceData = new VoiceUserDTO()
                            {
                                calloutAddress = participant.address,
                                isDialout = !participant.dialIn,
                                state = mapCallStateToUserState(participant.state)
                            },
                            webData = confData.webConferenceState == null ? new WebUserDTO() { link = null, webLink = null, userId = null } :
                                                                            new WebUserDTO() { link = participant.webUserLink, webLink = participant.webUserWebLink, userId = participant.user.userId }
                        };
                        // Participant order is preserved in the users array.
                        users.Add(user);
                    }

                    // creator is not assigned in this overload, so it keeps the DTO's default.
                    // recurrenceInformation is read without a null check, and state.Value throws
                    // InvalidOperationException when state is null; either case ends in the catch
                    // and a null result. webConferenceState.Value is read only after its null
                    // check.
                    result = new ConferenceDtoResultArgs()
                    {
                        Dto = new ConferenceDataDTO()
                        {
                            conferenceId = confData.conferenceId,
                            bridgeNumbers = confData.bridgeNumbers == null ? "toll:,tollfree:,other:" : "toll:" + confData.bridgeNumbers.toll + ",tollfree:" + confData.bridgeNumbers.tollfree + ",other:" + confData.bridgeNumbers.other,
                            recurrenceInfo = new RecurrenceInformationDTO()
                            {
                                calendarData = confData.recurrenceInformation.calendarData
                            },
                            isModerated = confData.isModerated == null ? false : confData.isModerated.Value,
                            subject = confData.title,
                            voiceData = new VoiceDataDTO()
                            {
                                hasNameRecording = confData.nameRecordingRequested == null ? false : confData.nameRecordingRequested.Value,
                                accessCode = confData.pin,
                                state = mapConferenceStateToState(confData.state.Value),
                            },
                            //do videodata is done, but all other have to be set to null
                            videoData = confData.videoEnabled == null ? null : confData.videoEnabled.Value ? new VideoDataDTO()
                            {
                                state = 1001,
                                failedReason = 0, //const int0 aLEFRUndefined = 0;
                            } : null,
                            webData = confData.webConferenceState == null ? null : new WebDataDTO()
                            {
                                connectorId = 1,
                                state = mapConferenceStateToState(confData.webConferenceState.Value),
                                conferenceId = confData.webConferenceId,
                                password = confData.webConferencePassword
                            },
                            properties = new KeyValuePair[] { },
                            users = users.ToArray()
                        },
                        Successful = true
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the partially built objects are discarded and null is
                // returned.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, written on every exit path.
                log.debug("mapConferenceDataToConferenceDtoResult (L)");
            }

            // Either the complete wrapper with Successful true, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data (backend data) to the conference data DTO.
        /// </summary>
        /// <param name="confData">Map from this conference data.</param>
        /// <returns>The new conference data DTO.</returns>
        internal static ConferenceDataDTO mapConferenceDataToConferenceDataDTO(ConferenceData confData)
        {
            // Builds the same ConferenceDataDTO as the result-args overload, without the wrapper,
            // and is more tolerant of null participants and users.
            log.debug("mapConferenceDataToConferenceDataDTO (E)");
            // Remains null on null input or any exception.
            ConferenceDataDTO result = null;
            try
            {
                // Null input returns null with no error logged.
                if (confData != null)
                {
                    // Filled below. It stays empty when there are no participants, so the DTO
                    // always gets a users array.
                    List<ConferenceUserDTO> users = new List<ConferenceUserDTO>();
                    // A null participants array is skipped and produces an empty users array.
                    if (confData.participants != null)
                    {

                        // Iterates in array order; entries that are skipped do not leave gaps in
                        // the output.
                        foreach (Participant participant in confData.participants)
                        {
                            // Null participant entries are dropped instead of throwing, so users
                            // can be shorter than participants.
                            if (participant != null)
                            {
                                // Per-user web data is produced only when the conference web state
                                // is present and is not None. With webConferenceState set to None,
                                // each user gets webData null, while the conference-level webData
                                // below is still created.
                                bool doWebData = confData.webConferenceState != null && confData.webConferenceState != null && confData.webConferenceState != ConferenceStateServlet.None;

                                //pre-check for participant User (added to solve issue with COMVM feature)
                                string tmpUsername = null;
                                // Both names stay null when the participant has no user object.
                                string tmpDisplayname = null;
                                // Guarding user here lets a participant without a user still be
                                // mapped, with null userId and displayName, instead of failing the
                                // whole conference.
                                if (participant.user != null)
                                {
                                    // The same value is reused below as the web user's id, so both
                                    // ids always agree.
                                    tmpUsername = participant.user.userId;
                                    // Only the display name comes from this field; userId comes
                                    // from the line above.
                                    tmpDisplayname = participant.user.display;
                                }
                                // isDialout is the inverse of the backend dialIn flag, so a
                                // dial-in participant maps to false. role is the moderator
                                // constant when isModerator is set and the participant constant
                                // otherwise.
                                ConferenceUserDTO user = new ConferenceUserDTO()
                                {
                                    invitationAddress = participant.email,
                                    role = participant.isModerator ? ConferencingConstants.USERROLE_MODERATOR : ConferencingConstants.USERROLE_PARTICIPANT,
                                    userId = tmpUsername,
                                    displayName = tmpDisplayname,
                                    voiceData = new VoiceUserDTO()
                                    {
                                        calloutAddress = participant.address,
                                        isDialout = !participant.dialIn,
                                        state = mapCallStateToUserState(participant.state)
                                    },
                                    webData = doWebData ? new WebUserDTO()
                                    {
                                        link = participant.webUserLink,
                                        webLink = participant.webUserWebLink,
                                        userId = tmpUsername // not influenced by tmpDisplayname in pre-check
                                    } : null
                                };
                                // Only non-null participants reach this point.
                                users.Add(user);
                            }
                        }
                    }

                    // Same field rules as the result-args overload. A missing creator becomes an
                    // empty string, missing bridge numbers become "toll:,tollfree:,other:",
                    // missing recurrence becomes an empty byte array, and null flags become false.
                    // videoData is non-null only when videoEnabled is true, and webData is
                    // non-null only when webConferenceState is non-null.
                    result = new ConferenceDataDTO()
                    {
                        conferenceId = confData.conferenceId,
                        creator = confData.creator == null ? string.Empty : confData.creator.userId,
                        bridgeNumbers = confData.bridgeNumbers == null ? "toll:,tollfree:,other:" : "toll:" + confData.bridgeNumbers.toll + ",tollfree:" + confData.bridgeNumbers.tollfree + ",other:" + confData.bridgeNumbers.other,
                        recurrenceInfo = new RecurrenceInformationDTO()
                        {
                            calendarData = confData.recurrenceInformation == null ? new byte[] { } : confData.recurrenceInformation.calendarData
                        },
                        isModerated = confData.isModerated == null ? false : confData.isModerated.Value,
                        subject = confData.title,
                        voiceData = new VoiceDataDTO()
                        {
                            hasNameRecording = confData.nameRecordingRequested == null ? false : confData.nameRecordingRequested.Value,
                            accessCode = confData.pin,
                            state = mapConferenceStateToState(confData.state),
                        },
                        //do videodata is done, but all other have to be set to null
                        videoData = confData.videoEnabled == null ? null : confData.videoEnabled.Value ? new VideoDataDTO()
                        {
                            state = 1001,
                            failedReason = 0, //const int0 aLEFRUndefined = 0;
                        } : null,
                        webData = confData.webConferenceState == null ? null : new WebDataDTO()
                        {
                            connectorId = 1,
                            state = mapConferenceStateToState(confData.webConferenceState),
                            conferenceId = confData.webConferenceId,
                            password = confData.webConferencePassword
                        },
                        properties = new KeyValuePair[] { },
                        users = users.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                // Swallowed after logging; the caller gets null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace for every exit path.
                log.debug("mapConferenceDataToConferenceDataDTO (L)");
            }

            // The new DTO, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data (backend data) to the conference data DTO.
        /// </summary>
        /// <param name="confData">Map from this conference data.</param>
        /// <returns>The new conference data DTO.</returns>
        internal static ConferenceDataDTO mapConferenceDataToConferenceDataDTO(net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData)
        {
            // Servlet proto variant of the DTO mapper. It tolerates null participant entries and
            // missing user objects but not a null participants array.
            log.debug("mapConferenceDataToConferenceDataDTO (E)");
            // Stays null on null input or any exception.
            ConferenceDataDTO result = null;
            try
            {
                // Null input returns null without an error entry.
                if (confData != null)
                {
                    // Collected first and converted to an array at the end.
                    List<ConferenceUserDTO> users = new List<ConferenceUserDTO>();
                    // participants itself is not null-checked. A null array throws, is caught, and
                    // makes the method return null.
                    foreach (net.pridalor.clientapi.ServletConnector.proto.Participant participant in confData.participants)
                    {
                        // Null entries are skipped, so the output can have fewer users than the
                        // input has participants.
                        if (participant != null)
                        {
                            // Web data is filled only when the web state is present and is not
                            // UNKNOWN.
                            bool doWebData = confData.webConferenceState != null && confData.webConferenceState != null && confData.webConferenceState != net.pridalor.clientapi.ServletConnector.proto.ConferenceState.UNKNOWN;

                            //pre-check for participant User (added to solve issue with COMVM feature)
                            string tmpUsername = null;
                            // Both stay null when there is no user object.
                            string tmpDisplayname = null;
                            // A participant without a user is still mapped; only its ids stay
                            // null.
                            if (participant.user != null)
                            {
                                tmpUsername = participant.user.userId;
                                tmpDisplayname = participant.user.display;
                            }
                            else
                            {
                                // Unlike the other overload, a participant without a user is
                                // logged as a warning, keyed by its email.
                                log.warning("no user object for current participant: {0}", participant.email);
                            }
                            // When doWebData is false, the user still gets a WebUserDTO object,
                            // with null link, webLink and userId, rather than a null webData.
                            // isDialout inverts dialIn.
                            ConferenceUserDTO user = new ConferenceUserDTO()
                            {
                                invitationAddress = participant.email,
                                role = participant.isModerator ? ConferencingConstants.USERROLE_MODERATOR : ConferencingConstants.USERROLE_PARTICIPANT,
                                userId = tmpUsername,
                                displayName = tmpDisplayname,
                                voiceData = new VoiceUserDTO()
                                {
                                    calloutAddress = participant.address,
                                    isDialout = !participant.dialIn,
                                    state = mapCallStateToUserState(participant.state)
                                },
                                webData = doWebData ? new WebUserDTO() { link = participant.webUserLink, webLink = participant.webUserWebLink, userId = tmpUsername } :
                                                      new WebUserDTO() { link = null, webLink = null, userId = null }
                            };
                            // Only non-null participants are added.
                            users.Add(user);
                        }
                    }

                    // No creator is set here. recurrenceInformation is read without a null check,
                    // and state.Value throws when state is null; both cases end in the catch with
                    // a null result. The conference-level webData exists whenever
                    // webConferenceState is non-null, including UNKNOWN, which maps to state 0.
                    result = new ConferenceDataDTO()
                    {
                        conferenceId = confData.conferenceId,
                        bridgeNumbers = confData.bridgeNumbers == null ? "toll:,tollfree:,other:" : "toll:" + confData.bridgeNumbers.toll + ",tollfree:" + confData.bridgeNumbers.tollfree + ",other:" + confData.bridgeNumbers.other,
                        recurrenceInfo = new RecurrenceInformationDTO()
                        {
                            calendarData = confData.recurrenceInformation.calendarData
                        },
                        isModerated = confData.isModerated == null ? false : confData.isModerated.Value,
                        subject = confData.title,
                        voiceData = new VoiceDataDTO()
                        {
                            hasNameRecording = confData.nameRecordingRequested == null ? false : confData.nameRecordingRequested.Value,
                            accessCode = confData.pin,
                            state = mapConferenceStateToState(confData.state.Value),
                        },
                        //do videodata is done, but all other have to be set to null
                        videoData = confData.videoEnabled == null ? null : confData.videoEnabled.Value ? new VideoDataDTO()
                        {
                            state = 1001,
                            failedReason = 0, //const int0 aLEFRUndefined = 0;
                        } : null,
                        webData = confData.webConferenceState == null ? null : new WebDataDTO()
                        {
                            connectorId = 1,
                            state = mapConferenceStateToState(confData.webConferenceState.Value),
                            conferenceId = confData.webConferenceId,
                            password = confData.webConferencePassword
                        },
                        properties = new KeyValuePair[] { },
                        users = users.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapConferenceDataToConferenceDataDTO (L)");
            }

            // The built DTO, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data DTO to the conference data (servlet version) of backends.
        /// </summary>
        /// <param name="confDto">Map from this conference Dto.</param>
        /// <returns>The conference data (servlet version) of backends.</returns>
        internal static net.pridalor.clientapi.ServletConnector.proto.ConferenceData mapConferenceDataDTOToConferenceData(ConferenceDataDTO confDto)
        {
            // Creates a new servlet proto conference from a DTO. It is the reverse direction of
            // the mappers above and carries only the fields assigned below.
            log.debug("mapConferenceDataDTOToConferenceData (E)");
            // Null on null input or on any exception.
            net.pridalor.clientapi.ServletConnector.proto.ConferenceData result = null;
            try
            {
                // A null DTO returns null without an error entry.
                if (confDto != null)
                {
                    // Backend participants are collected in DTO user order.
                    List<net.pridalor.clientapi.ServletConnector.proto.Participant> participants = new List<net.pridalor.clientapi.ServletConnector.proto.Participant>();
                    // confDto.users is not null-checked. A null array throws, and the catch makes
                    // the method return null.
                    foreach (ConferenceUserDTO participant in confDto.users)
                    {
                        // Only the display name goes into the new UserInfo; the DTO's userId is
                        // not carried over. Without voiceData, address becomes "" and dialIn
                        // false. Otherwise dialIn is the inverse of isDialout, restoring the flag
                        // inverted by the forward mappers.
                        net.pridalor.clientapi.ServletConnector.proto.Participant p = new net.pridalor.clientapi.ServletConnector.proto.Participant()
                        {
                            user = new net.pridalor.clientapi.ServletConnector.proto.UserInfo() { display = participant.displayName },
                            address = participant.voiceData != null ? participant.voiceData.calloutAddress : "",
                            isModerator = (participant.role == ConferencingConstants.USERROLE_MODERATOR) ? true : false,
                            dialIn = participant.voiceData != null ? !participant.voiceData.isDialout : false,
                            email = participant.invitationAddress
                        };
                        // A null user entry in the DTO throws on field access and fails the whole
                        // mapping.
                        participants.Add(p);
                    }

                    // creator becomes a UserInfo holding only the userId string. recurrenceInfo is
                    // dereferenced, so a DTO without it yields null. videoEnabled is true whenever
                    // videoData exists, regardless of its state. webState is ENABLED or DISABLED
                    // depending only on whether webData exists. Pin, state and the web conference
                    // fields are not assigned and keep the proto defaults.
                    result = new net.pridalor.clientapi.ServletConnector.proto.ConferenceData()
                    {
                        conferenceId = confDto.conferenceId,
                        creator = new net.pridalor.clientapi.ServletConnector.proto.UserInfo() { userId = confDto.creator },
                        title = confDto.subject,
                        sourceId = confDto.sourceId,
                        recurrenceInformation = new net.pridalor.clientapi.ServletConnector.proto.ConferenceRecurrenceInformation() { calendarData = confDto.recurrenceInfo.calendarData },
                        isModerated = confDto.isModerated,
                        nameRecordingRequested = confDto.voiceData != null ? confDto.voiceData.hasNameRecording : false,
                        videoEnabled = confDto.videoData != null,
                        webState = confDto.webData != null ? net.pridalor.clientapi.ServletConnector.proto.WebConferenceState.ENABLED : net.pridalor.clientapi.ServletConnector.proto.WebConferenceState.DISABLED,
                        participants = participants.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, written on every exit.
                log.debug("mapConferenceDataDTOToConferenceData (L)");
            }

            // The new proto object, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data DTO to the conference data (servlet version) of backends.
        /// </summary>
        /// <param name="confDto">Map from this conference Dto.</param>
        /// <param name="confData">Map to this conference data (target).</param>
        /// <returns>The conference data (servlet version) of backends.</returns>
        internal static net.pridalor.clientapi.ServletConnector.proto.ConferenceData mapConferenceDataDTOToConferenceData(ConferenceDataDTO confDto, net.pridalor.clientapi.ServletConnector.proto.ConferenceData confData)
        {
            // Updates an existing servlet proto conference in place from a DTO and returns that
            // same instance. Fields not assigned below, such as conferenceId, creator and pin,
            // keep their current values.
            log.debug("mapConferenceDataDTOToConferenceData (E)");
            // Null unless both arguments are non-null and every assignment succeeds.
            net.pridalor.clientapi.ServletConnector.proto.ConferenceData result = null;
            try
            {
                // Both the source and the target must be non-null; otherwise the target is left
                // untouched and null is returned.
                if (confDto != null && confData != null)
                {
                    // Built in full before being assigned, so a failure inside the loop leaves the
                    // target's participant list unchanged.
                    List<net.pridalor.clientapi.ServletConnector.proto.Participant> participants = new List<net.pridalor.clientapi.ServletConnector.proto.Participant>();
                    // confDto.users is not null-checked; a null array ends in the catch with a
                    // null result and an unmodified target.
                    foreach (ConferenceUserDTO participant in confDto.users)
                    {
                        // Same participant rules as the creating overload: display name only,
                        // address "" and dialIn false when voiceData is missing, and dialIn as the
                        // inverse of isDialout otherwise.
                        net.pridalor.clientapi.ServletConnector.proto.Participant p = new net.pridalor.clientapi.ServletConnector.proto.Participant()
                        {
                            user = new net.pridalor.clientapi.ServletConnector.proto.UserInfo() { display = participant.displayName },
                            address = participant.voiceData != null ? participant.voiceData.calloutAddress : "",
                            isModerator = (participant.role == ConferencingConstants.USERROLE_MODERATOR) ? true : false,
                            dialIn = participant.voiceData != null ? !participant.voiceData.isDialout : false,
                            email = participant.invitationAddress
                        };
                        participants.Add(p);
                    }
                    // Replaces the whole participant array, so participants missing from the DTO
                    // are removed from the target.
                    confData.participants = participants.ToArray();

                    // With no voiceData, the target's existing nameRecordingRequested is kept. The
                    // creating overload sets it to false instead.
                    if (confDto.voiceData != null)
                    {
                        confData.nameRecordingRequested = confDto.voiceData.hasNameRecording;
                    }

                    // Video is switched on or off purely by whether the DTO has videoData.
                    confData.videoEnabled = confDto.videoData != null;
                    confData.webState = confDto.webData != null ? net.pridalor.clientapi.ServletConnector.proto.WebConferenceState.ENABLED : net.pridalor.clientapi.ServletConnector.proto.WebConferenceState.DISABLED; //will only do "webState = 1" or "webState = 0"
                    // Title and moderation flag are overwritten unconditionally, including with
                    // null values from the DTO.
                    confData.title = confDto.subject;
                    confData.isModerated = confDto.isModerated;
                    // recurrenceInfo is dereferenced here. If it is null, the exception comes
                    // after the earlier assignments, so the target is already partly updated while
                    // the method returns null.
                    net.pridalor.clientapi.ServletConnector.proto.ConferenceRecurrenceInformation rci = new net.pridalor.clientapi.ServletConnector.proto.ConferenceRecurrenceInformation() { calendarData = confDto.recurrenceInfo.calendarData };
                    // The start time is cleared on every update, so the target leaves this method
                    // without one.
                    confData.startTime = null;
                    // The recurrence object is newly created, replacing the target's previous one.
                    confData.recurrenceInformation = rci;
                    // The caller gets back the same reference it passed in, now modified.
                    result = confData;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed. Any assignments made before the exception remain on
                // confData.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapConferenceDataDTOToConferenceData (L)");
            }

            // Either the updated target or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data DTO to the conference light DTO.
        /// </summary>
        /// <param name="confDto">Map from this conference Dto.</param>
        /// <returns>The conference light DTO.</returns>
        internal static ConferenceLightDTO mapConferenceDataDTOToConferenceLightDTO(ConferenceDataDTO confDto)
        {
            // Reduces a full DTO to its id and voice state.
            log.debug("mapConferenceDataDTOToConferenceLightDTO (E)");
            // Null on null input or any exception.
            ConferenceLightDTO result = null;
            try
            {
                // A null DTO gives null without an error entry.
                if (confDto != null)
                {
                    // voiceData is dereferenced, so a DTO without voice data throws, is logged,
                    // and yields null.
                    result = new ConferenceLightDTO()
                    {
                        conferenceId = confDto.conferenceId,
                        voiceState = confDto.voiceData.state
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapConferenceDataDTOToConferenceLightDTO (L)");
            }

            // The light DTO, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference state (from backends) to the conference state of the mail API.
        /// </summary>
        /// <param name="conferenceState">Map from this conference state.</param>
        /// <returns>The conference state of the mail API.</returns>
        internal static int mapConferenceStateToState(ConferenceStateServlet? conferenceState)
        {
            // A null state returns 0 immediately, the same value as None and as unlisted states.
            if (conferenceState == null)
            {
                return 0;
            }

            // 0 is also the result if an exception is caught below.
            int result = 0;
            try
            {
                // Always true after the early return above.
                if (conferenceState != null)
                {
                    // The codes do not follow enum order. For example, Running gives 1002 and
                    // InProgress gives 1003. No state produces 1005.
                    switch (conferenceState)
                    {
                        case ConferenceStateServlet.None:
                            result = 0;
                            break;

                        case ConferenceStateServlet.Prepared:
                            result = 1001;
                            break;

                        case ConferenceStateServlet.InProgress:
                            result = 1003;
                            break;

                        case ConferenceStateServlet.Finished:
                            result = 1004;
                            break;

                        case ConferenceStateServlet.Running:
                            result = 1002;
                            break;

                        case ConferenceStateServlet.InDelete:
                            result = 1006;
                            break;

                        case ConferenceStateServlet.InUpdate:
                            result = 1007;
                            break;

                        // Any enum value not listed, including undefined numeric values, maps to
                        // 0.
                        default:
                            result = 0;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged; the method then returns the current result, which is still 0 unless a
                // case already ran.
                log.error(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Helper function to map the conference state (from servlet backends) to the conference state of the mail API.
        /// </summary>
        /// <param name="conferenceState">Map from this conference state.</param>
        /// <returns>The conference state of the mail API.</returns>
        internal static int mapConferenceStateToState(net.pridalor.clientapi.ServletConnector.proto.ConferenceState conferenceState)
        {
            // Produces the same numeric codes as the nullable overload, so DTO consumers see one
            // code range from either backend model. It takes a non-nullable value; callers unwrap
            // with .Value first.
            int result = 0;
            try
            {
                // For example, SCHEDULED gives 1002 and RUNNING gives 1003, while ACTIVE gives
                // 1004. No value maps to 1005.
                switch (conferenceState)
                {
                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.UNKNOWN:
                        result = 0;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.CREATED:
                        result = 1001;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.RUNNING:
                        result = 1003;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.ACTIVE:
                        result = 1004;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.SCHEDULED:
                        result = 1002;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.TERMINATED:
                        result = 1006;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.ConferenceState.FAILED:
                        result = 1007;
                        break;

                    // Values outside the listed cases fall back to 0, like UNKNOWN.
                    default:
                        result = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged; the method returns the value reached so far.
                log.error(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Helper function to map the call state (from backends) to the conference user state of the mail API.
        /// </summary>
        /// <param name="callState">Map from this call state.</param>
        /// <returns>The conference user state of the mail API.</returns>
        internal static int mapCallStateToUserState(ConferenceCallState callState)
        {
            // Starts at the inactive state, so any call state not handled below reports the user
            // as inactive.
            int result = (int)ConferenceUserStateDTO.cUSInactive; //const int cUSInactive = 1306;
            try
            {
                // Only two states change the result: oc_Queued becomes queuing and oc_Connected
                // becomes present.
                switch (callState)
                {
                    case ConferenceCallState.oc_Queued:
                        result = (int)ConferenceUserStateDTO.cUSQueuing; //const int cUSQueuing = 1305;
                        break;

                    case ConferenceCallState.oc_Connected:
                        result = (int)ConferenceUserStateDTO.cUSPresent; //const int cUSPresent = 1301;
                        break;

                    // Terminated is listed explicitly but gives the same result as the default.
                    case ConferenceCallState.oc_Terminated:
                        result = (int)ConferenceUserStateDTO.cUSInactive;
                        break;

                    default:
                        result = (int)ConferenceUserStateDTO.cUSInactive;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged; the result stays at its last value, at least inactive.
                log.error(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Helper function to map the call state (from servlet backends) to the conference user state of the mail API.
        /// </summary>
        /// <param name="callState">Map from this call state.</param>
        /// <returns>The conference user state of the mail API.</returns>
        internal static int mapCallStateToUserState(net.pridalor.clientapi.ServletConnector.proto.CallState callState)
        {
            // Same output range as the other overload, so both backend models report user states
            // alike.
            int result = (int)ConferenceUserStateDTO.cUSInactive; //const int cUSInactive = 1306;
            try
            {
                // ALERTING is treated as queuing and CONNECTED as present; every other call state,
                // FAILED included, is inactive.
                switch (callState)
                {
                    case net.pridalor.clientapi.ServletConnector.proto.CallState.ALERTING:
                        result = (int)ConferenceUserStateDTO.cUSQueuing; //const int cUSQueuing = 1305;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.CallState.CONNECTED:
                        result = (int)ConferenceUserStateDTO.cUSPresent; //const int cUSPresent = 1301;
                        break;

                    case net.pridalor.clientapi.ServletConnector.proto.CallState.FAILED:
                        result = (int)ConferenceUserStateDTO.cUSInactive;
                        break;

                    default:
                        result = (int)ConferenceUserStateDTO.cUSInactive;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the result keeps its last assigned value.
                log.error(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Helper function to map the devices (backend devices) to the device list DTO.
        /// </summary>
        /// <param name="devices">An array of backend devices. </param>
        /// <returns>The new device list DTO.</returns>
        internal static DeviceListDTO mapDeviceToDeviceListDto(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Device[] devices)
        {
            // Converts the servlet device array into a DTO list, keeping the array order.
            log.debug("mapDeviceToDeviceListDto (E)");
            // Null on null input or any exception.
            DeviceListDTO result = null;
            try
            {
                // A null array returns null, whereas an empty array returns a DeviceListDTO with
                // an empty devList.
                if (devices != null)
                {
                    List<DeviceDTO> devList = new List<DeviceDTO>();

                    // A null element throws when its fields are read, and the catch then makes the
                    // whole result null.
                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Device device in devices)
                    {
                        // A null Ons is reported as false.
                        DeviceDTO d = new DeviceDTO()
                        {
                            address = device.Address,
                            ons = device.Ons == null ? false : device.Ons.Value
                        };
                        devList.Add(d);
                    }

                    // The list is copied into an array because the DTO exposes devList as an
                    // array.
                    result = new DeviceListDTO()
                    {
                        devList = devList.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapDeviceToDeviceListDto (L)");
            }

            // The device list, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the presence state (from backends) to the user presence status 3.1 of the mail API.
        /// </summary>
        /// <param name="user">Map from this presence state.</param>
        /// <returns>The user presence status arguments of the mail API.</returns>

        internal static UserPresenceStatusResultArgs31 mapPresenceStateToUserPresenceStatusResultArgs31(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User user)
        {
            // Wraps one servlet user's presence into the 3.1 result args, with exactly one status
            // entry.
            log.debug("mapPresenceStateToUserPresenceStatusResultArgs31 (E)");
            // Null on null input or any exception.
            UserPresenceStatusResultArgs31 result = null;
            try
            {
                // A null user returns null without an error entry.
                if (user != null)
                {
                    // The fallback status is computed through the same mapper, giving
                    // OSC_Unavailable when the backend reports no state.
                    int userStatus = (int)mapPresenceStateToUserStatus(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable);

                    // user.State and UserPresence are dereferenced without checks; if either is
                    // null the exception is caught and the method returns null.
                    if (user.State.UserPresence.State != null)
                    {
                        // Only a present state value overrides the Unavailable fallback.
                        userStatus = (int)mapPresenceStateToUserStatus(user.State.UserPresence.State.Value);
                    }

                    // The array always holds one element carrying only userStatus. Done is set to
                    // true only on this successful path.
                    result = new UserPresenceStatusResultArgs31()
                    {
                        PresenceUserStates = new PresenceUserStatus[]
                        {
                            new PresenceUserStatus()
                            {
                                userStatus = userStatus
                            }
                        },
                        Done = true
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapPresenceStateToUserPresenceStatusResultArgs31 (L)");
            }

            // The single-entry result, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the presence state (from backends) to the user status of the mail API.
        /// </summary>
        /// <param name="presenceState">Map from this presence state.</param>
        /// <returns>The user status of the mail API.</returns>
        internal static UserStatus mapPresenceStateToUserStatus(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState presenceState)
        {
            // Translates one servlet presence value into the API's UserStatus.
            log.debug("mapPresenceStateToUserStatus (E)");
            // This initial value is returned only if an exception prevents the switch from
            // completing; unlisted values take the default branch instead.
            UserStatus result = UserStatus.OSC_Unavailable;
            try
            {
                // InACall is reported as busy.
                switch (presenceState)
                {
                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Available:
                        result = UserStatus.OSC_Available;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable:
                        result = UserStatus.OSC_Unavailable;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Busy:
                        result = UserStatus.OSC_Busy;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Dnd:
                        result = UserStatus.OSC_DoNotDisturb;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.BeRightBack:
                        result = UserStatus.OSC_BeRightBack;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.InMeeting:
                        result = UserStatus.OSC_InMeeting;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Offline:
                        result = UserStatus.OSC_Offline;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Away:
                        result = UserStatus.OSC_Away;
                        break;

                    case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.InACall:
                        result = UserStatus.OCS_Busy;
                        break;

                    // Values not listed above become OSC_Unknown, not OSC_Unavailable.
                    default:
                        result = UserStatus.OSC_Unknown;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged; the last assigned status is returned.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapPresenceStateToUserStatus (L)");
            }

            return result;
        }

        /// <summary>
        /// Helper function to map a user status to the backend presence state.
        /// </summary>
        /// <param name="userStatus">The user status for the mapping.</param>
        /// <returns>The backend presence state.</returns>
        internal static global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceState mapUserStatusToPresenceState(UserStatus userStatus)
        {
            // The reverse of mapPresenceStateToUserStatus, wrapped in a new PresenceState object.
            log.debug("mapUserStatusToPresenceState (E)");
            // Null is returned only if an exception occurs; otherwise a wrapper is always built.
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceState result = null;
            try
            {
                // BeRightBack maps back to the backend's BeRightBack, mirroring the forward mapping.
                // OSC_Unknown and any other status have no case of their own and become
                // Unavailable, not Unknown.
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable; //default
                // Each listed status maps to its namesake backend value; DoNotDisturb becomes Dnd.
                switch (userStatus)
                {
                    case UserStatus.OSC_Available:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Available;
                        break;

                    case UserStatus.OSC_Unavailable:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable;
                        break;

                    case UserStatus.OSC_Busy:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Busy;
                        break;

                    case UserStatus.OSC_DoNotDisturb:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Dnd;
                        break;

                    case UserStatus.OSC_BeRightBack:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.BeRightBack;
                        break;

                    case UserStatus.OSC_InMeeting:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.InMeeting;
                        break;

                    case UserStatus.OSC_Offline:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Offline;
                        break;

                    case UserStatus.OSC_Away:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Away;
                        break;

                    default:
                        p = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable;
                        break;
                }

                // Only UserPresence.State is set; the other members of the new PresenceState keep
                // their defaults.
                result = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceState()
                {
                    UserPresence = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState()
                    {
                        State = p
                    }
                };
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapUserStatusToPresenceState (L)");
            }

            // The new backend presence state, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map the conference data DTO to the our conference data rco.
        /// </summary>
        /// <param name="confDto">Map from this conference Dto.</param>
        /// <returns>The conference data rco.</returns>
        internal static ConferenceData mapConferenceDataDTOToConferenceRCO(ConferenceDataDTO confDto)
        {
            // Builds an unqualified ConferenceData from a DTO. Participants, recurrence data and
            // web state get special handling here, unlike in the servlet reverse mappers.
            log.debug("mapConferenceDataDTOToConferenceRCO (E)");
            // Null on null input or any exception.
            ConferenceData result = null;
            try
            {
                // A null DTO returns null without an error entry.
                if (confDto != null)
                {
                    // Stays null when the DTO has no users, so the result's participant fields are
                    // then left untouched.
                    List<Participant> participants = null;
                    // A null or empty users array is treated the same way: no participant list is
                    // created.
                    if (confDto.users != null &&
                        confDto.users.Length > 0)
                    {
                        // Created only when there is at least one user to copy.
                        participants = new List<Participant>();
                        foreach (ConferenceUserDTO participant in confDto.users)
                        {
                            // Only the display name goes into UserInfo. A missing voiceData gives
                            // address "" and dialIn false; otherwise dialIn inverts isDialout.
                            Participant p = new Participant()
                            {
                                user = new UserInfo() { display = participant.displayName },
                                address = (participant.voiceData != null) ? participant.voiceData.calloutAddress : "",
                                isModerator = (participant.role == ConferencingConstants.USERROLE_MODERATOR) ? true : false,
                                dialIn = (participant.voiceData != null) ? !participant.voiceData.isDialout : false,
                                email = participant.invitationAddress
                            };
                            // User order is kept in the participant list.
                            participants.Add(p);
                        }
                    }

                    // The creator carries only the userId string from the DTO; its display name is
                    // not set.
                    UserInfo creator = new UserInfo()
                    {
                        userId = confDto.creator
                    };

                    // Left without calendar data when the DTO's data is null or empty.
                    ConferenceRecurrenceInformation recurrence = new ConferenceRecurrenceInformation();
                    // recurrenceInfo itself is not null-checked. A DTO without it throws here, and
                    // the method returns null.
                    if (confDto.recurrenceInfo.calendarData != null &&
                        confDto.recurrenceInfo.calendarData.Length > 0)
                    {
                        // The bytes are copied into a new array, so the result does not share its
                        // calendar data with the DTO.
                        recurrence.calendarData = new Byte[confDto.recurrenceInfo.calendarData.Length];
                        // Copies the full length, for example all 40 bytes of a 40-byte DTO array.
                        Array.Copy(confDto.recurrenceInfo.calendarData, recurrence.calendarData, confDto.recurrenceInfo.calendarData.Length);
                    }

                    // Web state is None unless the DTO has web data, in which case it is Prepared;
                    // no other web state is produced here.
                    ConferenceStateServlet confState = ConferenceStateServlet.None;
                    if (confDto.webData != null)
                    {
                        confState = ConferenceStateServlet.Prepared;
                    }

                    // pin reads voiceData.accessCode without a null check, while
                    // nameRecordingRequested checks voiceData. A DTO without voiceData therefore
                    // throws, is logged, and yields null. videoEnabled is true whenever videoData
                    // exists.
                    result = new ConferenceData()
                    {
                        conferenceId = confDto.conferenceId,
                        title = confDto.subject,
                        sourceId = confDto.sourceId,
                        creator = creator,   //from login
                        recurrenceInformation = recurrence,
                        isModerated = confDto.isModerated,
                        nameRecordingRequested = confDto.voiceData != null ? confDto.voiceData.hasNameRecording : false,
                        videoEnabled = confDto.videoData != null,
                        webState = confState,
                        pin = confDto.voiceData.accessCode,
                    };

                    // Participants and their count are set only when at least one user was mapped;
                    // otherwise both keep their defaults.
                    if (participants != null &&
                        participants.Count > 0)
                    {
                        // The array and the count below are always set together, so
                        // participantCount equals participants.Length.
                        result.participants = participants.ToArray();
                        result.participantCount = participants.Count; //mail probably needs this, jira: ETLS-5583
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapConferenceDataDTOToConferenceRCO (L)");
            }

            // The new conference object, or null.
            return result;
        }

        /// <summary>
        /// Helper function to map a backend device list to the device list DTO.
        /// </summary>
        /// <param name="targets">An array of backend devices. </param>
        /// <returns>The new device list DTO.</returns>
        internal static DeviceListDTO mapRCODeviceListDto(Targets targets)
        {
            // Converts the device list of a Targets object into the same DeviceListDTO that the
            // servlet device mapper produces.
            log.debug("mapRCODeviceListDto (E)");
            // Null on null input or any exception.
            DeviceListDTO result = null;
            try
            {
                // A null Targets returns null without an error entry.
                if (targets != null)
                {
                    List<DeviceDTO> devList = new List<DeviceDTO>();

                    // targets.devices is not null-checked; a null array throws, is caught, and
                    // makes the result null.
                    foreach (Device device in targets.devices)
                    {
                        // number becomes the DTO address, and isONS is copied directly, since it
                        // is not nullable here.
                        DeviceDTO d = new DeviceDTO()
                        {
                            address = device.number,
                            ons = device.isONS
                        };
                        devList.Add(d);
                    }

                    // The collected devices are exposed as an array in the DTO, in source order.
                    result = new DeviceListDTO()
                    {
                        devList = devList.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller receives null.
                log.error(ex.ToString());
            }
            finally
            {
                // Leave trace, always written.
                log.debug("mapRCODeviceListDto (L)");
            }

            // The device list, or null.
            return result;
        }

        #endregion Internal Methods
    }
}
