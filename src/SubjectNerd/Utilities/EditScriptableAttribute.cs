/*
 * An empty property attribute that marks a field without carrying data.
 */
using UnityEngine;

namespace SubjectNerd.Utilities
{
    public class EditScriptableAttribute : PropertyAttribute
    {
    }
}
