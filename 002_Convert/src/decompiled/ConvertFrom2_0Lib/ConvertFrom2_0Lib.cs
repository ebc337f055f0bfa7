// The obfuscator's runtime leftovers (ModuleSupport, AssemblyLoading) call its missing e.ba/d.aw and nothing uses them: not built.
#if OBFUSCATOR_RUNTIME
namespace ModuleSupport {
  using System ;
  using System.Runtime.CompilerServices ;
  
  
  /// <summary>
  /// 	Resolves runtime handles from metadata tokens of this module
  /// </summary>
  internal class ModuleHandleResolver {
	internal static ModuleHandle moduleHandle;

[MethodImpl(MethodImplOptions.NoInlining)] 
public ModuleHandleResolver ()
{
	e.ba.SLV0fFIsptsZtjvFft17 ();
}
[MethodImpl(MethodImplOptions.NoInlining)] 
static ModuleHandleResolver ()
{
	e.ba.SLV0fFIsptsZtjvFft17 ();
	moduleHandle = typeof(ModuleHandleResolver).Assembly.GetModules ()[0].ModuleHandle;
}
[MethodImpl(MethodImplOptions.NoInlining)] 
internal static RuntimeTypeHandle ResolveTypeHandle (int token)
{
	return moduleHandle.GetRuntimeTypeHandleFromMetadataToken (token);
}
[MethodImpl(MethodImplOptions.NoInlining)] 
internal static RuntimeFieldHandle ResolveFieldHandle (int token)
{
	return moduleHandle.GetRuntimeFieldHandleFromMetadataToken (token);
}
  }

}
namespace AssemblyLoading {
  using System ;
  using System.IO ;
  using System.Collections ;
  using System.Reflection ;
  using System.Runtime.CompilerServices ;
  using System.Security.Cryptography ;
  using System.Text ;
  
  
  /// <summary>
  /// 	Resolves assemblies embedded as resources
  /// </summary>
  internal class EmbeddedAssemblyResolver {
	private static Hashtable loadedAssemblies;
	private static bool isAttached;

[MethodImpl(MethodImplOptions.NoInlining)] 
public EmbeddedAssemblyResolver ()
{
	e.ba.SLV0fFIsptsZtjvFft17 ();
}
[MethodImpl(MethodImplOptions.NoInlining)] 
static EmbeddedAssemblyResolver ()
{
	e.ba.SLV0fFIsptsZtjvFft17 ();
	loadedAssemblies = new Hashtable ();
	isAttached = false;
}
[MethodImpl(MethodImplOptions.NoInlining)] 
internal static void Attach ()
{
	if (!isAttached) {
		isAttached = true;
		AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler (OnAssemblyResolve);
	}
}
[MethodImpl(MethodImplOptions.NoInlining)] 
private static string GetSimpleName (string fullName)
{
	string name = fullName.Trim ();
	int commaIndex = name.IndexOf (',');
	if (commaIndex >= 0)
		name = name.Substring (0, commaIndex);
	return name;
}
[MethodImpl(MethodImplOptions.NoInlining)] 
private static Assembly OnAssemblyResolve (object sender, ResolveEventArgs args)
{
	lock (loadedAssemblies) {
		string fullName = args.Name.Trim ();
		object cached = loadedAssemblies[fullName];
		if (cached != null)
			return (Assembly)cached;
		try {
			RSACryptoServiceProvider.UseMachineKeyStore = true;
			string simpleName = GetSimpleName (fullName);
			byte[] nameBytes = Encoding.Unicode.GetBytes (simpleName);
			string resourceName = "b0494a1f-4bd3-" + Convert.ToBase64String (d.aw.na (nameBytes));
			Stream stream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream (resourceName);
			if (stream != null) {
				try {
					BinaryReader reader = new BinaryReader (stream);
					reader.BaseStream.Position = 0L;
					byte[] data = new byte[stream.Length];
					reader.Read (data, 0, data.Length);
					reader.Close ();
					bool loadFailed = false;
					Assembly assembly = null;
					try {
						assembly = Assembly.Load (data);
					} catch (FileLoadException) {
						loadFailed = true;
					} catch (BadImageFormatException) {
						loadFailed = true;
					}
					if (loadFailed) {
						string directory = Path.Combine (Path.GetTempPath (), resourceName);
						string path = Path.Combine (directory, simpleName + ".dll");
						if (!File.Exists (path)) {
							Directory.CreateDirectory (Path.GetDirectoryName (path));
							FileStream file = new FileStream (path, FileMode.Create, FileAccess.Write);
							file.Write (data, 0, data.Length);
							file.Close ();
						}
						assembly = Assembly.LoadFile (path);
					}
					loadedAssemblies.Add (fullName, assembly);
					return assembly;
				} catch {
				}
			}
		} catch {
		}
		return null;
	}
}
  }
}
#endif
namespace Markers {
  using System ;
  using System.Runtime.CompilerServices ;
  using System.Runtime.InteropServices ;
  
  
  [ComVisibleAttribute(true)]
  [AttributeUsageAttribute(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple=true, Inherited=false)]
  internal sealed class ObfuscationMarkerAttribute: Attribute {
	private bool exclude;
	private bool stripAfterObfuscation;
	private bool applyToMembers;
	private String feature;
	
