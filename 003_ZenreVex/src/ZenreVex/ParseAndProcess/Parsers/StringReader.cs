/*
 * Scans a single string with a movable cursor, Index, peeking at characters around it, skipping to
 * markers and reading integers, decimals with digit grouping, dates, cards, currency signs and
 * player names. Most methods return the reader itself so calls can be chained, and each read
 * leaves Index on the first character it did not consume, usually the delimiter. The On and
 * Contains methods search ahead, run a callback from just past the match and then put Index back,
 * so side lookups do not disturb the main pass. Methods named after a hand field, such as
 * ReadGameNumber or ReadAnte, store what they read into HandParseResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Parsers
{
	public partial class StringReader
	{
		/// <summary>
		/// The text being scanned; every position and search in this class is relative to it.
		/// </summary>
		public readonly string Stroke;
		/// <summary>
		/// Target object that the field-specific readers fill in; the reader only writes to it.
		/// </summary>
		public readonly HandParseResult HandParseResult;
		/// <summary>
		/// Cursor into Stroke. It is public and no method clamps it, so Index may equal
		/// Stroke.Length (nothing left) or be moved past it by Skip and SkipTo.
		/// </summary>
		public int Index;

		#region info properties

		/// <summary>
		/// Current and the Next/NextNext/NextNextNext/Previous accessors index Stroke directly with
		/// no bounds check; test the matching Has property first or an IndexOutOfRangeException
		/// follows.
		/// </summary>
		public char Current
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke[Index]; }
		}

		/// <summary>
		/// False once Index reaches Stroke.Length, which is the usual end-of-input test for the
		/// loops below.
		/// </summary>
		public bool HasCurrent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke.Length > Index; }
		}

		public char NextChar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke[Index + 1]; }
		}

		public bool HasNext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke.Length > Index + 1; }
		}

		public bool HasNextNext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke.Length > Index + 2; }
		}

		public char NextNext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke[Index + 2]; }
		}

		public bool HasNextNextNext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke.Length > Index + 3; }
		}

		public char NextNextNext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke[Index + 3]; }
		}

		public bool HasPrevious
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Index > 0; }
		}

		public char Previous
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Stroke[Index - 1]; }
		}

		#endregion


		/// <summary>
		/// Searches forward from Index for c and, if found, runs action with Index just past it,
		/// then restores Index. When c is absent, action is not called. Either way the reader comes
		/// back at the same position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader On(char c, Action<StringReader> action)
		{
			int index = Stroke.IndexOf(c, Index);
			if (index != -1)
			{
				int StartIndex = Index;
				Index = index + 1;

				action(this);

				// Restoring here keeps whatever the callback consumed from affecting the caller's
				// chain.
				Index = StartIndex;
			}

			return this;
		}

		/// <summary>
		/// Works like On(string), but reports whether the substring was found so the caller can
		/// branch on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(string substring, Action<StringReader> action)
		{
			int index = Stroke.IndexOf(substring, Index, StringComparison.Ordinal);
			if (index != -1)
			{
				int StartIndex = Index;
				Index = index + substring.Length;

				action(this);

				Index = StartIndex;

				return true;
			}

			return false;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader On(string substring, Action<StringReader> action)
		{
			int index = Stroke.IndexOf(substring, Index, StringComparison.Ordinal);
			if (index != -1)
			{
				int StartIndex = Index;
				Index = index + substring.Length;

				action(this);

				Index = StartIndex;
			}

			return this;
		}


		/// <summary>
		/// The search window is maxLength characters from Index, cut to what remains. A match must
		/// fit wholly inside it: with maxLength 5, "abc" starting 3 characters ahead is not found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader On(string substring, Action<StringReader> action, int maxLength)
		{
			int index = Stroke.IndexOf(substring, Index, Math.Min(maxLength, Stroke.Length - Index), StringComparison.Ordinal);
			if (index != -1)
			{
				int StartIndex = Index;
				Index = index + substring.Length;

				action(this);

				Index = StartIndex;
			}

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReturnOnStart()
		{
			Index = 0;
			return this;
		}

		/// <summary>
		/// Skip and MoveBack do plain arithmetic on Index with no range check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader Skip(int count)
		{
			Index += count;

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipTo(int index)
		{
			Index = index;

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipToEnd()
		{
			Index = Stroke.Length;

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader MoveBack(int count)
		{
			Index -= count;

			return this;
		}


		/// <summary>
		/// Leaves Index just past the next c. If c does not occur, Index goes to the end, so later
		/// reads see no input. At the end already, nothing changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipAfter(char c)
		{
			if(HasCurrent)
			{
				int index = Stroke.IndexOf(c, Index);
				Index = index == -1 ? Stroke.Length : index + 1;
			}

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipAfter(string s)
		{
			if(HasCurrent)
			{
				int index = Stroke.IndexOf(s, Index, StringComparison.Ordinal);
				Index = index == -1 ? Stroke.Length : index + s.Length;
			}

			return this;
		}


		/// <summary>
		/// Stops on the first digit or at the end; ReadNext returning false means Index has reached
		/// Stroke.Length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipUntilDigit()
		{
			while(HasCurrent && !Current.IsDigit())
				if(!ReadNext())
					break;

			return this;
		}


		/// <summary>
		/// Same as SkipUntilDigit, but also passes over '0' characters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipUntiNonZeroDigit()
		{
			while(HasCurrent && !Current.IsNonZeroDigit())
				if(!ReadNext())
					break;

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader SkipSpaces()
		{
			while(HasCurrent && Current == ' ')
				if(!ReadNext())
					break;

			return this;
		}


		/// <summary>
		/// Uses .Value, so the rest of Stroke must hold a digit; if ReadInt returns null, an
		/// InvalidOperationException is thrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadInt(Action<int> onReaded)
		{
			onReaded(ReadInt().Value);

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadLong(Action<long> onReaded)
		{
			onReaded(ReadLong().Value);

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadInt(out int? res)
		{
			res = ReadInt();

			return this;
		}


		/// <summary>
		/// Skips any non-digit characters first, so "Seat 3" read from 'S' yields 3 and leaves
		/// Index after the '3'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int? ReadInt()
		{
			return SkipUntilDigit().ReadIntFromCurrent();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public long? ReadLong()
		{
			return SkipUntilDigit().ReadLongFromCurrent();
		}


		/// <summary>
		/// Narrows the long result with an explicit cast; null stays null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int? ReadIntFromCurrent(bool skipZeros = true)
		{
			return (int?)ReadLongFromCurrent(skipZeros);
		}


		/// <summary>
		/// Reads digits from Index and returns null when Index is not on one. A ',' or '.' followed
		/// by at least three digits counts as digit grouping and is skipped; any other separator
		/// ends the number and is left at Index. Example "1,234.56": reads 1, skips ',', reads 234
		/// to get 1234, then stops on '.' because only two digits follow it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long? ReadLongFromCurrent(bool skipZeros = true)
		{
			long? res = null;
			while(HasCurrent && Current.IsDigitPointOrComma())
			{
				if(Current == ',' || Current == '.')
				{
					if(HasNext && NextChar.IsDigit() && HasNextNext && NextNext.IsDigit() && HasNextNextNext && NextNextNext.IsDigit())
						ReadNext();
					else
						break;
				}
				res = (res ?? 0) * 10 + (long)char.GetNumericValue(Current);

				ReadNext();
				// A value still 0 means only zeros so far. Without skipZeros, reading stops after
				// one '0', so "05" gives 0 with Index on '5'. ReadDoubleFromCurrent relies on this
				// to count zeros after the point. With skipZeros, "007" reads on to 7.
				if(res == 0)
				{
					if(!skipZeros || !HasCurrent || !Current.IsDigit())
						return 0;
				}
			}
			return res;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadUntil(char endChar, out string res)
		{
			res = ReadUntil(endChar);

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadUntil(char endChar, Action<string> onReaded)
		{
			onReaded(ReadUntil(endChar));

			return this;
		}


		/// <summary>
		/// Stops before the first place where the text stroke begins, so the marker itself is not
		/// consumed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadUntil(string stroke)
		{
			return ReadUntil((StringReader x) => x.Next(stroke));
		}


		/// <summary>
		/// Returns the text from Index up to, but not including, endChar and leaves Index on
		/// endChar. It returns null when at the end or already on endChar. If endChar never occurs,
		/// it also moves Index to the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadUntil(char endChar)
		{
			if(!HasCurrent)
				return null;
			if(endChar == Current)
				return null;

			int index = Stroke.IndexOf(endChar, Index);

			if(index == -1)
			{
				Index = Stroke.Length;
				return null;
			}

			string curStr = Stroke.Substring(Index, index - Index);
			Index += curStr.Length;

			return curStr;
		}


		/// <summary>
		/// Reads up to the next space, or to the end if there is none. Index is left on the space,
		/// and null comes back when Index is already on a space.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadWord()
		{
			if(!HasCurrent)
				return null;

			if(Current == ' ')
				return null;

			int index = Stroke.IndexOf(' ', Index);

			string curStr = Stroke.Substring(Index, index != -1 ? index - Index : Stroke.Length - Index);
			Index += curStr.Length;

			return curStr;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadUntil(Func<StringReader, bool> toBreak, Action<string> onReaded)
		{
			onReaded(ReadUntil(toBreak));

			return this;
		}


		/// <summary>
		/// Collects characters until toBreak holds at the new position, which stays unconsumed. If
		/// the end comes first, the collected text is dropped, null is returned and Index stays at
		/// the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadUntil(Func<StringReader, bool> toBreak)
		{
			if(!HasCurrent)
				return null;

			if(toBreak(this))
				return null;

			StringBuilder sb = new StringBuilder();

			do
			{
				sb.Append(Current);

				if(!ReadNext())
					return null;
			} while(!toBreak(this));

			return sb.ToString();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadUntil(int index, Action<string> onReaded)
		{
			onReaded(ReadUntil(index));

			return this;
		}


		/// <summary>
		/// Needs at least two characters left and a target past Index. The result excludes the
		/// character at index, and Index moves onto it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadUntil(int index)
		{
			if(!HasNext || index <= Index)
				return null;

			string res = Stroke.Substring(Index, index - Index);
			Index = index;

			return res;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadDouble(Action<double> onReaded)
		{
			onReaded(ReadDouble());

			return this;
		}


		/// <summary>
		/// If no digit remains, SkipUntilDigit runs to the end and the result is 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ReadDouble()
		{
			return SkipUntilDigit().ReadDoubleFromCurrent();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ReadDoubleFromCurrent(bool skipOne)
		{
			if(skipOne)
				Index += 1;

			return ReadDoubleFromCurrent();
		}


		/// <summary>
		/// Reads the whole part, then an optional ',' or '.' with a digit after it, then the
		/// fraction. The whole part needs a digit at Index, because .Value throws otherwise. A
		/// separator with no digit after it is left unconsumed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ReadDoubleFromCurrent()
		{
			if(!HasCurrent)
				return 0;

			int res = ReadIntFromCurrent().Value;

			if(!HasCurrent)
				return res;

			if(Current.IsPointOrComma() && HasNext)
			{
				if(NextChar.IsDigit())
					Skip(1);
				else return res;
			}
			else return res;

			// Each leading zero of the fraction comes back as a separate 0 read, because skipZeros
			// is false. For "3.05": the first read takes '0', the loop counts one zero and then
			// reads 5. This leaves afterPoint 5 and zerosAfterPoint 1.
			int zerosAfterPoint = 0;
			int afterPoint = ReadIntFromCurrent(false).Value;

			while(afterPoint == 0 && HasCurrent && Current.IsDigit())
			{
				zerosAfterPoint++;
				afterPoint = ReadIntFromCurrent(false).Value;
			}

			if(afterPoint == 0)
				return res;

			// Divides by 10 to the power of the fraction's digit count plus its leading zeros. For
			// 5 with one zero: floor(log10 5)+1+1 = 2, 5/100 = 0.05, giving 3.05. For "3.50":
			// afterPoint 50, 50/10^2 = 0.5.
			return res + afterPoint / Math.Pow(10, Math.Floor(Math.Log10(afterPoint) + 1 + zerosAfterPoint));
		}


		/// <summary>
		/// Checks for s without moving Index, looking at most maxCharsToCheck characters from
		/// Index. The match must lie wholly inside that window.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsNext(string s, int maxCharsToCheck)
		{
			return Stroke.IndexOf(s, Index, Math.Min(maxCharsToCheck, Stroke.Length - Index), StringComparison.Ordinal) != -1;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsNext(string s)
		{
			return Stroke.IndexOf(s, Index, StringComparison.Ordinal) != -1;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsNext(char c)
		{
			return Stroke.IndexOf(c, Index) != -1;
		}


		/// <summary>
		/// Tests whether s starts exactly at Index, using ordinal comparison, and does not move.
		/// Returns false when s would run past the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Next(string s)
		{
			if(s.Length + Index > Stroke.Length)
				return false;

			int i = 0;
			do
			{
				if(Stroke[Index + i] != s[i])
					return false;
				i++;
			} while(i < s.Length);

			return true;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Next(char c)
		{
			return HasCurrent && Current == c;
		}


		/// <summary>
		/// Returns up to count characters, fewer near the end, and moves past them; null when
		/// nothing is left.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadNext(int count)
		{
			if(!HasCurrent)
				return null;

			string res = Stroke.Substring(Index, Math.Min(Stroke.Length - Index, count));
			Index += res.Length;

			return res;
		}


		/// <summary>
		/// Advances one character unless already at the end. The result is true only if a character
		/// remains at the new Index, so loops can stop on the last step.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ReadNext()
		{
			if(Stroke.Length <= Index)
				return false;

			++Index;

			return Stroke.Length != Index;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadDateTime(string format, Action<DateTime?> onReaded)
		{
			onReaded(ReadDateTime(format));

			return this;
		}


		/// <summary>
		/// A format of up to 19 characters is read as the text up to the first ':' plus the next
		/// six characters, covering ":mm:ss". This lets a one- or two-digit hour vary the length. A
		/// longer format is read as exactly its own length. The characters read stay consumed even
		/// when parsing fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime? ReadDateTime(string format = "yyyy/MM/dd H:mm:ss")
		{
			string res;

			if(format.Length <= 19)
			{
				res = SkipSpaces().ReadUntil(':') + ReadNext(6);
			}
			else res = SkipSpaces().ReadNext(format.Length);

			if(DateTime.TryParseExact(res, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
				return dt;

			// Retries with one more character appended, which is consumed whether or not this
			// parse succeeds.
			if(DateTime.TryParseExact(res + ReadNext(1), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return dt;

			return null;
		}


		/// <summary>
		/// Returns the first player whose nickname starts at Index and moves past it. Because the
		/// first match wins, when one nickname is a prefix of another ("ab" and "abc"), the longer
		/// one must come earlier in the list to be found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerParsedData ReadPlayer(List<PlayerParsedData> playersSorted)
		{
			foreach(PlayerParsedData player in playersSorted)
				if(Next(player.Nickname))
				{
					Skip(player.Nickname.Length);

					return player;
				}

			return null;
		}


		/// <summary>
		/// Reads a two-character card from Current and NextChar, moving Index 2 only when
		/// Card.TryParse accepts them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Card ReadCard()
		{
			if(!HasCurrent || !HasNext)
				return null;

			if(!Card.TryParse(Current, NextChar, out var res))
				return null;

			Index += 2;

			return res;
		}


		/// <summary>
		/// Handles a ten written as "10": the suit is then the third character, NextNext, parsed
		/// with rank 'T', and three characters are consumed. Other cards follow ReadCard. Unlike
		/// ReadCard, there is no bounds check before peeking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Card ReadCardTenAsDigit()
		{
			if(Current == '1')
			{
				if(!Card.TryParse('T', NextNext, out var card))
					return null;

				Index += 3;
				return card;
			}

			if(!Card.TryParse(Current, NextChar, out var res))
				return null;

			Index += 2;

			return res;
		}


		/// <summary>
		/// Uses .Value, so a number must follow somewhere in the text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadGameNumber()
		{
			HandParseResult.GameNumber = ReadLong().Value;

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadDatePlayed(string format = "yyyy/MM/dd H:mm:ss")
		{
			HandParseResult.DatePlayed = ReadDateTime(format);

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadButtonSeatNumber()
		{
			HandParseResult.ButtonSeatNmb = ReadInt();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableNameUntil(char c)
		{
			HandParseResult.TableName = ReadUntil(c).TrimEnd();

			return this;
		}


		/// <summary>
		/// Stores the text up to c with c appended. Index is left on c itself, not past it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableNameAfter(char c)
		{
			HandParseResult.TableName = ReadUntil(c) + c;

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableSize()
		{
			HandParseResult.TableSize = ReadInt();

			return this;
		}


		/// <summary>
		/// Jumps past the next c before reading, so digits before c are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableSizeAfter(char c)
		{
			HandParseResult.TableSize = SkipAfter(c).ReadInt();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableNumber()
		{
			HandParseResult.TableNumber = ReadInt();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTableNumberCurrent()
		{
			HandParseResult.TableNumber = ReadIntFromCurrent();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadRakeAfter(char c)
		{
			HandParseResult.Rake = SkipAfter(c).ReadDouble();
			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadRakeAfter(string s)
		{
			HandParseResult.Rake = SkipAfter(s).ReadDouble();
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadBuyin()
		{
			HandParseResult.TournamentInfo.BuyIn = ReadDouble();

			return this;
		}


		/// <summary>
		/// Shows the cursor by inserting '*' at Index: "abc" at Index 1 gives "a*bc". Stroke itself
		/// is not changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return Stroke.Insert(Index, "*");
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTournamentId()
		{
			HandParseResult.TournamentInfo.TournamentId = ReadInt();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTournamentRake()
		{
			HandParseResult.TournamentInfo.Rake = ReadDouble();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadTournamentCurrency()
		{
			HandParseResult.TournamentInfo.Currency = ReadCurrencyFromStart();

			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadAnte()
		{
			HandParseResult.Ante = ReadDouble();
			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadSBAmount()
		{
			HandParseResult.SBAmount = ReadDouble();
			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadBBAmount()
		{
			HandParseResult.BBAmount = ReadDouble();
			return this;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringReader ReadCurrency()
		{
			HandParseResult.Currency = ReadCurrencyFromStart();

			return this;
		}


		/// <summary>
		/// Maps a leading '$', '€' or '£' to Currencies and consumes it. Any other character gives
		/// null and consumes nothing. Current is read without a bounds check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Currencies? ReadCurrencyFromStart()
		{
			if(Current == '$')
			{
				ReadNext();

				return Currencies.Dollar;
			}

			if(Current == '€')
			{
				ReadNext();

				return Currencies.Euro;
			}

			if(Current == '£')
			{
				ReadNext();

				return Currencies.Pound;
			}

			return null;
		}


		/// <summary>
		/// Expects ReadPlayer to find a match. It marks that player as the hero and records the
		/// nickname in HandParseResult.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerParsedData ReadHeroPlayer(List<PlayerParsedData> playersSorted)
		{
			PlayerParsedData player = ReadPlayer(playersSorted);
			player.IsHero = true;

			HandParseResult.HeroName = player.Nickname;

			return player;
		}
	}
}
