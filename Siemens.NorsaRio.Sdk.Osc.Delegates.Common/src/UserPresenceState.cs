/*
 * Holds a presence state as an id and a name, compares states by id, and maps a numeric presence
 * code to the shared instances that the subclasses define. Equals and GetHashCode both use only
 * the id, so states from different subclasses compare equal when their ids match, and hashed
 * collections treat them as one key. getUserPresenceState reads the subclasses' static fields, so
 * it returns whatever object those fields hold at the time of the call.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

public class UserPresenceState
{
    /// <summary>
    /// Set only in the constructor, so an instance's id, and with it its equality and hash, never
    /// changes.
    /// </summary>
    private int idField;

    private string nameField;

    public UserPresenceState(int id, string name)
    {
        idField = id;
        nameField = name;
    }

    public int getID()
    {
        return idField;
    }

    public string getName()
    {
        return nameField;
    }

    /// <summary>
    /// Returns false for null and for any object that is not a UserPresenceState. The name and the
    /// concrete type are ignored, so a state built with id 3006 equals
    /// STUserPresenceState.USER_STATUS_AWAY even if it has another name.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is UserPresenceState && idField == ((UserPresenceState)obj).getID())
        {
            return true;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return idField;
    }

    public override string ToString()
    {
        // For STUserPresenceState.USER_STATUS_AWAY this gives an indented block whose Name is
        // "STUserPresenceState.USER_STATUS_AWAY" and whose Identifier is "3006". The type prefix
        // comes from the runtime type, not from the name passed to the constructor.
        return "\n\t<UserPresenceState>\n\t\tName=\"" + GetType().Name + "." + nameField + "\"\n\t\tIdentifier=\"" + idField.ToString() + "\">\n\t</UserPresenceState>\n\t";
    }

    /// <summary>
    /// Maps a presence code to a shared static instance, so results can be compared by reference.
    /// Codes in the 1000s give OCS states, 2000s PridaLor states and 3000s ST states. For ST the
    /// code equals the state's ID, so 3006 gives USER_STATUS_AWAY.
    /// </summary>
    public static UserPresenceState getUserPresenceState(int presenceStatus)
    {
        // Stays null when no case matches. Codes not listed below, such as 0, 1000, 2000 and 3000,
        // give null, so callers must check the result before using it.
        UserPresenceState result = null;
        switch (presenceStatus)
        {
            case 1001:
                result = OCSUserPresenceState.USER_STATUS_ONLINE;
                break;
            case 1002:
                result = OCSUserPresenceState.USER_STATUS_IDLE_ONLINE;
                break;
            case 1003:
                result = OCSUserPresenceState.USER_STATUS_BUSY;
                break;
            case 1004:
                result = OCSUserPresenceState.USER_STATUS_IDLE_BUSY;
                break;
            case 1005:
                result = OCSUserPresenceState.USER_STATUS_DND;
                break;
            case 1006:
                result = OCSUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
                break;
            case 1007:
                result = OCSUserPresenceState.USER_STATUS_AWAY;
                break;
            case 1008:
                result = OCSUserPresenceState.USER_STATUS_OFFLINE;
                break;
            case 2001:
                result = PridaLorUserPresenceState.USER_STATUS_AVAILABLE;
                break;
            case 2002:
                result = PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS;
                break;
            case 2003:
                result = PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
                break;
            case 2004:
                result = PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE;
                break;
            case 2005:
                result = PridaLorUserPresenceState.USER_STATUS_BUSY;
                break;
            case 2006:
                result = PridaLorUserPresenceState.USER_STATUS_IN_MEETING;
                break;
            case 2007:
                result = PridaLorUserPresenceState.USER_STATUS_IN_A_CALL;
                break;
            case 3001:
                result = STUserPresenceState.USER_STATUS_IN_MEETING;
                break;
            case 3002:
                result = STUserPresenceState.USER_STATUS_DND;
                break;
            case 3003:
                result = STUserPresenceState.USER_STATUS_OFFLINE;
                break;
            case 3004:
                result = STUserPresenceState.USER_STATUS_ACTIVE;
                break;
            case 3005:
                result = STUserPresenceState.USER_STATUS_NOT_USING;
                break;
            case 3006:
                result = STUserPresenceState.USER_STATUS_AWAY;
                break;
            case 3007:
                result = STUserPresenceState.USER_STATUS_MOBILE;
                break;
            case 3008:
                result = STUserPresenceState.USER_STATUS_ACTIVE_MOBILE;
                break;
            case 3009:
                result = STUserPresenceState.USER_STATUS_DONTCARE;
                break;
        }
        return result;
    }
}