	public bool Exclude {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return exclude; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { exclude = value; }
	}
	
	public bool StripAfterObfuscation {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return stripAfterObfuscation; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { stripAfterObfuscation = value; }
	}
	
	public string Feature {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return feature; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { feature = value; }
	}
	
	public bool ApplyToMembers {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return applyToMembers; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { applyToMembers = value; }
	}
  }

}
namespace ConvertFrom2_0Lib.Old {
  using System ;
  
  
  /// <summary>
  /// 	Options to account with preflop diagram cell
  /// </summary>
  public enum ActionParameters {
	
	/// <summary>
	/// 	No folds before action on current stage
	/// </summary>
	[ActionPar(@"First non fold action on street", @"Первый не фолд экшен на улице", 1, false, false, true)]
	IsFirstOnStreet = 0,
	
	/// <summary>
	/// 	No folds after action on current stage
	/// </summary>
	[ActionPar(@"Last non fold action on street", @"Последний не фолд экшен на улице", 2, false, false, true)]
	IsLastOnStreet = 1,
	
	/// <summary>
	/// 	Means that action is last in round. Accounts folds as well
	/// </summary>
	[ActionPar(@"In Position", @"В позиции", 3, false, false, true)]
	IsLastInRoundOnStreet = 2,
	
	/// <summary>
	/// 	First action of hero player
	/// </summary>
	[ActionPar(@"First player's action on street", @"Первый экшен игрока на улице", 5, false, false, true)]
	IsFirstHerosActionOnStreet = 3,
	
	/// <summary>
	/// 	Last action of hero player
	/// </summary>
	[ActionPar(@"Last player's action on street", @"Последний экшен игрока на улице", 4, false, false, true)]
	IsLastHerosActionOnStreet = 4,
	
	/// <summary>
	/// 	Size of action in big blinds
	/// </summary>
	[ActionPar(@"Amount in bb", @"Размер ставки в бб", 6, true, false, false)]
	AmountInBBLeft = 5,
	
	/// <summary>
	/// 	Size of action in big blinds
	/// </summary>
	[ActionPar(@"Amount in bb", @"Размер ставки в бб", 6, false, true, false)]
	AmountInBBRight = 6,
	
	/// <summary>
	/// 	Size of action after that to pot
	/// </summary>
	[ActionPar(@"Amount/pot", @"Размер ставки / пот", 7, true, false, false)]
	AmountToPotLeft = 7,
	
	/// <summary>
	/// 	Size of action after that to pot
	/// </summary>
	[ActionPar(@"Amount/pot", @"Размер ставки / пот", 7, false, true, false)]
	AmountToPotRight = 8,
	
	/// <summary>
	/// 	Size of action after that to pot on this street
	/// </summary>
	[ActionPar(@"Amount/inital pot on street", @"Размер ставки / начальный пот на улице", 8, true, false, false)]
	AmountToInitialPotLeft = 9,
	
	/// <summary>
	/// 	Size of action after that to pot on this street
	/// </summary>
	[ActionPar(@"Amount/inital pot on street", @"Размер ставки / начальный пот на улице", 8, false, true, false)]
	AmountToInitialPotRight = 10,
	
	/// <summary>
	/// 	Size of action in M
	/// </summary>
	[ActionPar(@"Amount in M", @"Размер ставки в М", 9, true, false, false)]
	AmountInMLeft = 11,
	
