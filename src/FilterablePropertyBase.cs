using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MetaLanguage
{
    /// <summary>
    /// Base of the classes shown in the editor's PropertyGrid. The grid gets the type's own
    /// properties less those marked with DynamicPropertyFilterAttribute whose named property does
    /// not currently hold the ShowOn value; e.g. [DynamicPropertyFilter("Type", "Association")]
    /// shows a property only while Type is Association. Holds no state, so derived classes stay
    /// serializable with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class FilterablePropertyBase : ICustomTypeDescriptor
    {
        /// <summary>
        /// Filters the properties of this object. The controlling property is read from the
        /// unfiltered set, so it may itself be hidden from the grid; its value is compared by
        /// ToString(), which for an enum is the member name.
        /// </summary>
        private PropertyDescriptorCollection GetFilteredProperties(System.Attribute[] attributes)
        {
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(this, true);
            PropertyDescriptorCollection properties = attributes == null
                ? all
                : TypeDescriptor.GetProperties(this, attributes, true);
            List<PropertyDescriptor> shown = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor property in properties)
            {
                bool show = true;
                foreach (System.Attribute attribute in property.Attributes)
                {
                    DynamicPropertyFilterAttribute filter = attribute as DynamicPropertyFilterAttribute;
                    if (filter == null)
                        continue;

                    PropertyDescriptor controlling = all[filter.PropertyName];
                    object value = controlling != null ? controlling.GetValue(this) : null;
                    if (value == null || value.ToString() != filter.ShowOn)
                        show = false;
                }
                if (show)
                    shown.Add(property);
            }
            return new PropertyDescriptorCollection(shown.ToArray());
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return GetFilteredProperties(null);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(System.Attribute[] attributes)
        {
            return GetFilteredProperties(attributes);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
