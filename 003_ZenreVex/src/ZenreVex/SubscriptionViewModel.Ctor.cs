namespace ZenreVex
{
    using System;
    using ClientServerCommon;

    public partial class SubscriptionViewModel
    {
        /// <summary>The plan as the server's answers (LicenseProvider) state it.</summary>
        public SubscriptionViewModel()
        {
            InitCommands();

            TrialInfo trialInfo = LicenseProvider.TrialInfoAnswer?.TrialInfo(LicenseProvider.Decryptor);
            SetPlanTitles(LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(LicenseProvider.Decryptor),
                trialInfo != null && trialInfo.IsActive ? trialInfo.DateEnds : DateTime.MinValue);
        }
    }
}