	/// <summary>
	/// 	Size of action in M
	/// </summary>
	[ActionPar(@"Amount in M", @"Размер ставки в М", 9, false, true, false)]
	AmountInMRight = 12,
	
	/// <summary>
	/// 	Size of bet after that to previous non hero action
	/// </summary>
	[ActionPar(@"Amount/previous villain's amount", @"Размер ставки / размер ставки предыдущего игрока ", 10, true, false, false)]
	AmountToPrevActionLeft = 13,
	
	/// <summary>
	/// 	Size of bet after that to previous non hero action
	/// </summary>
	[ActionPar(@"Amount/previous villain's amount", @"Размер ставки / размер ставки предыдущего игрока ", 10, false, true, false)]
	AmountToPrevActionRight = 14,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is hero player
	/// </summary>
	[ActionPar(@"Is Hero", @"Is Hero", 11, false, false, true)]
	IsHeroByNickname = 15,
	
	/// <summary>
	/// 	Size of pot before this action in bb
	/// </summary>
	[ActionPar(@"Pot", @"Пот", 12, true, false, false)]
	PotBeforeActionLeft = 16,
	
	/// <summary>
	/// 	Size of pot before this action in bb
	/// </summary>
	[ActionPar(@"Pot", @"Пот", 12, false, true, false)]
	PotBeforeActionRight = 17,
	
	/// <summary>
	/// 	Size of the smallest stack of current players to pot size before action
	/// </summary>
	[ActionPar(@"Stacksize / initial pot on street", @"Cтек / начальный пот на улице", 13, true, false, false)]
	StacksizeToInitPotLeft = 18,
	
	/// <summary>
	/// 	Size of the smallest stack of current players to pot size before action
	/// </summary>
	[ActionPar(@"Stacksize / initial pot on street", @"Cтек / начальный пот на улице", 13, false, true, false)]
	StacksizeToInitPotRight = 19,
	
	/// <summary>
	/// 	Size of the smallest stack in bb
	/// </summary>
	[ActionPar(@"Stacksize in bb", @"Cтек в бб", 14, true, false, false)]
	StacksizeInBBLeft = 20,
	
	/// <summary>
	/// 	Size of the smallest stack in bb
	/// </summary>
	[ActionPar(@"Stacksize in bb", @"Cтек в бб", 14, false, true, false)]
	StacksizeInBBRight = 21,
	
	/// <summary>
	/// 	Size of the smallest stack in M
	/// </summary>
	[ActionPar(@"Stacksize in M", @"Cтек в М", 15, true, false, false)]
	StacksizeInMLeft = 22,
	
	/// <summary>
	/// 	Size of the smallest stack in M
	/// </summary>
	[ActionPar(@"Stacksize in M", @"Cтек в М", 15, false, true, false)]
	StacksizeInMRight = 23,
	
	/// <summary>
	/// 	Size of the effective stack in bb
	/// </summary>
	[ActionPar(@"Eff stacksize in bb", @"Эффективный стек в бб", 16, true, false, false)]
	EffStacksizeInBBLeft = 24,
	
	/// <summary>
	/// 	Size of the effective stack in bb
	/// </summary>
	[ActionPar(@"Eff stacksize in bb", @"Эффективный стек в бб", 16, false, true, false)]
	EffStacksizeInBBRight = 25,
	
	/// <summary>
	/// 	Size of the effective stack in M
	/// </summary>
	[ActionPar(@"Eff stacksize in M", @"Эффективный стек в М", 17, true, false, false)]
	EffStacksizeInMLeft = 26,
	
	/// <summary>
	/// 	Size of the effective stack in M
	/// </summary>
	[ActionPar(@"Eff stacksize in M", @"Эффективный стек в М", 17, false, true, false)]
	EffStacksizeInMRight = 27,
	
	/// <summary>
	/// 	Size of the effective stack  to init pot before action on street
	/// </summary>
	[ActionPar(@"Eff stacksize / initial pot on street", @"Эфф стек / начальный пот на улице", 18, true, false, false)]
	EffStacksizeToInitPotLeft = 28,
	
	/// <summary>
	/// 	Size of the effective stack  to init pot before action on street
	/// </summary>
	[ActionPar(@"Eff stacksize / initial pot on street", @"Эфф стек / начальный пот на улице", 18, false, true, false)]
	EffStacksizeToInitPotRight = 29,
	
