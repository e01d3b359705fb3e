/*
 * Keeps per-price trade volume records and per-instrument sets of chart wand regions. TradeRecord
 * adds up total, up and down volume and a call count at one price, and can compute its total as a
 * fraction of a caller-supplied divisor. LVWandHD holds a region's price and bar bounds plus the
 * screen rectangles and mode values for its controls, and Update puts those bounds in order.
 * LVWandIHD pairs an instrument name with a copied wand list, and LVWandManagerHD finds or adds
 * that entry by name. Most constructors call a shared startup trigger before setting fields.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.Indicator
{

	public partial class WelvaVioHD : Indicator
	{

		#region Variables

		private partial class AccumulatorHost
		{

		private partial class TradeRecord
		{

		static TradeRecord()
		{
		InitializeAccumulatorStatics();
		}

		/// <summary>
		/// This constructor counts the new record as one trade with no up or down split.
		/// </summary>
		public TradeRecord(double tradePrice, long volume)
		{
		RunStartupTasks();
		totalVolume = volume;
		price = tradePrice;
		
		upVolume = 0L;
		downVolume = 0L;
		
		tradeCount = 1L;
		
		ratio = 0f;
		
		count = 0;
		}

		public TradeRecord(double tradePrice, long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
		{
		RunStartupTasks();
		price = tradePrice;
		totalVolume = volume;
		count = 0;
		ratio = 0f;
		
		upVolume = 0L;
		
		downVolume = 0L;
		
		// The count starts at zero because AccumulateVolume below adds one, so the record ends at
		// a count of 1, as with the volume-only constructor.
		tradeCount = 0L;
		
		AccumulateVolume(direction, directionalVolume);
		}

		public double GetPrice()
		{
		return price;
		}

		/// <summary>
		/// Any direction other than DOWN counts as up volume. Each call adds one to tradeCount
		/// whatever the volume, so three calls with zero volume give a count of 3.
		/// </summary>
		public void AccumulateVolume(WelvaVioTickDirectionHD direction, long volume)
		{
		tradeCount++;
		
		if(direction == WelvaVioTickDirectionHD.DOWN)
		{
		downVolume += volume;
		}
		else
		{
		upVolume += volume;
		}
		}

		/// <summary>
		/// The total and directional amounts are passed separately, so the total can hold volume
		/// given to neither side.
		/// </summary>
		public void AddAndAccumulate(long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
		{
		totalVolume += volume;
		
		AccumulateVolume(direction, directionalVolume);
		}

		/// <summary>
		/// This overwrites rather than adds, and leaves the total and tradeCount unchanged; every
		/// direction other than DOWN overwrites up volume.
		/// </summary>
		public void SetDirectionalVolume(WelvaVioTickDirectionHD direction, long volume)
		{
		if(direction == WelvaVioTickDirectionHD.DOWN)
		{
		downVolume = volume;
		}
		else
		{
		upVolume = volume;
		}
		}

		public void SetTotalAndDirectionalVolume(long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
		{
		totalVolume = volume;
		
		SetDirectionalVolume(direction, directionalVolume);
		}

		public void AddToTotal(long volume)
		{
		totalVolume += volume;
		}

		public void AddToUpVolume(long volume)
		{
		upVolume += volume;
		}

		public void AddToDownVolume(long volume)
		{
		downVolume += volume;
		}

		/// <summary>
		/// The ratio is this level's total as a share of divisor: a total of 250 with a divisor of
		/// 1000 gives 0.25. A zero total or zero divisor gives 0 instead of a division. The float
		/// conversion can round very large longs.
		/// </summary>
		public void ComputeRatio(long divisor)
		{
		if(totalVolume == 0d || divisor == 0d)
		{
		ratio = 0f;
		}
		else
		{
		ratio = (float)totalVolume / (float)divisor;
		}
		}

		/// <summary>
		/// This cycles the counter through 0, 1, 2 and back to 0: from 2 it rises to 3 and is
		/// reset. SetCounter can store values outside that range, and a later advance wraps only
		/// once the value exceeds 2.
		/// </summary>
		public void AdvanceCounter()
		{
		count++;
		
		if(count > 2)
		{
		count = 0;
		}
		}

		public void SetCounter(int value)
		{
		count = value;
		}

		public int GetCounter()
		{
		return count;
		}

		public float GetRatio()
		{
		return ratio;
		}

		public void ResetRatio()
		{
		ratio = 0f;
		}

		public long GetTotalVolume()
		{
		return totalVolume;
		}

		/// <summary>
		/// This returns tradeCount, the number of accumulate calls plus one for a record built by
		/// the volume-only constructor.
		/// </summary>
		public long GetLevelCount()
		{
		return tradeCount;
		}

		public long GetUpVolume()
		{
		return upVolume;
		}

		public long GetDownVolume()
		{
		return downVolume;
		}

		internal static void RunStartupTasks()
		{
		Startup.InitializationTrigger.Touch();
		}

		internal static bool AlwaysTrue()
		{
		return true;
		}

		internal static bool AlwaysFalse()
		{
		return false;
		}

		internal static void InitializeAccumulatorStatics()
		{
		ColumnStatics.Bootstrapper.InitializeType();
		}
		
		}
		
		}

		/// <summary>
		/// Holds one colour as three 8-bit channels, each from 0 to 255.
		/// </summary>
		private struct RgbColor
		{
		public byte Red;

		public byte Green;

		public byte Blue;
		}

		#endregion
		
		}


	public partial class LVWandHD
	{
		/// <summary>
		/// After Update, StartY is the higher or equal price bound and EndY the lower.
		/// </summary>
		public double StartY;
		public double EndY;
		/// <summary>
		/// After Update, StartBarsAgo is the older or equal bar, and StartTime and EndTime are
		/// swapped along with the bar indices.
		/// </summary>
		public int StartBarsAgo;
		public int EndBarsAgo;
		public DateTime StartTime;
		public DateTime EndTime;
		public Rectangle ColorModeRect;
		public Rectangle OpacityModeRect;
		public Rectangle ExpandRightRect;
		public Rectangle ExpandDownRect;
		public Rectangle HistRectangle;
		public Rectangle TracerAllowedRect;
		public Rectangle InformationToggleRect;
		public Rectangle ControlsRect;
		public Rectangle RemoveRect;
		public Rectangle GrowRect;
		/// <summary>
		/// The constructor fills both arrays with four empty rectangles.
		/// </summary>
		public Rectangle[] MoveRects;
		public Rectangle[] SizeRects;
		public bool WithinWand;
		public int ColorModeInUse;
		public int OpacityModeInUse;
		public int ExpandRightInUse;
		public int ExpandDownInUse;
		public int MouseTracerXPx;
		public int TraceAllowedInUse;
		public int InformationInUse;
		public int GrowInUse;
		public bool Sizing;
		public bool Dragging;
		public bool Growing;
		public int SizingMode;
		public bool HideAll;
		public bool Draw;

		static LVWandHD()
		{
		InitializeWandStatics();
		}

		/// <summary>
		/// When TryDecodePayload returns false, the constructor returns before any assignment.
		/// MoveRects and SizeRects then stay null and Draw stays false.
		/// </summary>
		public LVWandHD(double StartY, double EndY, int StartBarsAgo, int EndBarsAgo, DateTime StartTime, DateTime EndTime)
		{
		if(!Security.Native.NativeCryptoHelper.TryDecodePayload(168))
		{
		return;
		}
		RunStartupTasks();
		this.StartY = StartY;
		this.EndY = EndY;
		this.StartBarsAgo = StartBarsAgo;
		this.EndBarsAgo = EndBarsAgo;
		this.StartTime = StartTime;
		this.EndTime = EndTime;
		
		ColorModeRect = Rectangle.Empty;
		OpacityModeRect = Rectangle.Empty;
		ExpandRightRect = Rectangle.Empty;
		ExpandDownRect = Rectangle.Empty;
		HistRectangle = Rectangle.Empty;
		TracerAllowedRect = Rectangle.Empty;
		
		InformationToggleRect = Rectangle.Empty;
		ControlsRect = Rectangle.Empty;
		RemoveRect = Rectangle.Empty;
		GrowRect = Rectangle.Empty;
		
		SizeRects = new Rectangle[4];
		SizeRects[0] = Rectangle.Empty;
		SizeRects[1] = Rectangle.Empty;
		SizeRects[2] = Rectangle.Empty;
		SizeRects[3] = Rectangle.Empty;
		
		MoveRects = new Rectangle[4];
		MoveRects[0] = Rectangle.Empty;
		MoveRects[1] = Rectangle.Empty;
		MoveRects[2] = Rectangle.Empty;
		MoveRects[3] = Rectangle.Empty;
		
		Draw = true;
		
		}

		/// <summary>
		/// Puts the bounds in order: StartY 100 and EndY 105 become 105 and 100. Times swap only
		/// with the bar indices, never with the prices. Equal values are left as they are.
		/// </summary>
		public void Update()
		{
		int barsAgo;
		DateTime time;
		double y;
		
		if(StartY < EndY)
		{
		y = EndY;
		EndY = StartY;
		StartY = y;
		}
		if(StartBarsAgo < EndBarsAgo)
		{
		barsAgo = EndBarsAgo;
		EndBarsAgo = StartBarsAgo;
		StartBarsAgo = barsAgo;
		
		time = EndTime;
		EndTime = StartTime;
		StartTime = time;
		}
		}

		internal static void RunStartupTasks()
		{
		Startup.InitializationTrigger.Touch();
		}

		internal static bool ReturnTrue()
		{
		return true;
		}

		internal static bool ReturnFalse()
		{
		return false;
		}

		internal static DateTime GetCurrentTime()
		{
		return DateTime.Now;
		}

		internal static void InitializeWandStatics()
		{
		ColumnStatics.Bootstrapper.InitializeType();
		}
		
		}

	public partial class LVWandIHD
	{
		
		private string instrumentName;

		
		private List<LVWandHD> wands;

		static LVWandIHD()
		{
		InitializeWandInstrumentStatics();
		}

		public LVWandIHD(string InstrumentName, List<LVWandHD> Wands)
		{
		instrumentName = InstrumentName;
		// The list is set to an empty one first, so GetWands has a list even when SetWands returns
		// early.
		wands = new List<LVWandHD>();
		SetWands(Wands);
		}

		public string GetInstrumentName()
		{
		return instrumentName;
		}

		/// <summary>
		/// Returns the stored list itself, so a caller's changes alter what this entry holds.
		/// </summary>
		public List<LVWandHD> GetWands()
		{
		return wands;
		}

		public void SetWands(List<LVWandHD> Wands)
		{
		if(Security.Native.NativeCryptoHelper.TryDecodePayload(176))
		{
		return;
		}
		// Each wand is rebuilt through its constructor, and its mode values are copied across.
		// Later edits to the caller's wands therefore do not reach the stored copies. WithinWand
		// is reset to false, while rectangles, drag and size state are left as the new wand's
		// constructor sets them. A null list leaves the stored list empty.
		wands = new List<LVWandHD>();
		if(Wands != null)
		{
		for (int i = 0; i < Wands.Count; i++)
		{
		
		LVWandHD LVWand;
		LVWand = new LVWandHD(Wands[i].StartY, Wands[i].EndY, Wands[i].StartBarsAgo, Wands[i].EndBarsAgo, Wands[i].StartTime, Wands[i].EndTime);
		LVWand.ColorModeInUse = Wands[i].ColorModeInUse;
		LVWand.ExpandDownInUse = Wands[i].ExpandDownInUse;
		LVWand.ExpandRightInUse = Wands[i].ExpandRightInUse;
		LVWand.InformationInUse = Wands[i].InformationInUse;
		LVWand.OpacityModeInUse = Wands[i].OpacityModeInUse;
		LVWand.TraceAllowedInUse = Wands[i].TraceAllowedInUse;
		LVWand.GrowInUse = Wands[i].GrowInUse;
		LVWand.WithinWand = false;
		LVWand.HideAll = Wands[i].HideAll;
		wands.Add(LVWand);
		
		}
		}
		}

		internal static void InitializeWandInstrumentStatics()
		{
		ColumnStatics.Bootstrapper.InitializeType();
		}
		
		}

	public partial class LVWandManagerHD
	{
		
		private List<LVWandIHD> instruments;

		static LVWandManagerHD()
		{
		InitializeManagerStatics();
		}

		public LVWandManagerHD()
		{
		RunStartupTasks();
		instruments = new List<LVWandIHD>();
		}

		
		/// <summary>
		/// Does a linear search with exact string equality, and returns null when no entry has the
		/// name.
		/// </summary>
		public List<LVWandHD> GetWands(string InstrumentName)
		{
		for (int i = 0; i < instruments.Count; i++)
		{
		if(instruments[i].GetInstrumentName() == InstrumentName)
		{
		return instruments[i].GetWands();
		}
		}
		return null;
		}

		
		/// <summary>
		/// Replaces the wands of the first entry with this name, or else appends a new entry, so
		/// this method adds at most one entry per name.
		/// </summary>
		public void SetWands(string InstrumentName, List<LVWandHD> Wands)
		{
		for (int i = 0; i < instruments.Count; i++)
		{

		if (instruments[i].GetInstrumentName() == InstrumentName)
		{
		instruments[i].SetWands(Wands);
		return;
		}
		}
		instruments.Add(new LVWandIHD(InstrumentName, Wands));
		}
		
		
		internal static void RunStartupTasks()
		{
		Startup.InitializationTrigger.Touch();
		}

		
		internal static bool ProvideTrue()
		{
		return true;
		}

		
		internal static bool ProvideFalse()
		{
		return false;
		}

		
		internal static void InitializeManagerStatics()
		{
		ColumnStatics.Bootstrapper.InitializeType();
		}
		
		}

}
