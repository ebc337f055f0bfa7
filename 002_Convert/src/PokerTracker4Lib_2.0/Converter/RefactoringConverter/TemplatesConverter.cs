/*
 * Converts old theme objects into generic Template wrappers that keep the source's Id, Name and
 * IsBase. ConvertFonts reads the old .font files from Config/Fonts through the XML service,
 * converts each with ConvertFont and writes the result through SaveLoadObjectProto into the
 * directory resolved for Template<FontOptions>. The two color converters turn a ThemeColor's
 * single Color into either a cell background or a border brush.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using ConvertFrom2_0Lib.Old;
using ZenreVex.Common;
using ZenreVex.Model;
using FontOptions = ZenreVex.Common.FontOptions;

namespace ConvertFrom2_0Lib
{
    public class TemplatesConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertFonts()
        {
            RefactoredObjectConverter.ConvertAll<ThemeFont>(Path.Combine(Environment.CurrentDirectory, "Config", "Fonts"), ".font",
                        font =>
                        {
                            var template = ConvertFont(font);
                            new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<Template<FontOptions>>(), template.GetFileName()), template);
                        }, iSaveLoadObjectService: new SaveLoadObjectXML());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Template<FontOptions> ConvertFont(ThemeFont oldFont)
        {
            // Only foreground, size, bold and underline are carried over; any other FontOptions
            // members keep their defaults.
            return new Template<FontOptions>(new FontOptions()
            {
                Foreground = oldFont.Foreground,
                FontSize = oldFont.FontSize,
                IsBold = oldFont.IsBold,
                IsUnderlined = oldFont.IsUnderlined,
            })
            {
                Id = oldFont.Id,
                Name = oldFont.Name,
                IsBase = oldFont.IsBase
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Template<CellBackground> ConvertColorThemeToBackground(ThemeColor colorTemplate)
        {
            // Both color converters copy the same Id, so converting one color both ways yields two
            // templates with equal Id.
            return new Template<CellBackground>(new CellBackground()
            {
                Background = colorTemplate.Color,
            })
            {
                Id = colorTemplate.Id,
                IsBase = colorTemplate.IsBase,
                Name = colorTemplate.Name,
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Template<BorderOptions> ConvertColorThemeToTemplatedBorder(ThemeColor colorTemplate)
        {
            return new Template<BorderOptions>(new BorderOptions()
            {
                Brush = colorTemplate.Color
            })
            {
                Id = colorTemplate.Id,
                Name = colorTemplate.Name,
                IsBase = colorTemplate.IsBase,
            };
        }
    }
}
