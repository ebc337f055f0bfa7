/*
 * Holds the editable state of one hand-strength filter cell: six groups of selectable flags (hand
 * values on flop, turn and river, and flop, turn and river board types), bracket counts and a
 * leading negation. SetModel turns the model's bit masks into flag view models, and GetModel folds
 * the selected flags back into those masks. Toggling a flag or setting a bracket count makes
 * UpdateText rebuild a Paragraph of the selected flags and store it as XAML in FormattedText.
 * Bracket and negation changes are recorded in the undo/redo manager.
 */
namespace ZenreVex.FilterEditor
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Markup;

	using global::Common;
	using static global::Common.Workflow;
	using ZenreVex.Common;
	using ZenreVex.Common.UndoRedo.Zenmenia;
	using ZenreVex.Model;
	using ZenreVex.Properties;

	/// <summary>
	///     I <see cref="ViewModelBase{HandStrengthCardCell}" />
	/// </summary>
	public partial class HandStrengthCardCellViewModel : ViewModelBase<HandStrengthCardCell>, ISelectable
	{
		/// <summary>
		/// Colour string in hex RGB notation; as a static field that is not readonly, it is shared
		/// by every cell.
		/// </summary>
		public static string ScopesForegroundBrush = "#1AA3C3";

		#region Fields

		private HandStrengthCardViewModel parent;

		private readonly UndoRedoManager undoRedoManager;
		/// <summary>
		/// While true, UpdateText returns at once, so SetModel can fill all six groups without
		/// rebuilding the text for each flag.
		/// </summary>
		private bool emptyLoading;
		private Paragraph paragraph;
		private string formattedText;
		private bool isSelected;
		private bool isEmpty;
		private int leftScopesCount;
		private int rightScopesCount;
		private bool startsWithNot;

		/// <summary>
		/// Each dictionary maps an enum value to the flag shown for it; GetModel ORs that key into
		/// the matching model mask when the flag is selected.
		/// </summary>
		private Dictionary<HandValues, HandStrengthFlagViewModel> flopHandValues;
		private Dictionary<HandValues, HandStrengthFlagViewModel> turnHandValues;
		private Dictionary<HandValues, HandStrengthFlagViewModel> riverHandValues;
		private Dictionary<FlopBoard, HandStrengthFlagViewModel> flopBoardFlags;
		private Dictionary<TurnBoard, HandStrengthFlagViewModel> turnBoardFlags;
		private Dictionary<RiverBoard, HandStrengthFlagViewModel> riverBoardFlags;

		#endregion Fields

		#region Properties

		/// <summary>
		///     Родительская карта
		/// </summary>
		public HandStrengthCardViewModel ParentCard
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		/// <summary>
		///     Устанавливает модель
		/// </summary>
		/// <param name="model">Модель</param>
		public override void SetModel(HandStrengthCardCell model)
		{
			this.emptyLoading = true;

			// A flag starts selected when its value shares any bit with the model's mask, and with
			// a null model every flag starts cleared. A value equal to zero never shares a bit, so
			// it always starts cleared. The dictionaries must not already hold these keys, since
			// Dictionary.Add throws on a duplicate.
			foreach (HandValues item in EnumHelper.GetValues<HandValues>())
			{
				string description = this.GetDescription(item);
				this.FlopHandValues.Add(item, this.CreateHandValueViewModel(model != null && (item & model.FlopHandValueMask) != 0, description));
				this.TurnHandValues.Add(item, this.CreateHandValueViewModel(model != null && (item & model.TurnHandValueMask) != 0, description));
				this.RiverHandValues.Add(item, this.CreateHandValueViewModel(model != null && (item & model.RiverHandValueMask) != 0, description));
			}

			foreach (var item in EnumHelper.GetValues<FlopBoard>())
			{
				this.FlopBoardFlags.Add(item, this.CreateHandValueViewModel(model != null && (item & model.FlopBoardMask) != 0, this.GetDescription(item)));
			}

			foreach (var item in EnumHelper.GetValues<TurnBoard>())
			{
				this.TurnBoardFlags.Add(item, this.CreateHandValueViewModel(model != null && (item & model.TurnBoardMask) != 0, this.GetDescription(item)));
			}

			foreach (var item in EnumHelper.GetValues<RiverBoard>())
			{
				this.RiverBoardFlags.Add(item, this.CreateHandValueViewModel(model != null && (item & model.RiverBoardMask) != 0, this.GetDescription(item)));
			}

			this.emptyLoading = false;
			// Runs only after emptyLoading is cleared; otherwise it would return early and leave
			// the text and IsEmpty unset.
			this.UpdateText();
		}

		/// <summary>
		/// Возвращает описания аргумента
		/// </summary>
		/// <param name="value">Значение перечисления</param>
		/// <returns>Описание из ресурсов</returns>
		private string GetDescription(object value)
		{
			// Looks up the enum value's name in the HandStrengths resources; GetString yields null
			// when no entry has that name, and the flag's title is then null.
			return HandStrengths.ResourceManager.GetString(value.ToString());
		}

		/// <summary>
		///     Записывает состояние ViewModel в модель
		/// </summary>
		/// <param name="model">Модель</param>
		/// <returns>Модель</returns>
		public override HandStrengthCardCell GetModel(HandStrengthCardCell model)
		{
			// Each mask is reset before the selected keys are ORed in, so flags cleared since the
			// last save drop out. Example: with only keys A and B selected, FlopHandValueMask ends
			// as A | B. The passed model is changed in place and returned.
			model.FlopHandValueMask = HandValues.None;
			FlopHandValues.Where(x => x.Value.IsSelected).ForEach(x => model.FlopHandValueMask |= x.Key);

			model.TurnHandValueMask = HandValues.None;
			TurnHandValues.Where(x => x.Value.IsSelected).ForEach(x => model.TurnHandValueMask |= x.Key);

			model.RiverHandValueMask = HandValues.None;
			RiverHandValues.Where(x => x.Value.IsSelected).ForEach(x => model.RiverHandValueMask |= x.Key);

			model.FlopBoardMask = FlopBoard.None;
			FlopBoardFlags.Where(x => x.Value.IsSelected).ForEach(x => model.FlopBoardMask |= x.Key);

			model.TurnBoardMask = TurnBoard.None;
			TurnBoardFlags.Where(x => x.Value.IsSelected).ForEach(x => model.TurnBoardMask |= x.Key);

			model.RiverBoardMask = RiverBoard.None;
			RiverBoardFlags.Where(x => x.Value.IsSelected).ForEach(x => model.RiverBoardMask |= x.Key);

			return model;
		}

		/// <summary>
		///     Тект параграфа
		/// </summary>
		public Paragraph Paragraph
		{
			get { return this.paragraph; }
			set
			{
				this.paragraph = value;
			    this.RaisePropertyChanged(nameof(this.Paragraph));
			}
		}

		/// <summary>
		///     Тескт в формате Xaml
		/// </summary>
		public string FormattedText
		{
			get { return this.formattedText; }
			set
			{
				this.formattedText = value;
			    this.RaisePropertyChanged(nameof(this.FormattedText));
			}
		}

		/// <summary>
		///     Выделена ли ячейка
		/// </summary>
		public bool IsSelected
		{
			get => this.isSelected;
		    set
			{
				// The event is published only on a real change, but PropertyChanged is raised
				// every time.
				bool changed = this.isSelected != value;

				this.isSelected = value;

				if (changed)
				{
					EventAggregator.GetEvent<HandStrengthCellIsSelectedChanged>().Publish(this);
				}

				this.RaisePropertyChanged(nameof(this.IsSelected));
			}
		}

		/// <summary>
		/// Ячейка пустая
		/// </summary>
		public bool IsEmpty
		{
			get => this.isEmpty;
		    set
			{
				// Assigning the current value only raises PropertyChanged again; the aggregator
				// event fires only when the value flips.
				if (this.isEmpty == value)
				{
					this.RaisePropertyChanged(nameof(this.IsEmpty));
					return;
				}

				this.isEmpty = value;

				EventAggregator.GetEvent<HandStrengthCellIsEmptyChanged>().Publish(this);

				this.RaisePropertyChanged(nameof(this.IsEmpty));
			}
		}

		/// <summary>
		/// Число левых скобочек
		/// </summary>
		public int LeftScopesCount
		{
			get => this.leftScopesCount;
		    set
			{
				this.leftScopesCount = value;
				this.UpdateText();
				this.RaisePropertyChanged(nameof(this.LeftScopesCount));
			}
		}

		/// <summary>
		/// Число правых скобочек
		/// </summary>
		public int RightScopesCount
		{
			get => this.rightScopesCount;
		    set
			{
				this.rightScopesCount = value;
				this.UpdateText();
				this.RaisePropertyChanged(nameof(this.RightScopesCount));
			}
		}

		/// <summary>
		/// Начинается ли ячейка с "не"
		/// </summary>
		public bool StartsWithNot
		{
			get => this.startsWithNot;
		    set
			{
				// Unlike the bracket counts, this setter does not rebuild the text.
				this.startsWithNot = value;
				this.RaisePropertyChanged(nameof(this.StartsWithNot));
			}
		}

		/// <summary>
		/// Выбранные ручки на флопе
		/// </summary>
		public Dictionary<HandValues, HandStrengthFlagViewModel> FlopHandValues
		{
			get => this.flopHandValues;
		    set => this.flopHandValues = value;
		}

		/// <summary>
		/// Выбранные ручки на терне
		/// </summary>
		public Dictionary<HandValues, HandStrengthFlagViewModel> TurnHandValues
		{
			get => this.turnHandValues;
		    set => this.turnHandValues = value;
		}

		/// <summary>
		/// Выбранные ручки на ривере
		/// </summary>
		public Dictionary<HandValues, HandStrengthFlagViewModel> RiverHandValues
		{
			get => this.riverHandValues;
		    set => this.riverHandValues = value;
		}

		/// <summary>
		/// Выбранные борды флопа
		/// </summary>
		public Dictionary<FlopBoard, HandStrengthFlagViewModel> FlopBoardFlags
		{
			get => this.flopBoardFlags;
		    set => this.flopBoardFlags = value;
		}

		/// <summary>
		/// Выбранные борды терна
		/// </summary>
		public Dictionary<TurnBoard, HandStrengthFlagViewModel> TurnBoardFlags
		{
			get => this.turnBoardFlags;
		    set => this.turnBoardFlags = value;
		}

		/// <summary>
		/// Выбранные борды ривера
		/// </summary>
		public Dictionary<RiverBoard, HandStrengthFlagViewModel> RiverBoardFlags
		{
			get => this.riverBoardFlags;
		    set => this.riverBoardFlags = value;
		}

		#endregion Properties

		private void InitializeCommands()
		{
			// Removal goes through SetStartsWithNot, so it is recorded for undo; the command is
			// enabled only while the cell starts with the negation.
			RemoveNotCommand  = new RelayCommand(() => this.SetStartsWithNot(false), () => this.StartsWithNot);
		}

		public ICommand RemoveNotCommand { get; set; }

		#region Methods

		/// <summary>
		/// Создает ViewModel
		/// </summary>
		/// <param name="isSelected">Выбран ли флаг</param>
		/// <param name="title">Заголовок флага</param>
		/// <returns>ViewModel флага</returns>
		private HandStrengthFlagViewModel CreateHandValueViewModel(bool isSelected, string title)
		{
			HandStrengthFlagViewModel result = new HandStrengthFlagViewModel(isSelected, title, this.undoRedoManager);

			// This subscription makes any flag toggle rebuild the cell's text. It is attached
			// after construction, so it cannot fire for the initial selection.
			result.IsSelectedChanged += this.HandStrengthFlag_IsSelectedChanged;

			return result;
		}

		/// <summary>
		/// Обновляет текст
		/// </summary>
		private void UpdateText()
		{
			if (this.emptyLoading)
			{
				return;
			}
			
			// A fresh Paragraph replaces the old one, so nothing from an earlier rebuild remains.
			this.Paragraph = new Paragraph();

			// Despite its name, this local becomes true once any group writes text. Each call's
			// newLine argument is whether an earlier group wrote, so a line break goes between
			// groups but never before the first. Example: flop flags A and B plus river flag C
			// give a bold flop header, A, the OrCaps separator, B, then a line break, a bold river
			// header and C.
			bool isEmpty = false;

			isEmpty = this.UpdateParagraph<HandValues>(this.FlopHandValues, HandStrengths.Flop, false) | isEmpty;
			isEmpty = this.UpdateParagraph<HandValues>(this.TurnHandValues, HandStrengths.Turn, isEmpty) | isEmpty;
			isEmpty = this.UpdateParagraph<HandValues>(this.RiverHandValues, HandStrengths.River, isEmpty) | isEmpty;
			isEmpty = this.UpdateParagraph<FlopBoard>(this.FlopBoardFlags, HandStrengths.FlopBoard, isEmpty) | isEmpty;
			isEmpty = this.UpdateParagraph<TurnBoard>(this.TurnBoardFlags, HandStrengths.TurnBoard, isEmpty) | isEmpty;
			isEmpty = this.UpdateParagraph<RiverBoard>(this.RiverBoardFlags, HandStrengths.RiverBoard, isEmpty) | isEmpty;
			// Reset to null, then extended one inline at a time; with no inlines it stays null,
			// and each append raises PropertyChanged.
			this.FormattedText = null;

			foreach (var inline in this.Paragraph.Inlines)
			{
				this.FormattedText += XamlWriter.Save(inline);
			}

			// True only when no flag in any of the six groups is selected.
			this.IsEmpty = !isEmpty;
		}

		/// <summary>
		/// Записывает в параграф.
		/// </summary>
		/// <typeparam name="T">Тип перечисления</typeparam>
		/// <param name="flags">Флаги</param>
		/// <param name="str">Заголовок группы</param>
		/// <param name="newLine">Начинать ли с новой строки</param>
		/// <returns>Был ли добавлен хотя бы один флаг</returns>
		private bool UpdateParagraph<T>(Dictionary<T, HandStrengthFlagViewModel> flags, string str, bool newLine = true)
		{
			bool result = false;

			// Walks values in EnumHelper order, not dictionary order, and skips values with no
			// flag and flags that are not selected.
			foreach (T item in EnumHelper.GetValues<T>())
			{
				HandStrengthFlagViewModel flag;
				if (!flags.TryGetValue(item, out flag))
				{
					continue;
				}

				if (!flag.IsSelected)
				{
					continue;
				}

				// The separator goes before every selected flag after the first. The bold header,
				// preceded by a line break when newLine is set, goes only before the first.
				if (result)
				{
					this.Paragraph.Inlines.Add($" {HandStrengths.OrCaps} ");
				}

				if (!result)
				{
					if (newLine)
					{
						this.Paragraph.Inlines.Add(new LineBreak());
					}

					this.Paragraph.Inlines.Add(new Run($"{str}: ") { FontWeight = FontWeights.Bold });
					result = true;
				}

				this.Paragraph.Inlines.Add(flag.Title);
			}

			return result;
		}

		/// <summary>
		/// Формирует строку из символов
		/// </summary>
		/// <param name="count">Число символов</param>
		/// <param name="text">Строка из которой набираются символы</param>
		/// <returns>Строка из символов</returns>
		private string GetTextFromCount(int count, string text)
		{
			// Appends text count times; a count of zero or less returns null, not an empty string.
			// Example: count 3 with text "(" gives "(((".
			string result = null;

			for (int i = 0; i < count; i++)
			{
				result += text;
			}

			return result;
		}

		/// <summary>
		/// Устанавливает число открывающихся скобочек
		/// </summary>
		/// <param name="count">Число скобочек</param>
		public void SetLeftScopesCount(int count)
		{
			// The old value is copied before the property is assigned, so the pushed undo action
			// restores it by calling this same method.
			int countBuffer = this.LeftScopesCount;

			this.undoRedoManager.Push(x => x.SetLeftScopesCount(countBuffer), this, "");

			this.LeftScopesCount = count;
		}

		/// <summary>
		/// Записывает число закрывающихся скобочек
		/// </summary>
		/// <param name="count">Число скобочек</param>
		public void SetRightScopesCount(int count)
		{
			int countBuffer = this.RightScopesCount;

			this.undoRedoManager.Push(x => x.SetRightScopesCount(countBuffer), this, "");

			this.RightScopesCount = count;
		}

		/// <summary>
		/// Записывает НЕ в начало выражения
		/// </summary>
		/// <param name="value">Начинается ли выражение с НЕ</param>
		public void SetStartsWithNot(bool value)
		{
			// Same undo pattern as the bracket setters, restoring the earlier negation state.
			bool buffer = this.StartsWithNot;

			this.undoRedoManager.Push(x => x.SetStartsWithNot(buffer), this, "");

			this.StartsWithNot = value;
		}

		/// <summary>
		/// Вызывается при изменении выбора флага
		/// </summary>
		/// <param name="viewModel">Флаг</param>
		private void HandStrengthFlag_IsSelectedChanged(HandStrengthFlagViewModel viewModel)
		{
			// Any flag toggle rebuilds the whole paragraph, FormattedText and IsEmpty.
			this.UpdateText();
		}
		#endregion Methods
	}
}
