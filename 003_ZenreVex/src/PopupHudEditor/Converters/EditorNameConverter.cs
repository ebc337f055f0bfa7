/*
 * Maps an editor view model to its localized display name for binding: a popup editor gives the
 * popup editor string, a HUD editor gives the HUD editor string.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.PopupHudEditor 
{
    public class EditorNameConverter : MarkupConverter 
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            if (value is PopupEditorViewModel) 
            {
                return Properties.PopupHudEditor.PopupEditor;
            }

            if (value is HudEditorViewModel) 
            {
                return Properties.PopupHudEditor.HudEditor;
            }

            // Null passes through as null so an empty binding shows nothing, while any other type
            // throws NotSupportedException.
            if (value == null) 
            {
                return null;
            }

            throw new NotSupportedException();
        }
    }
}
