using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// Settings of the license agent (CLA) the client uses: address, port, password, timeout and
    /// number of attempts.
    /// </summary>
    public class HLMConfiguration
    {
        private String claAddressField;

        private int claPortField;

        private String passwordField;

        private int timeoutField;

        private int attemptsField;

        public HLMConfiguration(String claAddress, int claPort, String password, int timeout, int attempts)
        {
            claAddressField = claAddress;
            claPortField = claPort;
            passwordField = password;
            timeoutField = timeout;
            attemptsField = attempts;
        }

        public String getClaAddress()
        {
            return claAddressField;
        }

        public int getClaPort()
        {
            return claPortField;
        }

        public String getPassword()
        {
            return passwordField;
        }

        public int getTimeout()
        {
            return timeoutField;
        }

        public int getAttempts()
        {
            return attemptsField;
        }

        /// <summary>
        /// The password is left out, so logged output does not carry it.
        /// </summary>
        public override String ToString()
        {
            return "<HLMConfiguration ClaAddress=\"" + claAddressField + "\" ClaPort=\"" + claPortField.ToString()
                 + "\" Timeout=\"" + timeoutField.ToString() + "\" Attempts=\"" + attemptsField.ToString()
                 + "\" /HLMConfiguration>\n";
        }
    }
}