	/// <summary>
	/// 	Size of the effective stack to previous ALL NON FOLD ON STREET action bet size
	/// </summary>
	[ActionPar(@"Eff stacksize / previous villain's bet size", @"Эфф стек / размер ставки пред игрока", 19, true, false, false)]
	EffStacksizeToPrevActionLeft = 30,
	
	/// <summary>
	/// 	Size of the effective stack to previous ALL NON FOLD ON STREET action bet size
	/// </summary>
	[ActionPar(@"Eff stacksize / previous villain's bet size", @"Эфф стек / размер ставки пред игрока", 19, false, true, false)]
	EffStacksizeToPrevActionRight = 31,
	
	/// <summary>
	/// 	Size of the effective stack divided by pot
	/// </summary>
	[ActionPar(@"Eff stacksize / pot", @"Эффективный стек / пот", 20, true, false, false)]
	EffStacksizeToPotLeft = 32,
	
	/// <summary>
	/// 	Size of the effective stack divided by pot
	/// </summary>
	[ActionPar(@"Eff stacksize / pot", @"Эффективный стек / пот", 20, false, true, false)]
	EffStacksizeToPotRight = 33,
	
	/// <summary>
	/// 	Occured action was allin
	/// </summary>
	[ActionPar(@"Only Allin", @"Только Allin", 121, false, false, true)]
	OnlyAllin = 34,
	
	/// <summary>
	/// 	All-in actions excluded
	/// </summary>
	[ActionPar(@"Exclude All-in", @"Исключен Allin", 122, false, false, true)]
	ExcludeAllin = 35,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is Reg (according to reg statistics in reg db)
	/// </summary>
	[ActionPar(@"Is Reg", @"Is Reg", 123, false, false, true)]
	IsReg = 36,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is Fish (according to reg statistics in reg db)
	/// </summary>
	[ActionPar(@"Is Fish", @"Is Fish", 124, false, false, true)]
	IsFish = 37,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is Fish or there is at least 1 Reg left (according to reg statistics in reg db)
	/// </summary>
	[ActionPar(@"Is fish or at least 1 reg left", @"Is Fish или хотя бы 1 оставшийся опп рег", 125, false, false, true)]
	IsFishOrAtLeast2RegsLeft = 38,
	
	/// <summary>
	/// 	Size of the smallest stack of vpiped current players to pot size before action
	/// </summary>
	[ActionPar(@"Eff stack among vpiped players in bb", @"Эфф стек среди сделавших впип в бб", 26, true, false, false)]
	EffStacksizeAmongVpipedInBBLeft = 39,
	
	/// <summary>
	/// 	Size of the smallest stack of vpiped current players to pot size before action
	/// </summary>
	[ActionPar(@"Eff stack among vpiped players in bb", @"Эфф стек среди сделавших впип в бб", 26, false, true, false)]
	EffStacksizeAmongVpipedInBBRight = 40,
	
	/// <summary>
	/// 	Size of the smallest stack of vpiped current players to pot size before action
	/// </summary>
	[ActionPar(@"Eff stack among vpiped players in M", @"Эфф стек среди сделавших впип в М", 27, true, false, false)]
	EffStacksizeAmongVpipedInMLeft = 41,
	
	/// <summary>
	/// 	Size of the smallest stack of vpiped current players to pot size before action
	/// </summary>
	[ActionPar(@"Eff stack among vpiped players in M", @"Эфф стек среди сделавших впип в М", 27, false, true, false)]
	EffStacksizeAmongVpipedInMRight = 42,
	
	/// <summary>
	/// 	Exclude all reg vs fish hands
	/// </summary>
	[ActionPar(@"Exclude reg vs fish", @"Исключены reg vs fish руки", 128, false, false, true)]
	ExcludeRegVsFish = 43,
	
	/// <summary>
	/// 	Поиск рейзов
	/// </summary>
	[ActionPar(@"", @"", 0, false, false, false)]
	IsRaisePossible = 44,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is hero player and hasn't folded yet
	/// </summary>
	[ActionPar(@"Hero in hand and hasn't folded yet", @"Hero есть в раздаче и еще не сфолдил", 11, false, false, true)]
	IsHeroLeftInHand = 45,
	
	/// <summary>
	/// 	Means that player at currentPlayer[0] position is NOT hero player
	/// </summary>
	[ActionPar(@"Is Not Hero", @"Is Not Hero", 11, false, false, true)]
	IsNotHeroByNickname = 46,
		
