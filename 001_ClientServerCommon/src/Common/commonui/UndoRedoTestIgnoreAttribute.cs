using System;

namespace ZenreVex.Common
{
    /// <summary>
    /// Member skipped by the undo/redo state checks.
    /// </summary>
    public class UndoRedoTestIgnoreAttribute : Attribute
    {
    }
}
