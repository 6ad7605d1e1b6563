/*
 * Parses a bridge description of comma-separated "key:value" pairs into three dial-in numbers:
 * toll, toll-free and other. The constructor parses the string once. The getters then return the
 * stored values, or null where a key was absent, empty or the literal "null". The "other" value
 * may hold several numbers separated by "; ". The last two methods detect that case and split it
 * into single numbers.
 */
using PridaLor.Connector;
using System;
using System.Linq;

namespace Siemens.NorsaRio.Office.Conference {
    class AudioConferenceBridgeResultParser {

        /// <summary>
        /// Null unless a "toll" pair with a usable value was parsed; a later "toll" pair overwrites
        /// an earlier one.
        /// </summary>
        private string bridgeToll;
        private string bridgeTollFree;
        private string bridgeOther;

        public AudioConferenceBridgeResultParser(string bridge) {
            bridgeOther = null;
            parseAudioBridgeResult(bridge);
        }

        private void parseAudioBridgeResult(string bridge) {
            if (!string.IsNullOrEmpty(bridge)) {
                foreach (string s in bridge.Split(',')) {
                    // The key is the text before the first ':' and the value is everything after
                    // it. A segment with no ':' makes IndexOf return -1, so Substring throws and
                    // the constructor fails. Keys other than the three below are ignored.
                    string key = s.Substring(0, s.IndexOf(':'));
                    string value = s.Substring((s.IndexOf(':') + 1));
                    if (key == "toll") {
                        if (checkEmptyNumber(value)) {
                            bridgeToll = value;
                        }
                        else {
                            bridgeToll = null;
                        }
                    }
                    if (key == "tollfree") {
                        if (checkEmptyNumber(value)) {
                            bridgeTollFree = value;
                        }
                        else {
                            bridgeTollFree = null;
                        }
                    }
                    if (key == "other") {
                        if (checkEmptyNumber(value)) {
                            // Leading and trailing ';' and spaces are stripped, so "other:456;
                            // 789;" stores "456; 789".
                            bridgeOther = value.Trim(';', ' ');
                        }
                        else {
                            bridgeOther = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the value is usable. Only the literal "null" and the empty string
        /// count as empty, so a value of spaces is kept.
        /// </summary>
        private bool checkEmptyNumber(string sNumber) {
            if (sNumber.Equals("null") || sNumber.Length == 0) {
                return false;
            }
            else {
                return true;
            }
        }

        public string getBridgeToll() {
            return bridgeToll;
        }

        public string getBridgeTollFree() {
            return bridgeTollFree;
        }

        public string getBridgeOther() {
            return bridgeOther;
        }
        public string[] getMultipleBridgeOther() {
            string[] multipleBridgeOther = null;
            if (!string.IsNullOrEmpty(bridgeOther)) {
                // "; " becomes a tab before splitting, so "456; 789" gives ["456", "789"] and a
                // single number gives a one-element array; null when there is no other number.
                multipleBridgeOther = bridgeOther.Replace("; ", "\t").Split('\t');
            }
            return multipleBridgeOther;
        }

        public bool isMultipleBridgeOther() {
            bool bIsMultipleBrigeOther = false;
            if (!string.IsNullOrEmpty(bridgeOther)) {
                // Only "; " counts as a separator, so "456;789" is reported as a single number.
                bIsMultipleBrigeOther = bridgeOther.Trim().Contains("; ");
            }
            return bIsMultipleBrigeOther;
        }
    }
}
