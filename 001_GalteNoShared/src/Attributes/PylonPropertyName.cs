/*
 * Attribute allowed only on properties; it carries one external field name for the property it
 * marks.
 */
using System;

namespace GalteNo.Shared.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PylonPropertyName : Attribute
    {
        protected string _valueName { get; set; }

        public string ValueName
        {
            get
            {
                return _valueName;
            }
            set
            {
                _valueName = value;
            }
        }

        /// <summary>
        /// The name is stored unchecked, so null or empty is accepted.
        /// </summary>
        public PylonPropertyName(string propertyName)
        {
            ValueName = propertyName;
        }
    }
}
