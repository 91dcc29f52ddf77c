/*
 * Marks a property with another property's name and a value string; the constructor stores both
 * unchanged, and the two getters expose them read-only.
 */
using System;
using MindFusion.Diagramming;
using System.Windows.Forms;


using System.Windows.Forms.Design;

namespace MetaLanguage
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    internal class DynamicPropertyFilterAttribute : System.Attribute
    {
        string _propertyName;
        string _showOn;

        public string PropertyName { get { return _propertyName; } }
        public string ShowOn { get { return _showOn; } }

        public DynamicPropertyFilterAttribute(string propName, string value)
        {
            _propertyName = propName;
            _showOn = value;
        }
    }

}
