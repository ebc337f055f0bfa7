/*
 * Mirrors a GameType into bindable flags and range view models: SetModel copies the model's values
 * in, and GetModel writes them back into the given instance and returns it. IsNoLimit, IsLimit,
 * IsPotLimit and IsNoLimitOrPotLimit act as one radio group, and IsCash and IsTourney act as
 * another. Setting one of them true sets the others false through their setters, so each of those
 * also raises its own change notification. Setting a flag false clears nothing.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
	public class GameTypeViewModel : ViewModelBase<GameType>
	{
		public GameTypeViewModel(GameType model, bool setModel = true, object parent = null) : base(model, setModel, parent)
		{
		}

		/// <summary>
		/// Assignment order decides conflicts in the model. IsNoLimitOrPotLimit is set last among
		/// the limit flags, so a model with IsNoLimit and IsNoLimitOrPotLimit both true ends with
		/// only IsNoLimitOrPotLimit true. Likewise IsTourney wins over IsCash.
		/// </summary>
		public override void SetModel(GameType model)
		{
			IsNoLimit = model.IsNoLimit;
			IsLimit = model.IsLimit;
			IsPotLimit = model.IsPotLimit;
			IsNoLimitOrPotLimit = model.IsNoLimitOrPotLimit;

			IsCash = model.IsCash;
			IsTourney = model.IsTourney;
			IsZoom = model.IsZoom;
			IsCap = model.IsCap;
			// Player counts are built with IsRightInfinityPossible off, while BBAmountRange keeps
			// the RangeViewModel default.
			PlayersInHandRange = new RangeViewModel(model.PlayersInHandRange) {IsRightInfinityPossible = false};
			BBAmountRange = new RangeViewModel(model.BBAmountRange);
		}

		/// <summary>
		/// Dereferences both range view models, so SetModel must have assigned them before this is
		/// called.
		/// </summary>
		public override GameType GetModel(GameType model)
		{
			model.IsNoLimit = IsNoLimit;
			model.IsLimit = IsLimit;
			model.IsPotLimit = IsPotLimit;

			model.IsCash = IsCash;
			model.IsTourney = IsTourney;
			model.IsZoom = IsZoom;
			model.IsCap = IsCap;
			model.PlayersInHandRange = PlayersInHandRange.GetModel();
			model.BBAmountRange = BBAmountRange.GetModel();
			model.IsNoLimitOrPotLimit = IsNoLimitOrPotLimit;
			return model;
		}

		#region Poker limit type

		private bool _isNoLimit;

		public bool IsNoLimit
		{
			get { return _isNoLimit; }
			set
			{
				_isNoLimit = value;
				// Only a true value cascades; the cleared setters receive false, which stops the
				// chain instead of recursing back here.
				if (value)
				{
					IsPotLimit = false;
					IsLimit = false;
					IsNoLimitOrPotLimit = false;
				}
				RaisePropertyChanged("IsNoLimit");
			}
		}

		private bool _isLimit;

		public bool IsLimit
		{
			get { return _isLimit; }
			set
			{
				_isLimit = value;
				if (value)
				{
					IsPotLimit = false;
					IsNoLimit = false;
					IsNoLimitOrPotLimit = false;
				}
				RaisePropertyChanged("IsLimit");
			}
		}


		private bool _isPotLimit;

		public bool IsPotLimit
		{
			get { return _isPotLimit; }
			set
			{
				_isPotLimit = value;
				if (value)
				{
					IsLimit = false;
					IsNoLimit = false;
					IsNoLimitOrPotLimit = false;
				}
				RaisePropertyChanged("IsPotLimit");
			}
		}

		#endregion

		#region Poker game type

		private bool _isCash;

		public bool IsCash
		{
			get { return _isCash; }
			set
			{
				_isCash = value;
				if (value)
					IsTourney = false;
				RaisePropertyChanged("IsCash");
			}
		}

		private bool _isTourney;

		public bool IsTourney
		{
			get { return _isTourney; }
			set
			{
				_isTourney = value;
				if (value)
					IsCash = false;
				RaisePropertyChanged("IsTourney");
			}
		}

		/// <summary>
		/// Independent of the cash/tourney pair; any combination with it is kept.
		/// </summary>
		private bool _isZoom;

		public bool IsZoom
		{
			get { return _isZoom; }
			set
			{
				_isZoom = value;
				RaisePropertyChanged("IsZoom");
			}
		}

		#endregion

		#region Poker table type

		private bool _isCap;

		public bool IsCap
		{
			get { return _isCap; }
			set
			{
				_isCap = value;
				RaisePropertyChanged("IsCap");
			}
		}

		#endregion

		#region Player in hand

		private RangeViewModel _playersInHandRange;

		public RangeViewModel PlayersInHandRange
		{
			get { return _playersInHandRange; }
			set
			{
				_playersInHandRange = value;
				RaisePropertyChanged("PlayersInHandRange");
			}
		}

		private RangeViewModel _bbAmountRange;

		public RangeViewModel BBAmountRange
		{
			get { return _bbAmountRange; }
			set
			{
				_bbAmountRange = value;
				RaisePropertyChanged("BBAmountRange");
			}
		}

		#endregion

		private bool _isNoLimitOrPotLimit;

		public bool IsNoLimitOrPotLimit
		{
			get { return _isNoLimitOrPotLimit; }
			set
			{
				_isNoLimitOrPotLimit = value;
				if (value)
				{
					IsPotLimit = false;
					IsLimit = false;
					IsNoLimit = false;
				}
				RaisePropertyChanged("IsNoLimitOrPotLimit");
			}
		}
	}
}
