/*
 * Holds one imported property: its name, whether its input was marked default, and a value that is
 * either a single object or a list built item by item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Obviria.FrameworkCore;

namespace Torritix.Obviria.Configuration.Transform
{
    sealed class PropertyItem : ImportItem
    {
        private bool _IsValueSet;
        private object _Value;

        public String Name { get; private set; }
        public object Value
        {
            get
            {
                var list = _Value as List<object>;
                return list == null ? _Value : list.ToArray();
            }
        }
        public override bool IsValid => _IsValueSet;
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Any non-blank default attribute marks the item as default, while null, empty or
        /// whitespace does not.
        /// </summary>
        public PropertyItem(String name, String defaultAttribute)
        {
            Name = name;
            IsDefault = !String.IsNullOrWhiteSpace(defaultAttribute);
        }

        public void SetValue(object value)
        {
            _Value = value;
            _IsValueSet = true;
        }

        /// <summary>
        /// The first call replaces any single stored value with a new list, and later calls append
        /// to it. The Value getter returns that list as a new object array, and IsValid stays false
        /// until some value is stored.
        /// </summary>
        public void AddValue(object value)
        {
            var list = _Value as List<object>;
            if (list == null)
            {
                _Value = list = new List<object>();
            }
            list.Add(value);
            _IsValueSet = true;
        }
    }
}
