using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Marks an inspector field shown only while the named bool field is true.
    /// </summary>
    public class ConditionalHideAttribute : PropertyAttribute
    {
        public readonly string m_conditionalField;
        public readonly bool m_hideInInspector;

        public ConditionalHideAttribute(string conditionalField, bool hideInInspector)
        {
            m_conditionalField = conditionalField;
            m_hideInInspector = hideInInspector;
        }
    }
}
