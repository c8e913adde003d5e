/*
 * Inspector attribute carrying list display options: element header text, HeaderZeroIndex and
 * single-line elements. Setters are protected, so only subclasses change them after construction.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
    public class ReorderableAttribute : PropertyAttribute
    {
        public string ElementHeader { get; protected set; }
        public bool HeaderZeroIndex { get; protected set; }
        public bool ElementSingleLine { get; protected set; }

        public ReorderableAttribute()
        {
            ElementHeader = string.Empty;
            HeaderZeroIndex = false;
            ElementSingleLine = false;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one makes HeaderZeroIndex default to true.
        /// </summary>
        public ReorderableAttribute(string headerString, bool isZeroIndex = true, bool isSingleLine = false)
        {
            ElementHeader = headerString;
            HeaderZeroIndex = isZeroIndex;
            ElementSingleLine = isSingleLine;
        }
    }
}
