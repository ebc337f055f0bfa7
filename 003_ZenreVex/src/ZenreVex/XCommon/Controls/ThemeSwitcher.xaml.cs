/*
 * Binds theme choices to the theme helper. Setting a primary or accent color, or turning IsLight
 * or IsDark on, first applies the change through a fresh ThemeSwitchHelper and then raises
 * PropertyChanged. The two colour lists are plain properties that carry the available choices.
 */
using System.Collections.Generic;
using Common;

namespace ZenreVex.Common
{
    public partial class ThemeSwitcherViewModel : ObservableObject
    {
	    /// <summary>
	    /// The setters of both lists raise no PropertyChanged, so a list replaced after binding is
	    /// not seen by the view.
	    /// </summary>
	    private List<string> availablePrimaryColors;
	    private List<string> availableAccentColors;
        private string selectedPrimaryColor;
        private string selectedAccentColor;
        private bool isLight;
        private bool isDark;

        public List<string> AvailablePrimaryColors
        {
            get
            {
                return availablePrimaryColors;
            }

            set
            {
                availablePrimaryColors = value;
            }
        }

        public List<string> AvailableAccentColors
        {
            get
            {
                return availableAccentColors;
            }

            set
            {
                availableAccentColors = value;
            }
        }

        public string SelectedPrimaryColor
        {
            get
            {
                return selectedPrimaryColor;
            }

            set
            {
                selectedPrimaryColor = value;
                // The theme is applied on every set, even when the value is unchanged and before
                // listeners are notified.
                new ThemeSwitchHelper().SwitchPrimary(value);
                RaisePropertyChanged("SelectedPrimaryColor");
            }
        }

        public string SelectedAccentColor
        {
            get
            {
                return selectedAccentColor;
            }

            set
            {
                selectedAccentColor = value;
                new ThemeSwitchHelper().SwitchAccent(value);

                RaisePropertyChanged("SelectedAccentColor");
            }
        }

        public bool IsLight
        {
            get
            {
                return isLight;
            }
            set
            {
                isLight = value;
                // Only a true value switches the theme, and light passes true to
                // SwitchWorkflowTheme. Setting false just stores the flag. IsLight and IsDark are
                // stored separately and are not kept opposite here.
                if (value == true)
                    new ThemeSwitchHelper().SwitchWorkflowTheme(true);

                RaisePropertyChanged("IsLight");
            }
        }

        public bool IsDark
        {
            get
            {
                return isDark;
            }
            set
            {
                isDark = value;
                // Dark passes false to SwitchWorkflowTheme.
                if (value == true)
                    new ThemeSwitchHelper().SwitchWorkflowTheme(false);

                RaisePropertyChanged("IsDark");
            }
        }
    }
}
