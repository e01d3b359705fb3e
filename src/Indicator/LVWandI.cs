/*
 * Keeps one instrument's name with its own list of new LVWand objects built from the wands passed
 * in, so adding or removing entries in the caller's list later does not change the stored set. The
 * constructor goes through SetWands, and GetWands hands back the stored list itself, so edits made
 * through it change this entry directly.
 */
#region Using declarations
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using System.Collections.Generic;
#endregion

namespace NinjaTrader.Indicator
{
    public class LVWandI
    {
        private string InstrumentName;
        private List<LVWand> Wands = new List<LVWand>();
        public LVWandI(string InstrumentName, List<LVWand> Wands)
        {
            this.InstrumentName = InstrumentName;
            SetWands(Wands);
        }
        public string GetInstrumentName()
        {
            return InstrumentName;
        }
        public List<LVWand> GetWands()
        {
            return Wands;
        }
        public void SetWands(List<LVWand> Wands)
        {
            // A null argument leaves an empty list instead of null, so GetWands on this object
            // never returns null.
            this.Wands = new List<LVWand>();
            if (null != Wands)
            {
                for (int i = 0; i < Wands.Count; i++)
                {
                    LVWand Wand = new LVWand(Wands[i].StartY, Wands[i].EndY, Wands[i].StartBarsAgo, Wands[i].EndBarsAgo, Wands[i].StartTime, Wands[i].EndTime);

                    Wand.ColorModeInUse = Wands[i].ColorModeInUse;
                    Wand.ExpandDownInUse = Wands[i].ExpandDownInUse;
                    Wand.ExpandRightInUse = Wands[i].ExpandRightInUse;
                    Wand.InformationInUse = Wands[i].InformationInUse;
                    Wand.OpacityModeInUse = Wands[i].OpacityModeInUse;
                    Wand.TraceAllowedInUse = Wands[i].TraceAllowedInUse;
                    Wand.GrowInUse = Wands[i].GrowInUse;
                    // WithinWand is not carried over: every stored wand starts with it false,
                    // whatever the source wand held.
                    Wand.WithinWand = false;
                    Wand.HideAll = Wands[i].HideAll;
                    this.Wands.Add(Wand);
                }
            }
        }
    };
}