	PossibleCallRangeInBBLeft = 47,
	
	PossibleCallRangeInBBRight = 48,
	
	PossibleRaiseRangeInBBLeft = 49,
	
	PossibleRaiseRangeInBBRight = 50,
	
	PossibleCallRangeInMLeft = 51,
	
	PossibleCallRangeInMRight = 52,
	
	PossibleRaiseRangeInMLeft = 53,
	
	PossibleRaiseRangeInMRight = 54,
	
	PossibleCallRangeToPotLeft = 55,
	
	PossibleCallRangeToPotRight = 56,
	
	PossibleRaiseRangeToPotLeft = 57,
	
	PossibleRaiseRangeToPotRight = 58,
	
	PossibleCallRangeToInitialPotLeft = 59,
	
	PossibleCallRangeToInitialPotRight = 60,
	
	PossibleRaiseRangeToInitialPotLeft = 61,
	
	PossibleRaiseRangeToInitialPotRight = 62,
	
	PossibleCallRangeToPrevActionLeft = 63,
	
	PossibleCallRangeToPrevActionRight = 64,
	
	PossibleRaiseRangeToPrevActionLeft = 65,
	
	PossibleRaiseRangeToPrevActionRight = 66,
	
	IsCallAllinPossible = 67,
	
	IsCallNotAllinPossible = 68,
	
	IsRaiseNotAllinPossible = 69,
  }
  
  public enum HandOptionParameters {
	
	/// <summary>
	/// 	Size of bb in table currency
	/// </summary>
	[ActionPar(@"BB size", @"Размер ББ", 1, true, false, false)]
	BBleft = 0,
	
	/// <summary>
	/// 	Size of bb in table currency
	/// </summary>
	[ActionPar(@"BB size", @"Размер ББ", 1, false, true, false)]
	BBRight = 1,
	
	/// <summary>
	/// 	Hero is on BB
	/// </summary>
	[ActionPar(@"Hero on BB", @"Hero on BB", 2, false, false, true)]
	HeroOnBb = 2,
	
	/// <summary>
	/// 	Hero is on SB
	/// </summary>
	[ActionPar(@"Hero on SB", @"Hero on SB", 3, false, false, true)]
	HeroOnSB = 3,
	
	/// <summary>
	/// 	Hero is on SB or BB
	/// </summary>
	[ActionPar(@"Hero on SB or BB", @"Hero on SB or BB", 4, false, false, true)]
	HeroOnSBOrBB = 4,
	
	/// <summary>
	/// 	Sum of all stacks
	/// </summary>
	[ActionPar(@"Chipsum on table", @"Cумма всех фишек за столом", 5, true, false, false)]
	ChipsumLeft = 5,
	
	/// <summary>
	/// 	Sum of all stacks
	/// </summary>
	[ActionPar(@"Chipsum on table", @"Cумма всех фишек за столом", 5, false, true, false)]
	ChipsumRight = 6,
	
	/// <summary>
	/// 	Num of players in hand
	/// </summary>
	[ActionPar(@"Players in hand", @"Игроков в раздаче", 6, true, false, false)]
	PlayersInHandLeft = 7,
	
	/// <summary>
	/// 	Num of players in hand
	/// </summary>
	[ActionPar(@"Players in hand", @"Игроков в раздаче", 6, false, true, false)]
	PlayersInHandRight = 8,
	
	/// <summary>
	/// 	Is Zoom
	/// </summary>
	[ActionPar(@"Is Zoom", @"Is Zoom", 7, false, false, true)]
	IsZoom = 9,
	
	/// <summary>
	/// 	Ante size
	/// </summary>
	[ActionPar(@"Ante", @"Анте", 7, true, false, false)]
	AnteLeft = 10,
	
	/// <summary>
	/// 	Ante size
	/// </summary>
	[ActionPar(@"Ante", @"Анте", 7, false, true, false)]
	AnteRight = 11,
  }
  
  /// <summary>
  /// 	Container for callculations options
  /// </summary>
  public struct BetSizingOptionKey {
	public ZenreVex.Poker.ActionTypes ActionType;
	public ZenreVex.Poker.HandStage HandStage;
  }
  /// <summary>
  /// 	Contains board text length per stage
  /// </summary>
  public static class BoardLengths {
	
