/*
 * Pairs an attribute with a comparison sign, a value and an error message text. It only stores
 * these values and performs no check itself. Inheritable is not a constructor argument and is set
 * only through its property.
 */
using System;
using System.Windows.Forms;

namespace MetaLanguage
{
    [Serializable]
    public class Constraint
    {
        private Attribute _Attribute;
        private object _Value;
        /// <summary>
        /// The constructor always overwrites this "=" default, so it never survives construction.
        /// </summary>
        private string _Sign = "=";
        private string _ErrorMessage = "";
        private bool _Inheritable = false;

        /// <summary>
        /// Keeps a reference to pAttribute rather than a copy, so later edits to that Attribute
        /// show through Attribute.
        /// </summary>
        public Constraint(Attribute pAttribute, string pSign, object pValue, string pErrorMessage)
        {
            _Attribute = pAttribute;
            _Sign = pSign;
            _Value = pValue;
            _ErrorMessage = pErrorMessage;
        }

        public Attribute Attribute
        {
            get { return _Attribute; }
            set { _Attribute = value; }
        }
        public string Sign
        {
            get { return _Sign; }
            set { _Sign = value; }
        }
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }
        public bool Inheritable
        {
            get { return _Inheritable; }
            set { _Inheritable = value; }
        }
    }
}
