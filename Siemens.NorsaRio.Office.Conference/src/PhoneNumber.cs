/*
 * Pairs a phone number with a kind. ToString gives the localized kind label, with ": number"
 * appended for every kind except custom. Equality for another PhoneNumber compares hash codes
 * built from the number text followed by the kind's name; any other object is compared by ToString
 * text.
 */
using Siemens.NorsaRio.Office.Resources;
using System;

namespace Siemens.NorsaRio.Office.Conference {
    public class PhoneNumber {
        public enum PhoneType {
            custom,
            business,
            mobile,
            home,
            other
        }

        private PhoneNumber.PhoneType kind;
        private string number;

        /// <summary>
        /// A number given without a kind is treated as custom.
        /// </summary>
        public PhoneNumber(string number) : this(PhoneType.custom, number) {
        }

        public PhoneNumber(PhoneNumber.PhoneType kind, string number) {
            this.kind = kind;
            this.number = number;
        }

        public PhoneNumber.PhoneType getKind() {
            return this.kind;
        }

        public string getNumber() {
            return this.number;
        }
        /// <summary>
        /// Returns the value just assigned; the kind is left unchanged.
        /// </summary>
        public string setNumber(string pnumber) {
            return this.number = pnumber;
        }

        public override string ToString() {
            string kindString;
            switch (this.kind) {
                case PhoneNumber.PhoneType.business:
                    kindString = AddinResources.PhoneTypeBusiness;
                    break;
                case PhoneNumber.PhoneType.mobile:
                    kindString = AddinResources.PhoneTypeMobile;
                    break;
                case PhoneNumber.PhoneType.home:
                    kindString = AddinResources.PhoneTypeHome;
                    break;
                case PhoneNumber.PhoneType.custom:
                    kindString = AddinResources.PhoneTypeCustom;
                    break;
                // Covers "other" and any value outside the named kinds.
                default:
                    kindString = AddinResources.PhoneTypeOther;
                    break;
            }
            // A business number "0123" prints as the business label followed by ": 0123". A custom
            // number prints only the custom label.
            if (kind != PhoneType.custom) {
                kindString += ": " + this.number;
            }
            return kindString;
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            PhoneNumber item = obj as PhoneNumber;
            if (System.Object.Equals(null, item)) {
                // A non-PhoneNumber object matches when its text equals this ToString. A custom
                // number's text is just its label, so a string equal to that label matches it.
                return String.Compare(obj.ToString(), this.ToString()) == 0;
            }
            // Both hash codes come from number followed by kind name, so equal number and kind
            // always compare equal.
            return this.GetHashCode() == item.GetHashCode();

        }

        public override int GetHashCode() {
            // Number "123" of kind mobile hashes the string "123mobile"; a null number contributes
            // nothing to the concatenation.
            return (number + kind.ToString()).GetHashCode();
        }
    }
}