	/// <summary>
	/// 	Flop length
	/// </summary>
	public const int Flop = 23;
	
	/// <summary>
	/// 	Turn Length
	/// </summary>
	public const int Turn = 13;
	
	/// <summary>
	/// 	River length
	/// </summary>
	public const int River = 13;
  }
  /// <summary>
  /// 	Possible values of CellContainerTypes enum
  /// </summary>
  [System.FlagsAttribute()]
  public enum CellContainerTypes {
	
	None = 0,
	
	/// <summary>
	/// 	Any text
	/// </summary>
	Text = 1,
	
	/// <summary>
	/// 	Filter Cell
	/// </summary>
	Filter = 2,
	
	/// <summary>
	/// 	Some system stat
	/// </summary>
	SystemStat = 3,
	
	/// <summary>
	/// 	continue opp dispersion cell
	/// </summary>
	CompositeStat = 4,
	
	Single = 5,
  }
  /// <summary>
  /// 	Possible values of FlopBoard enum
  /// </summary>
  [System.FlagsAttribute()]
  public enum FlopBoard : long {
	
	/// <summary>
	/// 	Three cards on board
	/// </summary>
	ThreeOnBoard = 1L,
	
	/// <summary>
	/// 	Paired above the third card
	/// </summary>
	BoardPairedAboveThirdCard = 2L,
	
	/// <summary>
	/// 	Paired below the third card
	/// </summary>
	BoardPairedBelowThirdCard = 4L,
	
	/// <summary>
	/// 	All three cards of one suit
	/// </summary>
	AllThreeCardsOfOneSuit = 8L,
	
	/// <summary>
	/// 	Exactly two available cards of one suit
	/// </summary>
	ExactlyTwoCardsOfOneSuit = 16L,
	
	/// <summary>
	/// 	All three cards of different suit
	/// </summary>
	AllThreeCardsOfDifferrentSuit = 32L,
	
	/// <summary>
	/// 	All three cards in a row
	/// </summary>
	AllThreeCardsInARow = 64L,
	
	/// <summary>
	/// 	Cards are in a row with 1 gap
	/// </summary>
	CardsAreInARow1Gap = 128L,
	
	/// <summary>
	/// 	Cards are in a row with 2 gaps
	/// </summary>
	CardsAreInARow2Gap = 256L,
	
	/// <summary>
	/// 	Any two cards are connected
	/// </summary>
	AnyTwoCardsAreConnected = 512L,
	
	/// <summary>
	/// 	Any two cards are gapped
	/// </summary>
	TwoCardsAreGapped = 1024L,
	
	/// <summary>
	/// 	High card is Ace
	/// </summary>
	HighCardA = 2048L,
	
	/// <summary>
	/// 	High card is King
	/// </summary>
	HighCardK = 4096L,
	
	/// <summary>
	/// 	High card is Q or J
	/// </summary>
	HighCardQJ = 8192L,
	
	/// <summary>
	/// 	High card is T or 8
	/// </summary>
	HighCardT8 = 16384L,
	
	/// <summary>
	/// 	High card is 7 or 2
	/// </summary>
	HighCard72 = 32768L,
	
	/// <summary>
	/// 	Second card is K
	/// </summary>
	SecondCardK = 65536L,
	
	/// <summary>
	/// 	Second card is Q or J
	/// </summary>
	SecondCardQJ = 131072L,
	
	/// <summary>
	/// 	Second card is T or 8
	/// </summary>
	SecondCardT8 = 262144L,
	
	/// <summary>
	/// 	Second card is 7 or 2
	/// </summary>
	SecondCard72 = 524288L,
	
	/// <summary>
	/// 	Third card is Q or J
	/// </summary>
	ThirdCardQJ = 1048576L,
	
	/// <summary>
	/// 	Third card is T or 8
	/// </summary>
	ThirdCardT8 = 2097152L,
	
	/// <summary>
	/// 	Third card is 7 or 2
	/// </summary>
	ThirdCard72 = 4194304L,
	
	/// <summary>
	/// 	High card is Q
	/// </summary>
	HighCardQ = 8388608L,
	
	/// <summary>
	/// 	High card is J
	/// </summary>
	HighCardJ = 16777216L,
	
	/// <summary>
	/// 	High card is T
	/// </summary>
	HighCardT = 33554432L,
	
