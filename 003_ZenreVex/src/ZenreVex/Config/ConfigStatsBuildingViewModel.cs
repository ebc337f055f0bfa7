/*
 * Copies the single AutoHeroIsFishOr1RegLeft flag from the ConfigStatsBuilding model into a
 * bindable property in SetModel and back in GetModel, raising a change notification whenever the
 * property is set.
 */
namespace ZenreVex.Config
{
    public class ConfigStatsBuildingViewModel : ConfigViewModelBase<ConfigStatsBuilding>
    {
        public ConfigStatsBuildingViewModel(ConfigStatsBuilding model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigStatsBuilding model)
        {
            AutoHeroIsFishOr1RegLeft = model.AutoHeroIsFishOr1RegLeft;
        }

        public override ConfigStatsBuilding GetModel(ConfigStatsBuilding model)
        {
            // GetModel changes and returns the model it is given instead of creating one.
            model.AutoHeroIsFishOr1RegLeft = AutoHeroIsFishOr1RegLeft;

            return model;
        }

        private bool autoHeroIsFishOr1RegLeft;

        public bool AutoHeroIsFishOr1RegLeft
        {
            get { return autoHeroIsFishOr1RegLeft; }
            set
            {
                autoHeroIsFishOr1RegLeft = value;
                RaisePropertyChanged("AutoHeroIsFishOr1RegLeft");
            }
        }
    }
}
