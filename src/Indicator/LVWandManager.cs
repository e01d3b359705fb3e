/*
 * Maps instrument names to their stored wand sets, with one LVWandI per name found by a linear
 * search using exact, case-sensitive string comparison.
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
    public class LVWandManager
    {
        private List<LVWandI> WandsInternal;

        public LVWandManager()
        {
            WandsInternal = new List<LVWandI>();
        }
        public List<LVWand> GetWands(string InstrumentName)
        {
            for (int i = 0; i < WandsInternal.Count; i++)
            {
                if (WandsInternal[i].GetInstrumentName() == InstrumentName)
                {
                    return WandsInternal[i].GetWands();
                }
            }
            // Null means no entry exists for this name; a registered name always returns a list,
            // possibly empty.
            return null;
        }
        public void SetWands(string InstrumentName, List<LVWand> Wands)
        {
            for (int i = 0; i < WandsInternal.Count; i++)
            {
                if (WandsInternal[i].GetInstrumentName() == InstrumentName)
                {
                    WandsInternal[i].SetWands(Wands);
                    return;
                }
            }
            // Only a name not already present gets a new entry, so repeated SetWands calls for one
            // name replace its wands in place instead of adding duplicates.
            WandsInternal.Add(new LVWandI(InstrumentName, Wands));
        }
    };
}
