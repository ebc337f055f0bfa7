using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.ParseAndProcess
{
	#nullable enable

	public class StrokesReader
	{
		#region fields

		private readonly List<string> _strokes;
		private int _currentIndex;

		private List<PlayerParsedData> Players;
		private List<IParseTrigger> Triggers;

		public List<PlayerParsedData> PlayersSorted;
		protected HandParseResult HandParseResult;

		#endregion

		#region props

		public string CurrentStroke => _strokes[_currentIndex];

		/// <summary>
		///     Строки еще остались?
		/// </summary>
		public bool HasCurrentStroke => _strokes.Count > _currentIndex;

		/// <summary>
		///     Строки еще остались?
		/// </summary>
		public bool HasNextStroke => _strokes.Count > _currentIndex + 1;

		public string NextStroke => _strokes[_currentIndex + 1];

		#endregion

		#region ctor

		/// <summary>
		/// The list must hold at least one stroke, because CurrentStroke reads index 0 here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader(List<string> strokes, HandParseResult handParseResult)
		{
			Triggers = new List<IParseTrigger>();

			HandParseResult = handParseResult;
			_strokes = strokes;
			Current = new StringReader(CurrentStroke, handParseResult);
		}

		/// <summary>
		/// HandParseResult stays null, so every later reader built by ReadStroke gets null as well.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader(List<string> strokes)
		{
			Triggers = new List<IParseTrigger>();
			_strokes = strokes;
			Current = new StringReader(CurrentStroke);
		}

		#endregion

		#region public

		/// <summary>
		/// A fresh reader of stroke 0, independent of the cursor and built without HandParseResult.
		/// </summary>
		public StringReader First => new StringReader(_strokes[0]);

		public StringReader Current { get; private set; }

		#region Движение

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader Next()
		{
			ReadStroke();
			return Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader MoveNext()
		{
			ReadStroke();
			return this;
		}

		/// <summary>
		///     Пройтись по строкам, начиная с текущей, пока они начинаются с s.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<StringReader> StartedWith(string s)
		{
			if (!HasCurrentStroke)
				yield break;

			do
			{
				if (!CurrentStroke.StartsWith(s))
					yield break;

				yield return Current;
			} while (ReadStroke());
		}

		/// <summary>
		///     Пройтись по строкам, начиная со следующей, пока они начинаются с s.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<StringReader> NextStartedWith(string s)
		{
			while (ReadStroke())
			{
				if (!CurrentStroke.StartsWith(s))
					yield break;

				yield return Current;
			}
		}

		#endregion

		/// <summary>
		///     Пропустить строки до той, которая равна s
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadUntil(string s)
		{
			do
			{
				if (CurrentStroke == s)
					break;
			} while (ReadStroke());

			return Current;
		}

		/// <summary>
		///     Пропустить count строк
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader Skip(int count)
		{
			for (var i = 0; i < count; ++i)
			{
				if (!ReadStroke())
					break;
			}

			return this;
		}

		/// <summary>
		///     Идти по строкам до тех пор, пока toStop не скажет, что стоп
		///     Текущей обозначит строку, следующую за той, на которой стоп
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader SkipAfter(Func<string, bool> toStop)
		{
			do
			{
				if (toStop(CurrentStroke))
				{
					ReadStroke();
					break;
				}
			} while (ReadStroke());

			return this;
		}

		/// <summary>
		///     Идти по строкам до тех пор, пока toStop не скажет, что стоп
		///     Анализировать строку, на которой выполняется условие остановки тоже не нужно
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader SkipUntil(Func<string, bool> toStop)
		{
			do
			{
				if (!HasCurrentStroke)
					break;

				if (toStop(CurrentStroke))
					break;
			} while (ReadStroke());

			return this;
		}

		/// <summary>
		/// Must run before ReadPlayer or RemoveSitoutedPlayers, since both lists stay null until
		/// then.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader BindPlayers(List<PlayerParsedData> players)
		{
			Players = players;

			// Works on a separate list so Players keeps its order. The key is negated length so
			// that longer nicknames come first and ReadPlayer tries them before any shorter
			// nickname that is their prefix, for example "Bobby" before "Bob".
			PlayersSorted = Players.Select(x => x).ToList();
			PlayersSorted.SortBy(x => -x.Nickname.Length);

			return this;
		}

		/// <summary>
		///     Создаст PlayerStroke от следующей строки, в которой есть игрок
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerStrokeReader NextPlayerStroke()
		{
			PlayerParsedData? player = null;

			while (true)
			{
				if (player != null)
					return new PlayerStrokeReader(player, Current.Skip(player.Nickname.Length));

				if (!ReadStroke())
					return null;

				player = ReadPlayer();
			}
		}

		/// <summary>
		///     Пройтись по всем оставшимся строкам с игроками (до конца строк) <br />
		///     Вместе с итерацией производится смещение курсора.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<PlayerStrokeReader> PlayersStrokesUntilEnd()
		{
			return PlayersStrokesUntil(x => false);
		}

		/// <summary>
		///     Пройтись по всем оставшимся строкам до первого, не подошедшего под условия (до конца стоков, в любом случае)<br />
		///     Вместе с итерацией производится смещение курсора.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<PlayerStrokeReader> PlayersStrokesUntil(Func<StringReader, bool> toBreak)
		{
			for (;;)
			{
				if (toBreak(Current)) break;

				PlayerParsedData player = ReadPlayer();
				if (player != null)
					yield return new PlayerStrokeReader(player, Current.Skip(player.Nickname.Length));

				if (!ReadStroke()) break;
			}
		}

		/// <summary>
		///     Пройтись по всем оставшимся строкам (до конца строк) <br />
		///     Вместе с итерацией производится смещение курсора.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<StringReader> NextStrokesUntilEnd()
		{
			for (;;)
			{
				if (!HasCurrentStroke)
					break;

				yield return Current;

				if (!ReadStroke())
					break;
			}
		}

		/// <summary>
		///     Пройтись по всем оставшимся строкам до первого, не подошедшего под условия (до конца стоков, в любом случае)<br />
		///     Вместе с итерацией производится смещение курсора.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<StringReader> NextStrokesUntil(Func<StringReader, bool> toBreak)
		{
			for (;;)
			{
				if (toBreak(Current)) break;
				if (!HasCurrentStroke)
					break;

				yield return Current;

				if (!ReadStroke())
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<ActionStrokeReader> ActionStrokesUntilEnd()
		{
			return ActionStrokesUntil(x => false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<ActionStrokeReader> ActionStrokesUntil(Func<StringReader, bool> toBreak)
		{
			for (;;)
			{
				if (toBreak(Current)) break;

				PlayerParsedData player = ReadPlayer();
				if (player != null)
					yield return new ActionStrokeReader(player, Current.Skip(player.Nickname.Length));

				if (!ReadStroke()) break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader ReadToEnd()
		{
			while (ReadStroke()) { }

			return this;
		}

		#endregion

		#region internal

		/// <summary>
		///     Сдвигает курсор на строку вперед
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ReadStroke()
		{
			if (!HasCurrentStroke)
				return false;

			Triggers.RemoveAll(x => x.Check());
			_currentIndex++;

			if (!HasCurrentStroke)
				return false;

			// новый считыватель
			Current = new StringReader(CurrentStroke, HandParseResult);

			return true;
		}

		/// <summary>
		///     Считывает игрока со строки, которая сейчас CurrentStroke <br />
		///     Вызывайте метод, если уверены в наличии игрока на строке
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PlayerParsedData ReadPlayer()
		{
			// Returns null when no nickname matches at the start of the current stroke.
			return PlayersSorted.FirstOrDefault(a => Current.Next(a.Nickname));
		}

		/// <summary>
		///     Вызывает данное действие каждый раз, когда начинается со строки, пока существуют строки
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrokesReader OnStartsWith(string s, Action<StrokesReader> action)
		{
			Triggers.Add(new ParseTrigger(
				() => CurrentStroke.StartsWith(s),
				() => action(this)));

			return this;
		}

		#endregion

		/// <summary>
		/// Removes from both lists so that ReadPlayer no longer matches players who sit out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveSitoutedPlayers()
		{
			Players
				.ToList(x => x.IsSittingOut == true)
				.ForEach(a =>
				{
					Players.Remove(a);
					PlayersSorted.Remove(a);
				});
		}
	}
}
