/*
 * Keeps a list of price entries, each holding total, up and down volume, a volume ratio and a tick
 * count, and answers lookups by exact price. MergeFrom folds another bucket's volume in by price,
 * then sorts by ascending price and refreshes ratios against TotalVolume. The range methods rely
 * on that sorted order, because they walk the index span between the matched low and high prices.
 * Lookups that miss return zero or -1 instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace NinjaTrader.Indicator
{
	public partial class WelvaVio
	{
		private partial class BucketAccessors
		{
			/// <summary>
			/// Matches on exact price equality. A matched price gains the other entry's total
			/// volume; an unmatched price becomes a new entry whose direction is UP and whose
			/// direction volume is its full total. For example, merging 1.25 with volume 40 into a
			/// bucket without 1.25 records 40 of up volume there.
			/// </summary>
			public void MergeFrom(BucketAccessors other)
			{
				for (int index = 0; index < GetCount(other.entries); index++)
				{
					bool notFound = true;
					for (int own = 0; own < GetCount(this.entries); own++)
					{
						if (GetPrice(this.entries[own]) == GetPrice(other.entries[index]))
						{
							AddToTotalVolume(this.entries[own], ReadTotalVolume(other.entries[index]));
							notFound = false;
							break;
						}
					}
					if (notFound)
					{
						this.AddEntry(GetPrice(other.entries[index]), ReadTotalVolume(other.entries[index]), WelvaVioTickDirection.UP, ReadTotalVolume(other.entries[index]));
					}
				}
				// Sorting must come before ratio updates so that later range walks see entries in
				// ascending price order.
				this.SortEntries();
				this.UpdateVolumeRatios();
			}

			/// <summary>
			/// Only prices already present here are reduced; prices found only in the other bucket
			/// are ignored. Unlike MergeFrom, this neither re-sorts nor refreshes ratios, so
			/// callers must call UpdateVolumeRatios afterward if they need current ratios.
			/// </summary>
			public void SubtractFrom(BucketAccessors other)
			{
				for (int own = 0; own < GetCount(this.entries); own++)
				{
					for (int index = 0; index < GetCount(other.entries); index++)
					{
						if (GetPrice(this.entries[own]) == GetPrice(other.entries[index]))
						{
							AddToTotalVolume(this.entries[own], -ReadTotalVolume(other.entries[index]));
							break;
						}
					}
				}
			}

			/// <summary>
			/// The strict greater-than keeps the first, lowest-priced entry on ties. If every ratio
			/// is zero, the first entry's price is returned.
			/// </summary>
			public double FindPeakPrice()
			{
				int best = 0;
				float max = 0f;
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					if (ReadVolumeRatio(this.entries[index]) > max)
					{
						best = index;
						max = ReadVolumeRatio(this.entries[index]);
					}
				}
				return GetPrice(this.entries[best]);
			}

			/// <summary>
			/// Returns 0 when no entry inside the inclusive [low, high] band has a ratio above
			/// zero.
			/// </summary>
			public double FindPeakPriceInRange(double low, double high)
			{
				int best = -1;
				float max = 0f;
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					if (GetPrice(this.entries[index]) <= high && GetPrice(this.entries[index]) >= low && ReadVolumeRatio(this.entries[index]) > max)
					{
						best = index;
						max = ReadVolumeRatio(this.entries[index]);
					}
				}
				if (best == -1)
				{
					return 0d;
				}
				return GetPrice(this.entries[best]);
			}

			public float GetVolumeRatioAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return 0f;
				}
				return ReadVolumeRatio(this.entries[index]);
			}

			private void AddEntry(double price, long volume, WelvaVioTickDirection direction, long directionVolume)
			{
				this.entries.Add(new TickEntry(price, volume, direction, directionVolume));
			}

			/// <summary>
			/// Linear scan with exact double comparison, so a price must match the stored value bit
			/// for bit.
			/// </summary>
			public int IndexOfPrice(double price)
			{
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					if (GetPrice(this.entries[index]) == price)
					{
						return index;
					}
				}
				return -1;
			}

			public void UpdateVolumeRatios()
			{
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					ApplyVolumeRatio(this.entries[index], this.TotalVolume);
				}
			}

			public void ResetTickCounts()
			{
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					ApplyTickCount(this.entries[index], 0);
				}
			}

			/// <summary>
			/// Prices not in the list are silently skipped rather than added.
			/// </summary>
			public void AdvanceTickCountAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return;
				}
				AdvanceTickCounter(this.entries[index]);
			}

			public void SetTickCountAtPrice(double price, int count)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return;
				}
				ApplyTickCount(this.entries[index], count);
			}

			public int GetTickCountAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return 0;
				}
				return ReadTickCount(this.entries[index]);
			}

			private void SortEntries()
			{
				// The comparison delegate is created once and cached in priceComparison for later
				// sorts.
				if (priceComparison == null)
				{
					priceComparison = new Comparison<TickEntry>(ComparePrices);
				}
				this.entries.Sort(priceComparison);
			}

			public long GetVolumeAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return 0L;
				}
				return ReadTotalVolume(this.entries[index]);
			}

			public long GetUpVolumeAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return 0L;
				}
				return ReadUpVolume(this.entries[index]);
			}

			public long GetDownVolumeAtPrice(double price)
			{
				int index = this.IndexOfPrice(price);
				if (index == -1)
				{
					return 0L;
				}
				return ReadDownVolume(this.entries[index]);
			}

			public float GetUpVolumeRatio()
			{
				long up = 0L;
				long down = 0L;
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					up += ReadUpVolume(this.entries[index]);
					down += ReadDownVolume(this.entries[index]);
				}
				// With no up or down volume at all, the float division 0/0 yields NaN.
				return (float)up / (float)(up + down);
			}

			public float GetUpVolumeRatioInRange(double low, double high)
			{
				GetPrice(this.entries[0]);
				GetPrice(this.entries[GetCount(this.entries) - 1]);
				// A low or high that is not an exact stored price widens the span to the first or
				// last entry, respectively.
				int start = this.IndexOfPrice(low);
				if (start == -1)
				{
					start = 0;
				}
				int end = this.IndexOfPrice(high);
				if (end == -1)
				{
					end = GetCount(this.entries) - 1;
				}
				long up = 0L;
				long down = 0L;
				for (int index = start; index <= end; index++)
				{
					up += ReadUpVolume(this.entries[index]);
					down += ReadDownVolume(this.entries[index]);
				}
				return (float)up / (float)(up + down);
			}

			/// <summary>
			/// Example: prices 1.0, 1.5 and 2.0 with volumes 10, 20 and 30, and low 1.5 with high
			/// 2.0, give start 1, end 2 and total 50. Every ratio is reset, then only 1.5 and 2.0
			/// receive ratios computed against 50.
			/// </summary>
			public void UpdateVolumeRatiosInRange(double low, double high)
			{
				GetPrice(this.entries[0]);
				GetPrice(this.entries[GetCount(this.entries) - 1]);
				int start = this.IndexOfPrice(low);
				if (start == -1)
				{
					start = 0;
				}
				int end = this.IndexOfPrice(high);
				if (end == -1)
				{
					end = GetCount(this.entries) - 1;
				}
				long total = 0L;
				for (int index = start; index <= end; index++)
				{
					total += ReadTotalVolume(this.entries[index]);
				}
				for (int index = 0; index < GetCount(this.entries); index++)
				{
					ResetVolumeRatio(this.entries[index]);
				}
				for (int index = start; index <= end; index++)
				{
					// Re-checks the band because a widened span can include prices outside [low,
					// high].
					if (GetPrice(this.entries[index]) <= high && GetPrice(this.entries[index]) >= low)
					{
						ApplyVolumeRatio(this.entries[index], total);
					}
				}
			}

			/// <summary>
			/// Orders entries by ascending price for List.Sort.
			/// </summary>
			private static int ComparePrices(object first, object second)
			{
				return GetPrice(first).CompareTo(GetPrice(second));
			}

			internal static double GetPrice(object entry)
			{
				return ((TickEntry)entry).GetPrice();
			}

			internal static int GetCount(object list)
			{
				return ((List<TickEntry>)list).Count;
			}
		}
	}
}