	/// <summary>
	/// 	High card is 9 or 8
	/// </summary>
	HighCard98 = 67108864L,
	
	/// <summary>
	/// 	Second card is Q
	/// </summary>
	SecondCardQ = 134217728L,
	
	/// <summary>
	/// 	Second card is J
	/// </summary>
	SecondCardJ = 268435456L,
	
	/// <summary>
	/// 	Second card is T
	/// </summary>
	SecondCardT = 536870912L,
	
	/// <summary>
	/// 	Second card is 9 or 8
	/// </summary>
	SecondCard98 = 1073741824L,
  }
  /// <summary>
  /// 	Possible values of HandValues enum
  /// </summary>
  [System.FlagsAttribute()]
  public enum HandValues : long {
	
	/// <summary>
	/// 	air type
	/// </summary>
	Air = 1L,
	
	/// <summary>
	/// 	Ace high
	/// </summary>
	Ahigh = 2L,
	
	/// <summary>
	/// 	K high without overcards
	/// </summary>
	Khigh = 4L,
	
	/// <summary>
	/// 	Q high without overcards
	/// </summary>
	Qhigh = 8L,
	
	/// <summary>
	/// 	J high and 2 high
	/// </summary>
	J2High = 16L,
	
	/// <summary>
	/// 	Air with two overcards
	/// </summary>
	AirWithTwoOvercards = 32L,
	
	/// <summary>
	/// 	Air with one overcard
	/// </summary>
	AirWithOneOvercard = 64L,
	
	/// <summary>
	/// 	Air with no overcards
	/// </summary>
	AirWithNoOvercards = 128L,
	
	/// <summary>
	/// 	Top pair
	/// </summary>
	TopPair = 256L,
	
	/// <summary>
	/// 	Middle Pair
	/// </summary>
	MiddlePair = 512L,
	
	/// <summary>
	/// 	Low Pair
	/// </summary>
	LowPair = 1024L,
	
	/// <summary>
	/// 	Top Pair Top Kicker
	/// </summary>
	TopPairTopKicker = 2048L,
	
	/// <summary>
	/// 	Top pair second kicker
	/// </summary>
	TopPairSecondKicker = 4096L,
	
	/// <summary>
	/// 	Top pair third or less kicker
	/// </summary>
	TopPairThirdOrLessKicker = 8192L,
	
	/// <summary>
	/// 	Middle  Pair Top Kicker
	/// </summary>
	MiddlePairTopKicker = 16384L,
	
	/// <summary>
	/// 	Over Pair
	/// </summary>
	OverPair = 32768L,
	
	/// <summary>
	/// 	Pocket middle pair
	/// </summary>
	PocketMiddlePair = 65536L,
	
	/// <summary>
	/// 	Pocket low pair
	/// </summary>
	PocketLowPair = 131072L,
	
	/// <summary>
	/// 	Two pair or trips
	/// </summary>
	TwoPairOrTrips = 262144L,
	
	/// <summary>
	/// 	Straight
	/// </summary>
	Straight = 524288L,
	
	/// <summary>
	/// 	Flush
	/// </summary>
	Flush = 1048576L,
	
	/// <summary>
	/// 	Full house or quad
	/// </summary>
	FullHouseOrQuads = 2097152L,
	
	/// <summary>
	/// 	Combo draw with pair
	/// </summary>
	ComboDrawWithPair = 4194304L,
	
	/// <summary>
	/// 	Combo draw without pair
	/// </summary>
	ComboDrawWithoutPair = 8388608L,
	
	/// <summary>
	/// 	Flush draw
	/// </summary>
	FlushDraw = 16777216L,
	
	StraightDraw = 33554432L,
	
	AhighFlushDraw = 67108864L,
	
	Gutshot = 134217728L,
	
	/// <summary>
	/// 	Backdoor flush draw
	/// </summary>
	BackdoorFlushDraw = 268435456L,
	
	TwoPairAndLowerOn4S = 536870912L,
	
	TwoPairAndLowerOn4F = 1073741824L,
  }
  
  public interface IHasFontOptions {
	
	FontOptions FontOptions { get; set; }
  }
  
  public interface IOldConvert<T> {
	
