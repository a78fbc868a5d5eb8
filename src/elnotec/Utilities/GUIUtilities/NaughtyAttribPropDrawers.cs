/*
 * Declares two inspector attributes that only carry data: ShowIfInterfaceAttribute holds a type, a
 * tooltip and an optional range, and ValueTypeAttribute holds a label tag and a width.
 */
using System;
using UnityEngine;

namespace elnotec.Utilities.GUIUtilities
{
    public class ShowIfInterfaceAttribute : PropertyAttribute
    {
        public readonly System.Type type;
        public readonly string tooltip;
        public readonly float min;
        public readonly float max;

        public ShowIfInterfaceAttribute(System.Type type, string tooltip)
        {
            this.type = type;
            this.tooltip = tooltip;
        }

        /// <summary>
        /// The two-argument constructor leaves min and max at 0.
        /// </summary>
        public ShowIfInterfaceAttribute(System.Type type, string tooltip, float min, float max)
        {
            this.type = type;
            this.tooltip = tooltip;
            this.min = min;
            this.max = max;
        }

    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ValueTypeAttribute : PropertyAttribute
    {
        public string labeltag;
        public float width;

        /// <summary>
        /// Width defaults to 48 when not given, and the attribute is allowed on fields only.
        /// </summary>
        public ValueTypeAttribute(string labeltag, float width = 48)
        {
            this.labeltag = labeltag;
            this.width = width;
        }
    }

}
