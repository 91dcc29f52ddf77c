/*
 * Holds one typed attribute of a metamodel element: name, value type, mandatory and inheritable
 * flags, a default value, a description and a current value. The Value setter reads Type at the
 * moment of assignment and converts the incoming object with Convert to string, double, bool or
 * int. When a conversion throws, it shows a modal error box and stores a fixed fallback instead.
 * Type is not consulted when Value is read, so changing Type later leaves an earlier value in its
 * old form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Each member selects one branch of the Value setter: str to string, integer to Int32, real to
    /// Double, logic to Boolean.
    /// </summary>
    public enum AttributeType { str, integer, real, logic };

    [Serializable]
    public class Attribute
    {
        private string _Name;
        private object _Value;
        private AttributeType _Type;
        private bool _Mandatory = false; // Обязательность 
        /// <summary>
        /// The constructor does not take this flag, so it stays false until the Inheritable setter
        /// is used.
        /// </summary>
        private bool _Inheritable = false;
        /// <summary>
        /// Stored exactly as passed; unlike Value, it never goes through the type conversion, so it
        /// may not match Type.
        /// </summary>
        private object _DefaultValue;
        private string _Description;

        /// <summary>
        /// _Value is left unset here, so Value returns null until first assigned; DefaultValue is
        /// not copied into it.
        /// </summary>
        public Attribute(string pName, AttributeType pType, bool pMandatory, object pDefaultValue, string pDescription)
        {
            _Name = pName;
            _Type = pType;
            _Mandatory = pMandatory;
            _DefaultValue = pDefaultValue;
            _Description = pDescription;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // An AttributeType value outside the four cases matches no branch and leaves
                // _Value unchanged.
                switch (_Type)
                {
                    case AttributeType.str:
                        try
                        {
                            // Convert.ToString turns null into an empty string, so a null input is
                            // stored as "" without reaching the catch.
                            _Value = Convert.ToString(value);
                        }
                        catch
                        {
                            // The setter reports a bad value only through this modal box and the
                            // fallback value, never by exception, so callers cannot tell a
                            // fallback from a real input.
                            MessageBox.Show("Введено некоректное значение строкового типа",
                                            "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _Value = "";
                        }
                        break;
                    case AttributeType.real:
                        try
                        {
                            // Strings are parsed with the current culture, so "1,5" and "1.5" read
                            // differently by locale; input such as "abc" throws and 0.1 is stored
                            // instead.
                            _Value = Convert.ToDouble(value);
                        }
                        catch
                        {
                            MessageBox.Show("Введено некоректное значение вещественного типа",
                                             "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _Value = 0.1;
                        }
                        break;
                    case AttributeType.logic:
                        try
                        {
                            // Strings must read "True" or "False" in any case; "1" as a string
                            // throws and false is stored, while the integer 1 converts to true.
                            _Value = Convert.ToBoolean(value);
                        }
                        catch
                        {
                            MessageBox.Show("Введено некоректное значение логического типа",
                                            "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _Value = false;
                        }
                        break;
                    case AttributeType.integer:
                        try
                        {
                            // A double rounds to the nearest even value (2.5 becomes 2), the
                            // string "2.5" throws and 0 is stored, and out-of-range numbers also
                            // fall back to 0.
                            _Value = Convert.ToInt32(value);
                        }
                        catch
                        {
                            MessageBox.Show("Введено некоректное значение целочисленного типа",
                                           "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _Value = 0;
                        }
                        break;
                }
            }
        }
        public AttributeType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public bool Mandatory
        {
            get { return _Mandatory; }
            set { _Mandatory = value; }
        }
        public bool Inheritable
        {
            get { return _Inheritable; }
            set { _Inheritable = value; }
        }
        public object DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }
}