	T Convert();
  }
  /// <summary>
  /// 	Diagram size
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public enum PreflopDiagramSizes {
	
	NoGridNoAbbreviations = 0,
	
	GridNoAbbreviations = 1,
	
	Abbreviations = 2,
  }
  /// <summary>
  /// 	Possible values of RiverBoard enum
  /// </summary>
  [System.FlagsAttribute()]
  public enum RiverBoard : long {
	
	/// <summary>
	/// 	General class of river boardtexture
	/// </summary>
	xxyyz = 1L,
	
	xxxyz = 2L,
	
	xxxyy = 4L,
	
	xxxxy = 8L,
	
	/// <summary>
	/// 	Five flush cards on board
	/// </summary>
	FiveFlushCardOnBoard = 16L,
	
	/// <summary>
	/// 	Four flush cards on board
	/// </summary>
	FourFlushCardsOnBoard = 32L,
	
	/// <summary>
	/// 	Third card is one of the flush cards
	/// </summary>
	ThirdCardToFlush = 64L,
	
	/// <summary>
	/// 	Straight Possible on river
	/// </summary>
	StraightOnBoard = 128L,
	
	/// <summary>
	/// 	Four cards in a row with 1 gap
	/// </summary>
	FourCardInRowWith1Gap = 256L,
	
	/// <summary>
	/// 	River is overcard to some card on board
	/// </summary>
	RiverIsOvercard = 512L,
	
	A = 1024L,
	
	KJ = 2048L,
	
	TLower = 4096L,
  }
  /// <summary>
  /// 	Possible values of TurnBoard enum
  /// </summary>
  [System.FlagsAttribute()]
  public enum TurnBoard : long {
	
	xxyz = 1L,
	
	xxyy = 2L,
	
	xxxy = 4L,
	
	xxxx = 8L,
	
	/// <summary>
	/// 	All four cards of one suit
	/// </summary>
	AllFourCardsOfOneSuit = 16L,
	
	/// <summary>
	/// 	Turn is the third card of suit
	/// </summary>
	TurnIsTheThirdCardOfSuit = 32L,
	
	/// <summary>
	/// 	Four different suits on board
	/// </summary>
	FourDifferentSuitOnBoard = 64L,
	
	/// <summary>
	/// 	All four cards in a row
	/// </summary>
	AllFourCardsInRow = 128L,
	
	/// <summary>
	/// 	All four cards in a row with one gap
	/// </summary>
	AllFourCardsInRowWithGap = 256L,
	
	/// <summary>
	/// 	Turn is an overcard
	/// </summary>
	TurnIsAnOverCard = 512L,
	
	A = 1024L,
	
	KJ = 2048L,
	
	TLower = 4096L,
	
	AtLeast2CardsWith1Gap = 8192L,
  }
}
namespace CalsaLia.Statistics.UserOptions {
  using System;
  using ProtoBuf;
  
  
  public enum StatTypes {
	
	FilterStat = 0,
	
	SystemStat = 1,
	
	CompositeStat = 2,
  }
  /// <summary>
  /// 	Values of system stats container
  /// </summary>
  public enum SystemStats {
	
	/// <summary>
	/// 	Hand number
	/// </summary>
	[System.ComponentModel.Description(@"Hands")]
	Hands = 1,
	
	/// <summary>
	/// 	WTSD
	/// </summary>
	[System.ComponentModel.Description(@"WTSD")]
	WTSD = 2,
	
	/// <summary>
	/// 	Aggression factor
	/// </summary>
	[System.ComponentModel.Description(@"Aggression factor")]
	AggressionFactor = 3,
  }
  /// <summary>
  /// 	Filter Container types
  /// </summary>
  public enum FilterContainerTypes {
	
	/// <summary>
	/// 	Preflop diagram cell
	/// </summary>
	PreflopDiagram = 0,
	
	/// <summary>
	/// 	Classic Filter container for filter window
	/// </summary>
	HandList = 1,
	
	/// <summary>
	/// 	Container for postflop stats
	/// </summary>
	PostflopDiagram = 2,
	
	/// <summary>
	/// 	Postflop cell
	/// </summary>
	TableCell = 3,
  }
  
  /// <summary>
  /// 	Types of filter list element
  /// </summary>
  [ProtoContractAttribute()]
  public enum FilterListElementTypes {
	
	/// <summary>
	/// 	Filter
	/// </summary>
	Filter = 0,
	
	/// <summary>
	/// 	System stat
	/// </summary>
	SystemStat = 1,
  }
}
