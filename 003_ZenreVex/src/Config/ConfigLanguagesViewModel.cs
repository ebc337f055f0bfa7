/*
 * Moves the language choice between a ConfigLanguage model and the bindable Language property.
 * SetModel copies the effective language in while isSettingModel is raised, so the setter skips
 * its side effects. A user change through the setter shows a restart notice and saves at once.
 * GetModel stores null when the chosen language equals the default.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    public class ConfigLanguagesViewModel : ConfigViewModelBase<ConfigLanguage>
    {
        private bool isSettingModel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigLanguagesViewModel(ConfigLanguage model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ConfigLanguage model)
        {
            // The flag must wrap the assignment; without it, loading a model would show the
            // restart dialog and save.
            isSettingModel = true;
            Language = model.CustomLanguage ?? LanguageHelper.GetDefaultLanguage();
            isSettingModel = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ConfigLanguage GetModel(ConfigLanguage model)
        {
            // Example: if the default is English and the user picks English, CustomLanguage
            // becomes null; picking Русский stores that value explicitly.
            if (Language == LanguageHelper.GetDefaultLanguage())
                model.CustomLanguage = null;
            else
                model.CustomLanguage = Language;

            return model;
        }

        /// <summary>
        /// Builds a new list on each read, offering exactly two languages.
        /// </summary>
        public List<Languages> AvailableLanguages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return new List<Languages> {Languages.English,Languages.Русский}; }
        }

        private Languages language;
        public Languages Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return language; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (language == value)
                    return;
                language = value;
                RaisePropertyChanged(nameof(Language));
                if (isSettingModel)
                    return;
                Workflow.Get<IMessageDialogService>().ShowOkDialog("Restart application to apply language");
                // The field is already updated here, so the model that GetModel() produces and
                // saves holds the new choice.
                GetModel().Save();
            }
        }
    }
}
