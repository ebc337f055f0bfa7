/*
 * Turns a subscription record and a trial end date into bindable state: flags for an active or
 * expired subscription and trial, whole days left, and text for the cash and tournament limits a
 * plan allows. SetPlanTitles computes all of it in one pass, and a subscription record takes
 * priority over the trial. Every property setter raises a change notification, so bound views
 * refresh as each value is assigned. Three commands open web pages for changing, extending or
 * buying a plan, and each is enabled from the flags SetPlanTitles leaves behind.
 */
namespace ZenreVex
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using global::Common;
    using ClientServerCommon;
    using Gurock.SmartInspect;
    using ZenreVex.Common;

    #endregion

    /// <summary>
    /// Contains trial days, subscription days and plan limits.
    /// </summary>
    public partial class SubscriptionViewModel : ObservableObject
    {
        #region Private Fields

        /// <summary>
        /// Backing fields for the bound properties below; each setter writes its field and notifies
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        private int _daysSubscriptionLeft;
        private int _daysTrialLeft;
        private bool _isTrialActive;
        private bool _isTrialExpired;
        private bool _isSubscriptionActive;
        private bool _isSubscriptionExpired;
        private bool _isSubscriptionPurchasedOnce;
        private string _nLMaxLimitString;
        private string _limMaxLimitString;
        private string _tourneyMaxLimitString;
        private bool _isAllLimitsAvailable;

        #endregion

        #region Public Properties

        public int DaysSubscriptionLeft
        {
            get
            {
                return _daysSubscriptionLeft;
            }
            set
            {
                _daysSubscriptionLeft = value;
                RaisePropertyChanged("DaysSubscriptionLeft");
            }
        }

        public int DaysTrialLeft
        {
            get
            {
                return _daysTrialLeft;
            }
            set
            {
                _daysTrialLeft = value;
                RaisePropertyChanged("DaysTrialLeft");
            }
        }

        public bool IsTrialActive
        {
            get
            {
                return _isTrialActive;
            }
            set
            {
                _isTrialActive = value;
                RaisePropertyChanged("IsTrialActive");
            }
        }

        public bool IsTrialExpired
        {
            get
            {
                return _isTrialExpired;
            }
            set
            {
                _isTrialExpired = value;
                RaisePropertyChanged("IsTrialExpired");
            }
        }

        public bool IsSubscriptionActive
        {
            get
            {
                return _isSubscriptionActive;
            }
            set
            {
                _isSubscriptionActive = value;
                RaisePropertyChanged("IsSubscriptionActive");
            }
        }

        public bool IsSubscriptionExpired
        {
            get
            {
                return _isSubscriptionExpired;
            }
            set
            {
                _isSubscriptionExpired = value;
                RaisePropertyChanged("IsSubscriptionExpired");
            }
        }

        public bool IsSubscriptionPurchasedOnce
        {
            get
            {
                return _isSubscriptionPurchasedOnce;
            }
            set
            {
                _isSubscriptionPurchasedOnce = value;
                RaisePropertyChanged("IsSubscriptionPurchasedOnce");
            }
        }

        public string NLMaxLimitString
        {
            get
            {
                return _nLMaxLimitString;
            }
            set
            {
                _nLMaxLimitString = value;
                RaisePropertyChanged("NLMaxLimitString");
            }
        }

        public string LimMaxLimitString
        {
            get
            {
                return _limMaxLimitString;
            }
            set
            {
                _limMaxLimitString = value;
                RaisePropertyChanged("LimMaxLimitString");
            }
        }

        public string TourneyMaxLimitString
        {
            get
            {
                return _tourneyMaxLimitString;
            }
            set
            {
                _tourneyMaxLimitString = value;
                RaisePropertyChanged("TourneyMaxLimitString");
            }
        }

        public bool IsAllLimitsAvailable
        {
            get
            {
                return _isAllLimitsAvailable;
            }
            set
            {
                _isAllLimitsAvailable = value;
                RaisePropertyChanged("IsAllLimitsAvailable");
            }
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPlanTitles(SubscriptionInfo subscriptionInfoStatus, DateTime trialDateEnds)
        {
            // A null record counts as neither active nor expired, so IsSubscriptionPurchasedOnce
            // ends up false; an end date exactly equal to now still counts as active.
            IsSubscriptionActive = subscriptionInfoStatus != null && subscriptionInfoStatus.DateEnds >= DateTime.Now;
            IsSubscriptionExpired = IsSubscriptionActive == false && subscriptionInfoStatus != null && subscriptionInfoStatus.DateEnds < DateTime.Now;
            IsSubscriptionPurchasedOnce = IsSubscriptionActive == true || IsSubscriptionExpired == true;
            // Truncated remaining days plus one, so any part of a day counts as a full day: 2.5
            // days left gives (int)2.5 + 1 = 3, and 0.2 days gives 1.
            DaysSubscriptionLeft = IsSubscriptionActive == false ? 0 : (int)(subscriptionInfoStatus.DateEnds - DateTime.Now).TotalDays + 1;

            IsTrialActive = trialDateEnds >= DateTime.Now;
            IsTrialExpired = IsTrialActive == false;
            // Same rounding as for the subscription: a trial ending in 6.9 days shows 7 days left.
            DaysTrialLeft = IsTrialActive == false ? 0 : (int)(trialDateEnds - DateTime.Now).TotalDays + 1;

            // A subscription record, current or lapsed, decides the limits before the trial is
            // looked at, so an expired subscription shows its own limits even while the trial is
            // still active.
            if(IsSubscriptionActive == true || IsSubscriptionExpired == true)
            {
                // int.MaxValue as the cash limit means every limit is open; the method returns
                // here and leaves the three limit strings as they were.
                if(subscriptionInfoStatus.NlCashMaxBb == int.MaxValue)
                {
                    IsAllLimitsAvailable = true;
                    return;
                }

                // An NlCashMaxBb of 25 gives "NL25".
                NLMaxLimitString = "NL" + subscriptionInfoStatus.NlCashMaxBb;
                // The two stakes come from LimCashMaxBb doubled, then divided by 200 and by 100: a
                // value of 100 gives 1 and 2, shown as "Lim 1/2". Math.Round to two places uses
                // round-half-to-even by default.
                LimMaxLimitString = $"Lim {Math.Round(subscriptionInfoStatus.LimCashMaxBb * 2d / 200d, 2)}/{Math.Round(subscriptionInfoStatus.LimCashMaxBb * 2d / 100d, 2)}";
                // MaxBuyIn is divided by 100 for display, so 900 becomes "9$ tournaments".
                TourneyMaxLimitString = $"{Math.Round(subscriptionInfoStatus.MaxBuyIn / 100d, 2)}$ tournaments";
                return;
            }

            // Reached only when there is no subscription record; an active trial unlocks every
            // limit.
            if(IsTrialActive == true)
            {
                IsAllLimitsAvailable = true;
                return;
            }

            // With no subscription record and no active trial, fixed entry-level limits are shown.
            NLMaxLimitString = "NL25";
            LimMaxLimitString = "Lim 1/2";
            TourneyMaxLimitString = "9$ tournaments";
        }

        /// <summary>
        /// Each command pairs an action that opens a page with a predicate over the subscription
        /// flags; the three command properties stay null until this runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCommands()
        {
            {
                ChangePlanCommand = new RelayCommand(ChangePlanExecute, ChangePlanCanExecute);
                AddDaysCommand = new RelayCommand(AddDaysExecute, AddDaysCanExecute);
                PurchaseCommand = new RelayCommand(PurchaseExecute, PurchaseCanExecute);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangePlanExecute()
        {
            // Any exception while starting the process is logged as a warning and swallowed, so a
            // failed click shows nothing to the user.
            try
            {
                Process.Start("explorer.exe", LicenseProvider.LicenseInfoAnswer.ChangeSubscriptionPlanUrl);
            }
            catch(Exception nEx)
            {
                LogSessions.Main.LogExceptionUnique("in SubscriptionViewModel", nEx, null, Level.Warning);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDaysExecute()
        {
            try
            {
                // Same pattern as ChangePlanExecute, but with the extend-subscription URL from the
                // license answer.
                Process.Start("explorer.exe", LicenseProvider.LicenseInfoAnswer.ExtendSubscriptionUrl);
            }
            catch(Exception nEx)
            {
                LogSessions.Main.LogExceptionUnique("in SubscriptionViewModel", nEx, null, Level.Warning);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PurchaseExecute()
        {
            try
            {
                // Unlike the other two actions, this one takes its URL from the trial answer, not
                // the license answer.
                Process.Start("explorer.exe", LicenseProvider.TrialInfoAnswer.PurchaseUrl);
            }
            catch(Exception nEx)
            {
                LogSessions.Main.LogExceptionUnique("in SubscriptionViewModel", nEx, null, Level.Warning);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ChangePlanCanExecute()
        {
            // Changing a plan needs a subscription whose end date has not yet passed.
            return IsSubscriptionActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddDaysCanExecute()
        {
            // Adding days is offered for any subscription record, current or lapsed.
            return IsSubscriptionActive || IsSubscriptionExpired;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PurchaseCanExecute()
        {
            // Purchase is offered only when the last SetPlanTitles call saw no subscription record
            // at all.
            return !IsSubscriptionPurchasedOnce;
        }

        #endregion

        #region ICommand Interface Members

        public ICommand ChangePlanCommand { get; set; }
        public ICommand AddDaysCommand { get; set; }
        public ICommand PurchaseCommand { get; set; }

        #endregion
    }
}
