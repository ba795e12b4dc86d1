using System;

namespace Cross
{
    /// <summary>
    /// A string label on an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumLabelAttribute : Attribute
    {
        public EnumLabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }
    }
}
