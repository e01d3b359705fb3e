#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Gui.Chart;
using Security.Native;
#endregion

// This namespace holds all indicators
namespace NinjaTrader.Indicator
{
    /// <summary>
    /// Helps measure volume in a certain price area in the chart
    /// </summary>
    public partial class WelvaVio : Indicator
    {
        #region Plot
        /// <summary>
        /// Draws the volume profile, value area and controls of every wand on the chart
        /// </summary>
        /// <param name="graphics">Graphics object on which the indicator can be plotted</param>
        /// <param name="bounds">Bounding rectangle of the current panel</param>
        /// <param name="min">Minimum value on the Y axis of the chart</param>
        /// <param name="max">Maximum value on the Y axis of the chart</param>
        public override void Plot(Graphics graphics, Rectangle bounds, double min, double max)
        {
			if(NativeCryptoHelper.TryDecodePayload(60))
				return;
			if(!IsLicenseValid())
				return;
			if(GetBars(this) == null)
				return;
			if(GetChartControl(this) == null)
				return;
			if(GetCurrentBar(this) == -1)
				return;
			if(GetFirstBarPainted(this) == -1)
				return;
			if(wands == null)
				return;
			if(GetScaleJustification(this) != ScaleJustification.Right)
				SetScaleJustification(this, ScaleJustification.Right);
			if(!GetOverlay(this))
				SetOverlay(this, true);
			CallBasePlot(this, graphics, bounds, min, max);

			SmoothingMode savedSmoothingMode = GetSmoothingMode(graphics);
			SetSmoothingMode(graphics, SmoothingMode.AntiAlias);
			minPrice = min;
			maxPrice = max;
			panelBounds = bounds;
			try
			{
				SetPenColor(outlinePen, borderColor);
				if(drawStep == 0)
				{
					DrawLine(graphics, outlinePen, mouseX - 4, mouseY - 2, mouseX + 10, mouseY - 2);
					DrawLine(graphics, outlinePen, mouseX - 4, mouseY - 2, mouseX - 4, mouseY + 10);
				}
				else if(drawStep == 1)
				{
					int clickY = GetYByValue(GetChartControl(this), this, RoundToTickSize(GetMasterInstrument(GetInstrument(this)), BinMidpoint(GetPriceAtY(lastMouseY), binSize)));
					int cursorY = GetYByValue(GetChartControl(this), this, RoundToTickSize(GetMasterInstrument(GetInstrument(this)), BinMidpoint(GetPriceAtY(mouseY), binSize)));
					int clickX = GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], ((int[])GetCurrentBars(this))[0] - 1 - GetBarsAgoAtX(lastMouseX));
					int cursorX = GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], ((int[])GetCurrentBars(this))[0] - 1 - GetBarsAgoAtX(mouseX));
					DrawRectangle(graphics, outlinePen, MinOf(clickX, cursorX) - (int)(1.8 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), MinOf(clickY, cursorY), AbsInt(clickX - cursorX) + (int)(3.6 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), AbsInt(clickY - cursorY));
				}

				bool drawOverTickLimit = false;
				for(int ghostCt = 0; ghostCt < GetWandCount(wands); ++ghostCt)
				{
					double endPrice = BinMidpoint(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MaxDouble(wands[ghostCt].StartY, wands[ghostCt].EndY)), binSize);
					double startPrice = BinMidpoint(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MinDouble(wands[ghostCt].StartY, wands[ghostCt].EndY)), binSize);

					int startBars = MaxOf(0, MinOf(((int[])GetCurrentBars(this))[0] - wands[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wands[ghostCt].EndBarsAgo));
					int endBars = MinOf(((int[])GetCurrentBars(this))[0], MaxOf(((int[])GetCurrentBars(this))[0] - wands[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wands[ghostCt].EndBarsAgo));

					if(wands[ghostCt].Dragging || wands[ghostCt].Sizing)
					{
						double lastMousePrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), GetPriceAtY(lastMouseY));
						int lastMouseBarsAgo = GetBarsAgoAtX(lastMouseX);

						double mousePrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), GetPriceAtY(mouseY));
						int mouseBarsAgo = GetBarsAgoAtX(mouseX);

						double priceMove = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), mousePrice - lastMousePrice);
						int barsAgoMove = mouseBarsAgo - lastMouseBarsAgo;
						if(wands[ghostCt].Dragging)
						{
							// drag
							wands[ghostCt].StartY = MaxDouble(0, wands[ghostCt].StartY + priceMove);
							wands[ghostCt].EndY = MaxDouble(0, wands[ghostCt].EndY + priceMove);

							int newStartBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].StartBarsAgo + barsAgoMove));
							int newEndBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].EndBarsAgo + barsAgoMove));

							if(AbsInt(startBars - endBars) == AbsInt(newStartBarsAgo - newEndBarsAgo))
							{
								wands[ghostCt].StartBarsAgo = newStartBarsAgo;
								wands[ghostCt].EndBarsAgo = newEndBarsAgo;
								wands[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].StartBarsAgo);
								wands[ghostCt].EndTime  = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].EndBarsAgo);
							}
						}
						else
						{
							// sizing
							if(wands[ghostCt].SizingMode == 0)
							{
								// top
								wands[ghostCt].StartY = MaxDouble(0, wands[ghostCt].StartY + priceMove);
								wands[ghostCt].StartBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].StartBarsAgo + barsAgoMove));
								wands[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].StartBarsAgo);
							}
							else if(wands[ghostCt].SizingMode == 1)
							{
								// left
								wands[ghostCt].StartY = MaxDouble(0, wands[ghostCt].StartY + priceMove);
								wands[ghostCt].EndBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].EndBarsAgo + barsAgoMove));
								wands[ghostCt].EndTime = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].EndBarsAgo);
							}
							else if(wands[ghostCt].SizingMode == 2)
							{
								// right
								wands[ghostCt].EndY = MaxDouble(0, wands[ghostCt].EndY + priceMove);
								wands[ghostCt].EndBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].EndBarsAgo + barsAgoMove));
								wands[ghostCt].EndTime = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].EndBarsAgo);
							}
							else if(wands[ghostCt].SizingMode == 3)
							{
								// bottom
								wands[ghostCt].EndY = MaxDouble(0, wands[ghostCt].EndY + priceMove);
								wands[ghostCt].StartBarsAgo = MinOf(((int[])GetCurrentBars(this))[0] - 1, MaxOf(0, wands[ghostCt].StartBarsAgo + barsAgoMove));
								wands[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wands[ghostCt].StartBarsAgo);
							}
						}
						if(mouseX > GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], ((int[])GetCurrentBars(this))[0]))
						{
							if(wands[ghostCt].Dragging || wands[ghostCt].SizingMode == 1 || wands[ghostCt].SizingMode == 2)
							{
								wands[ghostCt].EndBarsAgo = 0;
							}
							else
							{
								wands[ghostCt].StartBarsAgo = 0;
							}
						}
						endPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MaxDouble(wands[ghostCt].StartY, wands[ghostCt].EndY));
						startPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MinDouble(wands[ghostCt].StartY, wands[ghostCt].EndY));

						startBars = MaxOf(0, MinOf(((int[])GetCurrentBars(this))[0] - wands[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wands[ghostCt].EndBarsAgo));
						endBars = MinOf(((int[])GetCurrentBars(this))[0], MaxOf(((int[])GetCurrentBars(this))[0] - wands[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wands[ghostCt].EndBarsAgo));

						lastMouseX = mouseX;
						lastMouseY = mouseY;
					}

					int startY = GetYByValue(GetChartControl(this), this, endPrice);
					int endY = GetYByValue(GetChartControl(this), this, startPrice);
					int startX = GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], startBars);
					int endX =   GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], endBars);
					DateTime startTime = GetTimeAt(((object[])GetTimes(this))[0], ((int[])GetCurrentBars(this))[0] - MinOf(((int[])GetCurrentBars(this))[0] - 1, startBars - 1));
					DateTime endTime = GetTimeAt(((object[])GetTimes(this))[0], ((int[])GetCurrentBars(this))[0] - endBars);

					TimeSpan timeSpan = endTime.Subtract(startTime);

					int xSpan = AbsInt(endX - startX);
					if(xSpan == 0)
						xSpan = GetBarSpace(GetChartControl(this)) * 2;

					int addToPixels = 0;
					if(wands[ghostCt].GrowInUse > 0)
					{
						addToPixels = (int)((bounds.Right - endX) * (wands[ghostCt].GrowInUse / 3.0f));
					}

					// get lowest low and highest high inside the wand
					double min_volume = Double.MaxValue;
					double max_volume = Double.MinValue;
					for(int ii = ((int[])GetCurrentBars(this))[0] - startBars; ii >= ((int[])GetCurrentBars(this))[0] - endBars; --ii)
					{
						min_volume = MinDouble(min_volume, MaxDouble(startPrice, GetSeriesValue(((object[])GetLows(this))[0], ii)));
						max_volume = MaxDouble(max_volume, MinDouble(endPrice, GetSeriesValue(((object[])GetHighs(this))[0], ii)));
					}

					int priceLevels = MaxOf(1, (int)(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), AbsDouble(max_volume - min_volume)) / binSize));

					if(priceLevels >= 500)
					{
						drawOverTickLimit = true;
					}
					bool drawVolHist = true;
					if(priceLevels <= 0)
					{
						drawVolHist = false;
					}

					try
					{
						int row = 0;
						long totalVolume = 0;
						long barVolume = 0;
						long maxRowVolume = 0;
						long upVolume = 0;
						long downVolume = 0;
						double lowestTraded = Double.MaxValue;
						double highestTraded = Double.MinValue;
						double volumeWeightedSum = 0;
						double pocPrice = 0;
						int pocRow = 0;
						int firstRow = -1;
						int lastRow = -1;
						double areaHigh = 0;
						double areaLow = 0;

						if(drawVolHist)
						{
							long[] rowVolumes = new long[priceLevels + 2];
							double[] rowPrices = new double[priceLevels + 2];

							// volume per price row
							double price = BinMidpoint(min_volume, binSize);
							while(price <= BinMidpoint(max_volume, binSize))
							{
								rowVolumes[row] = 0;
								rowPrices[row] = price;
								for(int barIndex = startBars; barIndex <= endBars; barIndex++)
								{
									if(GetVolumeAtPrice(volumeBars[barIndex - 1], price) != 0)
									{
										lowestTraded = MinDouble(lowestTraded, price);
										highestTraded = MaxDouble(highestTraded, price);
										if(firstRow == -1)
											firstRow = row;
										lastRow = row;
									}
									rowVolumes[row] += GetVolumeAtPrice(volumeBars[barIndex - 1], price);
									upVolume += GetUpVolumeAtPrice(volumeBars[barIndex - 1], price);
									downVolume += GetDownVolumeAtPrice(volumeBars[barIndex - 1], price);
								}
								if(maxRowVolume < rowVolumes[row])
								{
									maxRowVolume = rowVolumes[row];
									pocPrice = price;
									pocRow = row;
								}
								totalVolume += rowVolumes[row];
								volumeWeightedSum += rowVolumes[row] * price;
								row++;
								if(row >= priceLevels + 2)
									break;
								price = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), price + binSize);
							}

							// volume per bar
							upVolume = 0;
							downVolume = 0;
							for(int barOffset = startBars; barOffset <= endBars; barOffset++)
							{
								int barsAgo = ((int[])GetCurrentBars(this))[0] - barOffset;
								barVolume += (long)GetSeriesValue(GetVolume(this), barsAgo);
								long barWeight = weightSdUpDown ? (long)GetSeriesValue(((object[])GetVolumes(this))[0], barsAgo) : 1L;
								if(GetDataSeriesValue(barDirections, barsAgo) > 0)
									upVolume += barWeight;
								else if(GetDataSeriesValue(barDirections, barsAgo) < 0)
									downVolume += barWeight;
							}

							// several rows with the maximum volume: take the one nearest the middle
							double midPrice = (highestTraded + lowestTraded) / 2;
							double volumeAbove = 0;
							double volumeBelow = 0;
							int pocCount = 0;
							double closestDistance = midPrice;
							double previousDistance = midPrice;
							int closestRow = 0;
							int previousRow = 0;
							float volumeScale = (float)totalVolume / (float)maxRowVolume;
							row = 0;
							double rowPrice = BinMidpoint(min_volume, binSize);
							while(rowPrice <= BinMidpoint(max_volume, binSize))
							{
								if(row >= firstRow && row <= lastRow)
								{
									if(rowPrice > midPrice)
										volumeAbove += rowVolumes[row];
									if(rowPrice < midPrice)
										volumeBelow += rowVolumes[row];
									if(rowVolumes[row] == maxRowVolume)
									{
										pocCount++;
										if(AbsDouble(midPrice - rowPrice) <= closestDistance)
										{
											previousDistance = closestDistance;
											previousRow = closestRow;
											closestDistance = AbsDouble(midPrice - rowPrice);
											closestRow = row;
										}
									}
								}
								row++;
								if(row >= priceLevels + 2)
									break;
								rowPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), rowPrice + binSize);
							}
							if(pocCount > 1)
							{
								if(closestDistance != previousDistance)
								{
									pocPrice = rowPrices[closestRow];
									pocRow = closestRow;
								}
								else if(volumeAbove == volumeBelow)
								{
									pocPrice = rowPrices[previousRow];
									pocRow = previousRow;
								}
								else if(volumeAbove > volumeBelow)
								{
									pocPrice = rowPrices[closestRow];
									pocRow = closestRow;
								}
								else
								{
									pocPrice = rowPrices[previousRow];
									pocRow = previousRow;
								}
							}

							// value area
							if(valueAreaMethod != 1)
							{
								double accumulated = rowVolumes[pocRow];
								int upperRow = pocRow + 1;
								int lowerRow = pocRow - 1;
								while(accumulated / totalVolume < pctOfVolumeInVa / 100d)
								{
									double upperVolume;
									double lowerVolume;
									if(upperRow > lastRow)
										upperVolume = 0;
									else
										upperVolume = rowVolumes[upperRow];
									if(lowerRow < 0)
										lowerVolume = 0;
									else
										lowerVolume = rowVolumes[lowerRow];
									if(upperVolume == lowerVolume)
									{
										if(pocRow - lowerRow >= upperRow - pocRow)
											lowerVolume = 0;
										else
											upperVolume = 0;
									}
									if(upperVolume >= lowerVolume)
									{
										accumulated += upperVolume;
										if(upperRow <= lastRow)
											upperRow++;
									}
									if(upperVolume <= lowerVolume)
									{
										accumulated += lowerVolume;
										if(lowerRow >= 0)
											lowerRow--;
									}
									if(upperRow > lastRow && lowerRow < 0)
									{
										upperRow = lastRow + 1;
										lowerRow = -1;
										break;
									}
								}
								if(upperRow != 0)
								{
									upperRow = upperRow - 1;
									areaHigh = rowPrices[upperRow];
								}
								if(lowerRow != lastRow)
								{
									lowerRow = lowerRow + 1;
									areaLow = rowPrices[lowerRow];
								}
							}
							else
							{
								areaHigh = volumeWeightedSum / totalVolume;
								areaLow = areaHigh;
								double areaVolume = 0;
								double rangeVolume = 1e-05;
								double step = 0;
								while(areaVolume / rangeVolume < pctOfVolumeInVa / 100d)
								{
									areaLow -= step;
									areaHigh += step;
									areaVolume = 0;
									rangeVolume = 1e-05;
									for(int areaRow = firstRow; areaRow <= lastRow; areaRow++)
									{
										if(rowPrices[areaRow] > areaLow - step && rowPrices[areaRow] < areaHigh + step)
											areaVolume += rowVolumes[areaRow];
										rangeVolume += rowVolumes[areaRow];
									}
									step = binSize;
								}
							}

							// histogram bars
							row = 0;
							double barPrice = BinMidpoint(min_volume, binSize);
							while(barPrice <= BinMidpoint(max_volume, binSize))
							{
								Color barColor = GetTransparentColor();
								if(wands[ghostCt].ColorModeInUse == 0)
								{
									barColor = areaColor;
								}
								else if(wands[ghostCt].ColorModeInUse == 1)
								{
									barColor = altAreaColor;
								}
								else if(wands[ghostCt].ColorModeInUse == 2)
								{
									int colorIndex = MaxOf(0, MinOf(GetColorCount(gradientColors) - 1, (int)(100f * ((float)rowVolumes[row] / (float)totalVolume) * volumeScale) - 1));
									barColor = gradientColors[colorIndex];
								}
								else if(wands[ghostCt].ColorModeInUse == 3)
								{
									if(barPrice == pocPrice)
										barColor = pocHistColor;
									else if(barPrice == areaLow)
										barColor = valHistColor;
									else if(barPrice == areaHigh)
										barColor = vahHistColor;
								}
								int alpha = MaxOf(0, MinOf(255, (int)(255f * wands[ghostCt].OpacityModeInUse / 10f)));
								if(alpha == 0)
									alpha = InterpolateChannel(rowVolumes[row], totalVolume, volumeScale);
								SetBrushColor(areaBrush, ColorFromArgbAlpha(alpha, barColor));
								if(ColorsEqual(barColor, GetTransparentColor()))
									SetBrushColor(areaBrush, ColorFromArgbAlpha(25, gradientColors[0]));
								int maxBarWidth = xSpan + addToPixels;
								int barLength = MinOf(maxBarWidth, (int)(volumeScale * maxBarWidth * ((float)rowVolumes[row] / (float)totalVolume)));
								FillRectangle(graphics, areaBrush, startX, GetYByValue(GetChartControl(this), this, barPrice + binSize / 2d), barLength, AbsInt(GetYByValue(GetChartControl(this), this, barPrice + binSize / 2d) - GetYByValue(GetChartControl(this), this, barPrice - binSize / 2d)));
								row++;
								if(row >= priceLevels + 2)
									break;
								barPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), barPrice + binSize);
							}
						}

						wands[ghostCt].HistRectangle = new Rectangle(
							startX - (int)(1.8 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), GetYByValue(GetChartControl(this), this, endPrice + binSize / 2d),
							AbsInt(startX - endX) + (int)(3.6 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), AbsInt(GetYByValue(GetChartControl(this), this, endPrice + binSize / 2d) - GetYByValue(GetChartControl(this), this, startPrice - binSize / 2d)));

						// move handles along the edges, size handles in the corners
						wands[ghostCt].MoveRects[0] = new Rectangle(wands[ghostCt].HistRectangle.Left - 4, wands[ghostCt].HistRectangle.Top + 8, 8, wands[ghostCt].HistRectangle.Height - 16);
						wands[ghostCt].MoveRects[1] = new Rectangle(wands[ghostCt].HistRectangle.Left + 8, wands[ghostCt].HistRectangle.Top - 4, wands[ghostCt].HistRectangle.Width - 16, 8);
						wands[ghostCt].MoveRects[2] = new Rectangle(wands[ghostCt].HistRectangle.Right - 4, wands[ghostCt].HistRectangle.Top + 8, 8, wands[ghostCt].HistRectangle.Height - 16);
						wands[ghostCt].MoveRects[3] = new Rectangle(wands[ghostCt].HistRectangle.Left + 8, wands[ghostCt].HistRectangle.Bottom - 4, wands[ghostCt].HistRectangle.Width - 16, 8);
						wands[ghostCt].SizeRects[0] = new Rectangle(wands[ghostCt].HistRectangle.Left - 6, wands[ghostCt].HistRectangle.Top - 6, 12, 12);
						wands[ghostCt].SizeRects[1] = new Rectangle(wands[ghostCt].HistRectangle.Right - 6, wands[ghostCt].HistRectangle.Top - 6, 12, 12);
						wands[ghostCt].SizeRects[2] = new Rectangle(wands[ghostCt].HistRectangle.Right - 6, wands[ghostCt].HistRectangle.Bottom - 6, 12, 12);
						wands[ghostCt].SizeRects[3] = new Rectangle(wands[ghostCt].HistRectangle.Left - 6, wands[ghostCt].HistRectangle.Bottom - 6, 12, 12);

						if(wands[ghostCt].Dragging || wands[ghostCt].Sizing)
						{
							if(wands[ghostCt].Dragging)
							{
								SetPenColor(highlightPen, ColorFromArgbAlpha(155, highlightColor));
								FillRect(graphics, GetPenBrush(highlightPen), wands[ghostCt].MoveRects[activeHandleIndex]);
								DrawRect(graphics, highlightPen, wands[ghostCt].MoveRects[activeHandleIndex]);
								SetPenColor(highlightPen, highlightColor);
							}
							if(wands[ghostCt].Sizing)
							{
								SetPenColor(highlightPen, ColorFromArgbAlpha(155, highlightColor));
								FillRect(graphics, GetPenBrush(highlightPen), wands[ghostCt].SizeRects[activeHandleIndex]);
								DrawRect(graphics, highlightPen, wands[ghostCt].SizeRects[activeHandleIndex]);
								SetPenColor(highlightPen, highlightColor);
							}
						}
						else
						{
							for(int handle = 0; handle < wands[ghostCt].MoveRects.Length; handle++)
							{
								if(IntersectsWith(activeRect, wands[ghostCt].MoveRects[handle]))
								{
									SetPenColor(highlightPen, ColorFromArgbAlpha(155, highlightColor));
									FillRect(graphics, GetPenBrush(highlightPen), wands[ghostCt].MoveRects[handle]);
									DrawRect(graphics, highlightPen, wands[ghostCt].MoveRects[handle]);
									SetPenColor(highlightPen, highlightColor);
								}
								if(IntersectsWith(activeRect, wands[ghostCt].SizeRects[handle]))
								{
									SetPenColor(highlightPen, ColorFromArgbAlpha(155, highlightColor));
									FillRect(graphics, GetPenBrush(highlightPen), wands[ghostCt].SizeRects[handle]);
									DrawRect(graphics, highlightPen, wands[ghostCt].SizeRects[handle]);
									SetPenColor(highlightPen, highlightColor);
								}
							}
						}

						// set up action buttons
						int colorWidth = 35;
						int expandDownWidth = 20;
						int tracerWidth = 20;
						int expandRightWidth = 30;
						int informationWidth = 20;
						int opacityWidth = 30;
						int controlsWidth = colorWidth + expandDownWidth + expandRightWidth + tracerWidth + informationWidth + opacityWidth;

						// time span and volume of the wand
						int spanValue = (int)AbsDouble(timeSpan.TotalMinutes);
						string spanText = (string)Concat(spanValue.ToString(), NativeCryptoHelper.DecodeResourceString(682));
						if(AbsDouble(timeSpan.TotalMinutes) >= 1440d)
						{
							int days = (int)timeSpan.TotalDays;
							TimeSpan remainder = timeSpan.Subtract(new TimeSpan(days, 0, 0, 0));
							int minutes = (int)AbsDouble(remainder.TotalMinutes);
							spanValue = AbsInt(days);
							spanText = (string)Concat(spanValue.ToString(), NativeCryptoHelper.DecodeResourceString(690));
							if(minutes > 0)
								spanText = (string)Concat(spanText, minutes.ToString(), NativeCryptoHelper.DecodeResourceString(682));
						}
						spanText = (string)Concat(spanText, NativeCryptoHelper.DecodeResourceString(700), barVolume.ToString(), NativeCryptoHelper.DecodeResourceString(706));
						if(wands[ghostCt].EndBarsAgo == 0)
							spanText = (string)Concat(spanText, NativeCryptoHelper.DecodeResourceString(714));
						SizeF textSize = MeasureString(graphics, spanText, textFont);
						int spanTextWidth = (int)textSize.Width + 1;
						textSize = MeasureString(graphics, spanText, textFont);
						int spanTextHeight = (int)textSize.Height;

						bool stackedControls = wands[ghostCt].HistRectangle.Right - controlsWidth <= wands[ghostCt].HistRectangle.Left + spanTextWidth;
						int controlsOffset;
						if(stackedControls)
							controlsOffset = controlsWidth / 2;
						else
							controlsOffset = int.MinValue;

						if(!wands[ghostCt].HideAll && wands[ghostCt].InformationInUse == 1)
						{
							DrawTextInRectangle(graphics, spanText, textFont, textBrush, new RectangleF(wands[ghostCt].HistRectangle.Left, wands[ghostCt].HistRectangle.Top - (stackedControls ? spanTextHeight + GetFontHeight(textFont) + 8 : spanTextHeight + 3) - 3, spanTextWidth, spanTextHeight), nearFormat);

							string topPriceText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), endPrice);
							textSize = MeasureString(graphics, topPriceText, textFont);
							int topPriceWidth = (int)textSize.Width + 1;
							DrawTextInRectangle(graphics, topPriceText, textFont, textBrush, new RectangleF(wands[ghostCt].HistRectangle.Right + 5, wands[ghostCt].HistRectangle.Top - GetFontHeight(textFont) / 2 - 1, topPriceWidth, GetFontHeight(textFont)), centerFormat);

							string bottomPriceText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), startPrice);
							textSize = MeasureString(graphics, bottomPriceText, textFont);
							int bottomPriceWidth = (int)textSize.Width + 1;
							DrawTextInRectangle(graphics, bottomPriceText, textFont, textBrush, new RectangleF(wands[ghostCt].HistRectangle.Right + 5, wands[ghostCt].HistRectangle.Bottom - GetFontHeight(textFont) / 2 - 1, bottomPriceWidth, GetFontHeight(textFont)), centerFormat);
						}

						// point of control and value area lines
						if(totalVolume != 0 && wands[ghostCt].ExpandRightInUse <= 1)
						{
							SetPenWidth(pocPen, pocWidth);
							SetPenDashStyle(pocPen, pocDashStyle);
							SetPenColor(pocPen, pocColor);
							if(pocPrice == areaHigh || pocPrice == areaLow)
							{
								SetPenWidth(pocPen, pocWidth + 4f);
								SetPenColor(pocPen, ColorFromArgbAlpha(155, pocColor));
							}
							DrawLine(graphics, pocPen, wands[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, pocPrice), wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, pocPrice));
							string pocText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), pocPrice);
							textSize = MeasureString(graphics, pocText, textFont);
							int pocTextWidth = (int)textSize.Width + 1;
							SetPenColor(pocPen, pocTextColor);
							DrawTextInRectangle(graphics, pocText, textFont, GetPenBrush(pocPen), new RectangleF(wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right + 5 : bounds.Right - pocTextWidth, GetYByValue(GetChartControl(this), this, pocPrice) - (wands[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, pocTextWidth, GetFontHeight(textFont)), centerFormat);

							SetPenColor(valueAreaPen, vahColor);
							SetPenWidth(valueAreaPen, vahWidth);
							SetPenDashStyle(valueAreaPen, vahDashStyle);
							DrawLine(graphics, valueAreaPen, wands[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, areaHigh), wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, areaHigh));
							string highText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), areaHigh);
							textSize = MeasureString(graphics, highText, textFont);
							int highTextWidth = (int)textSize.Width + 1;
							SetPenColor(valueAreaPen, vahTextColor);
							DrawTextInRectangle(graphics, highText, textFont, GetPenBrush(valueAreaPen), new RectangleF(wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right + 5 : bounds.Right - highTextWidth, GetYByValue(GetChartControl(this), this, areaHigh) - (wands[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, highTextWidth, GetFontHeight(textFont)), centerFormat);

							SetPenColor(valueAreaPen, valColor);
							SetPenWidth(valueAreaPen, valWidth);
							SetPenDashStyle(valueAreaPen, valDashStyle);
							DrawLine(graphics, valueAreaPen, wands[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, areaLow), wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, areaLow));
							string lowText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), areaLow);
							textSize = MeasureString(graphics, lowText, textFont);
							int lowTextWidth = (int)textSize.Width + 1;
							SetPenColor(valueAreaPen, valTextColor);
							DrawTextInRectangle(graphics, lowText, textFont, GetPenBrush(valueAreaPen), new RectangleF(wands[ghostCt].ExpandRightInUse == 0 ? wands[ghostCt].HistRectangle.Right + 5 : bounds.Right - lowTextWidth, GetYByValue(GetChartControl(this), this, areaLow) - (wands[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, lowTextWidth, GetFontHeight(textFont)), centerFormat);
						}

						// percent scale under the wand
						int lastLabelRight = int.MinValue;
						float maxPercent = (int)((double)maxRowVolume / (double)totalVolume * 100d);
						if(!wands[ghostCt].HideAll && wands[ghostCt].TraceAllowedInUse == 1 && totalVolume != 0 && maxPercent != 0 && startBars != endBars)
						{
							for(float percent = 0f; percent <= maxPercent; percent += maxPercent / 4f)
							{
								if(stackedControls && percent % (maxPercent / 2f) != 0f)
									continue;
								string percentText = (string)FormatString(NativeCryptoHelper.DecodeResourceString(750), percent);
								textSize = MeasureString(graphics, percentText, textFont);
								int percentTextWidth = (int)textSize.Width + 1;
								int percentX = startX + (int)(AbsInt(endX - startX) * ((double)percent / (double)maxPercent));
								if(lastLabelRight > percentX)
									continue;
								if(RectangleContains(activeRect, wands[ghostCt].RemoveRect) && wands[ghostCt].WithinWand && hoverX >= percentX - percentTextWidth / 2 - 5 && hoverX <= percentX + percentTextWidth / 2 + 5)
									continue;
								DrawTextInRectangle(graphics, percentText, labelFont, textBrush, new RectangleF(percentX - percentTextWidth / 2, wands[ghostCt].HistRectangle.Bottom + 1, percentTextWidth, GetFontHeight(labelFont)), centerFormat);
								lastLabelRight = percentX + percentTextWidth / 2 + 5;
							}
						}

						// percent at the mouse position
						if(!wands[ghostCt].HideAll && wands[ghostCt].TraceAllowedInUse == 1 && wands[ghostCt].WithinWand && totalVolume != 0 && RectangleContains(activeRect, wands[ghostCt].RemoveRect))
						{
							SetPenColor(outlinePen, ColorFromArgbAlpha(125, borderColor));
							string hoverText = (string)Concat(FormatString(NativeCryptoHelper.DecodeResourceString(750), MaxDouble(0d, MinFloat(maxPercent, ((float)hoverX - (float)startX) / xSpan * maxPercent))), NativeCryptoHelper.DecodeResourceString(770));
							textSize = MeasureString(graphics, hoverText, labelFont);
							int hoverTextWidth = (int)textSize.Width + 1;
							SetPenWidth(outlinePen, hoverTextWidth);
							DrawLine(graphics, outlinePen, hoverX, wands[ghostCt].HistRectangle.Bottom, hoverX, wands[ghostCt].HistRectangle.Bottom + 15);
							SetPenColor(outlinePen, borderColor);
							SetPenWidth(outlinePen, 1f);
							DrawTextInRectangle(graphics, hoverText, labelFont, GetPenBrush(outlinePen), new RectangleF(hoverX - hoverTextWidth / 2, wands[ghostCt].HistRectangle.Bottom + 1, hoverTextWidth, GetFontHeight(labelFont)), centerFormat);
						}

						// up and down volume share
						if(!wands[ghostCt].HideAll && wands[ghostCt].ExpandDownInUse == 0)
						{
							long directionalVolume = upVolume + downVolume;
							double downShare = (double)downVolume / (double)directionalVolume;
							double upShare = (double)upVolume / (double)directionalVolume;
							string upText = (string)Concat(FormatString(NativeCryptoHelper.DecodeResourceString(776), upShare * 100d), NativeCryptoHelper.DecodeResourceString(770));
							string downText = (string)Concat(FormatString(NativeCryptoHelper.DecodeResourceString(776), downShare * 100d), NativeCryptoHelper.DecodeResourceString(770));
							textSize = MeasureString(graphics, upText, textFont);
							float upTextWidth = textSize.Width;
							textSize = MeasureString(graphics, downText, textFont);
							int shareTextWidth = (int)MaxFloat(upTextWidth, textSize.Width) + 10;
							int downWidth = (int)(wands[ghostCt].HistRectangle.Width * downShare);
							if(totalVolume != 0)
							{
								FillRectangle(graphics, downBrush, wands[ghostCt].HistRectangle.Left, wands[ghostCt].HistRectangle.Bottom + 15, downWidth, GetFontHeight(textFont));
								FillRectangle(graphics, upBrush, wands[ghostCt].HistRectangle.Left, wands[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), wands[ghostCt].HistRectangle.Width - downWidth, GetFontHeight(textFont));
							}
							DrawRectangle(graphics, outlinePen, wands[ghostCt].HistRectangle.Left, wands[ghostCt].HistRectangle.Bottom + 15, wands[ghostCt].HistRectangle.Width, GetFontHeight(textFont) * 2);
							DrawLine(graphics, outlinePen, wands[ghostCt].HistRectangle.Left, wands[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), wands[ghostCt].HistRectangle.Right, wands[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont));
							if(totalVolume != 0)
							{
								DrawTextInRectangle(graphics, downText, textFont, downBrush, new RectangleF(wands[ghostCt].HistRectangle.Right + 5, wands[ghostCt].HistRectangle.Bottom + 15, shareTextWidth, GetFontHeight(textFont)), centerFormat);
								DrawTextInRectangle(graphics, upText, textFont, upBrush, new RectangleF(wands[ghostCt].HistRectangle.Right + 5, wands[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), shareTextWidth, GetFontHeight(textFont)), centerFormat);
							}
						}

						DrawRect(graphics, outlinePen, wands[ghostCt].HistRectangle);

						if(!wands[ghostCt].HideAll && displayControlsOn && !IsInHitTest(this))
						{
							int controlsLeft = wands[ghostCt].HistRectangle.Left;
							if(controlsLeft < 0)
								controlsLeft = wands[ghostCt].HistRectangle.Right;
							if(stackedControls)
								controlsLeft += spanTextWidth / 2;

							// ******************************
							// toggle expand right
							// ******************************
							string expandRightText;
							switch(wands[ghostCt].ExpandRightInUse)
							{
								case 1:
									expandRightText = NativeCryptoHelper.DecodeResourceString(806);
									break;
								case 2:
									expandRightText = NativeCryptoHelper.DecodeResourceString(816);
									break;
								default:
									expandRightText = NativeCryptoHelper.DecodeResourceString(794);
									break;
							}
							wands[ghostCt].ExpandRightRect = new Rectangle(MaxOf(controlsLeft - controlsOffset + (colorWidth + expandDownWidth + tracerWidth + informationWidth + opacityWidth), wands[ghostCt].HistRectangle.Right - expandRightWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), expandRightWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].ExpandRightRect) || wands[ghostCt].ExpandRightInUse < 2)
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].ExpandRightRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wands[ghostCt].ExpandRightRect))
									DrawRect(graphics, highlightPen, wands[ghostCt].ExpandRightRect);
							}
							DrawTextInRectangle(graphics, expandRightText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].ExpandRightRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].ExpandRightRect);

							// ******************************
							// toggle Color
							// ******************************
							string colorText;
							switch(wands[ghostCt].ColorModeInUse)
							{
								case 1:
									colorText = NativeCryptoHelper.DecodeResourceString(834);
									break;
								case 2:
									colorText = NativeCryptoHelper.DecodeResourceString(842);
									break;
								case 3:
									colorText = NativeCryptoHelper.DecodeResourceString(850);
									break;
								default:
									colorText = NativeCryptoHelper.DecodeResourceString(826);
									break;
							}
							wands[ghostCt].ColorModeRect = new Rectangle(MaxOf(controlsLeft - controlsOffset + (expandDownWidth + tracerWidth + informationWidth + opacityWidth), wands[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), colorWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].ColorModeRect))
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].ColorModeRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wands[ghostCt].ColorModeRect);
							}
							DrawTextInRectangle(graphics, colorText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].ColorModeRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].ColorModeRect);

							// ******************************
							// toggle Opacity
							// ******************************
							string opacityText;
							switch(wands[ghostCt].OpacityModeInUse)
							{
								case 2:
									opacityText = NativeCryptoHelper.DecodeResourceString(868);
									break;
								case 4:
									opacityText = NativeCryptoHelper.DecodeResourceString(878);
									break;
								case 6:
									opacityText = NativeCryptoHelper.DecodeResourceString(886);
									break;
								case 8:
									opacityText = NativeCryptoHelper.DecodeResourceString(894);
									break;
								case 10:
									opacityText = NativeCryptoHelper.DecodeResourceString(902);
									break;
								default:
									opacityText = NativeCryptoHelper.DecodeResourceString(860);
									break;
							}
							wands[ghostCt].OpacityModeRect = new Rectangle(MaxOf(controlsLeft - controlsOffset + (expandDownWidth + tracerWidth + informationWidth), wands[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), opacityWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].OpacityModeRect))
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].OpacityModeRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wands[ghostCt].OpacityModeRect);
							}
							DrawTextInRectangle(graphics, opacityText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].OpacityModeRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].OpacityModeRect);

							// ******************************
							// toggle expand down
							// ******************************
							string expandDownText;
							if(wands[ghostCt].ExpandDownInUse == 1)
								expandDownText = NativeCryptoHelper.DecodeResourceString(920);
							else
								expandDownText = NativeCryptoHelper.DecodeResourceString(912);
							wands[ghostCt].ExpandDownRect = new Rectangle(MaxOf(controlsLeft - controlsOffset + (tracerWidth + informationWidth), wands[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), expandDownWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].ExpandDownRect) || wands[ghostCt].ExpandDownInUse == 0)
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].ExpandDownRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wands[ghostCt].ExpandDownRect))
									DrawRect(graphics, highlightPen, wands[ghostCt].ExpandDownRect);
							}
							DrawTextInRectangle(graphics, expandDownText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].ExpandDownRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].ExpandDownRect);

							// ******************************
							// toggle Trace Allowed
							// ******************************
							string tracerText;
							if(wands[ghostCt].TraceAllowedInUse == 1)
								tracerText = NativeCryptoHelper.DecodeResourceString(936);
							else
								tracerText = NativeCryptoHelper.DecodeResourceString(928);
							wands[ghostCt].TracerAllowedRect = new Rectangle(MaxOf(controlsLeft - controlsOffset + informationWidth, wands[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth - tracerWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), tracerWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].TracerAllowedRect) || wands[ghostCt].TraceAllowedInUse == 1)
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].TracerAllowedRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wands[ghostCt].TracerAllowedRect))
									DrawRect(graphics, highlightPen, wands[ghostCt].TracerAllowedRect);
							}
							DrawTextInRectangle(graphics, tracerText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].TracerAllowedRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].TracerAllowedRect);

							// ******************************
							// toggle extra lines
							// ******************************
							string informationText;
							if(wands[ghostCt].InformationInUse == 1)
								informationText = NativeCryptoHelper.DecodeResourceString(952);
							else
								informationText = NativeCryptoHelper.DecodeResourceString(944);
							wands[ghostCt].InformationToggleRect = new Rectangle(MaxOf(controlsLeft - controlsOffset, wands[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth - tracerWidth - informationWidth), wands[ghostCt].HistRectangle.Top - (8 + GetFontHeight(labelFont)), informationWidth, GetFontHeight(labelFont));
							if(IntersectsWith(activeRect, wands[ghostCt].InformationToggleRect) || wands[ghostCt].InformationInUse == 1)
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].InformationToggleRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wands[ghostCt].InformationToggleRect))
									DrawRect(graphics, highlightPen, wands[ghostCt].InformationToggleRect);
							}
							DrawTextInRectangle(graphics, informationText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].InformationToggleRect), centerFormat);
							DrawRect(graphics, outlinePen, wands[ghostCt].InformationToggleRect);

							wands[ghostCt].ControlsRect = new Rectangle(wands[ghostCt].InformationToggleRect.X - 5, wands[ghostCt].InformationToggleRect.Y - 5, wands[ghostCt].ExpandRightRect.X + wands[ghostCt].ExpandRightRect.Width - wands[ghostCt].InformationToggleRect.X + 5, wands[ghostCt].ExpandRightRect.Width + 5);
						}

						if(wands[ghostCt].WithinWand)
						{
							// remove button
							wands[ghostCt].RemoveRect = new Rectangle(removePlacement == WelvaVioRemovePlacement.UPPER_RIGHT ? wands[ghostCt].HistRectangle.Right - 18 : wands[ghostCt].HistRectangle.Left + 3, wands[ghostCt].HistRectangle.Top + 3, 15, 15);
							if(IntersectsWith(activeRect, wands[ghostCt].RemoveRect))
							{
								SetPenColor(outlinePen, ColorFromArgbAlpha(150, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].RemoveRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wands[ghostCt].RemoveRect);
							}
							DrawLine(graphics, outlinePen, wands[ghostCt].RemoveRect.Left, wands[ghostCt].RemoveRect.Top, wands[ghostCt].RemoveRect.Right, wands[ghostCt].RemoveRect.Bottom);
							DrawLine(graphics, outlinePen, wands[ghostCt].RemoveRect.Right, wands[ghostCt].RemoveRect.Top, wands[ghostCt].RemoveRect.Left, wands[ghostCt].RemoveRect.Bottom);
							DrawRect(graphics, outlinePen, wands[ghostCt].RemoveRect);

							if(displayControlsOn && !IsInHitTest(this))
							{
								// ******************************
								// toggle Grow
								// ******************************
								wands[ghostCt].GrowRect = new Rectangle(wands[ghostCt].HistRectangle.Right - 28, wands[ghostCt].HistRectangle.Bottom - (GetFontHeight(labelFont) + 3), 25, GetFontHeight(labelFont));
								string growText;
								switch(wands[ghostCt].GrowInUse)
								{
									case 1:
										growText = NativeCryptoHelper.DecodeResourceString(966);
										break;
									case 2:
										growText = NativeCryptoHelper.DecodeResourceString(974);
										break;
									case 3:
										growText = NativeCryptoHelper.DecodeResourceString(984);
										break;
									default:
										growText = NativeCryptoHelper.DecodeResourceString(960);
										break;
								}
								if(IntersectsWith(activeRect, wands[ghostCt].GrowRect))
								{
									SetPenColor(outlinePen, ColorFromArgbAlpha(150, borderColor));
									FillRect(graphics, GetPenBrush(outlinePen), wands[ghostCt].GrowRect);
									SetPenColor(outlinePen, borderColor);
									DrawRect(graphics, highlightPen, wands[ghostCt].GrowRect);
								}
								DrawTextInRectangle(graphics, growText, labelFont, GetPenBrush(outlinePen), RectangleToRectangleF(wands[ghostCt].GrowRect), centerFormat);
								DrawRect(graphics, outlinePen, wands[ghostCt].GrowRect);
							}
						}
					}
					catch(Exception e)
					{
						PrintToOutput(this, Concat(NativeCryptoHelper.DecodeResourceString(1140), e.ToString()));
					}
				}

				if(drawOverTickLimit && !censorCpuWarning)
				{
					SetBrushColor(textBrush, GetMessageColor());
					String strMsg = NativeCryptoHelper.DecodeResourceString(990);
					SizeF messageSize = MeasureString(graphics, strMsg, GetChartFont(GetChartControl(this)));
					DrawTextAt(graphics, strMsg, GetChartFont(GetChartControl(this)), textBrush, bounds.Right - messageSize.Width - 10f, bounds.Bottom - 20);
					SetBrushColor(textBrush, ColorFromArgbAlpha(neutralAlpha, textColor));
				}
			}
			catch(Exception e)
			{
				PrintToOutput(this, Concat(NativeCryptoHelper.DecodeResourceString(1140), e.ToString()));
			}
			SetSmoothingMode(graphics, savedSmoothingMode);
        }
        #endregion
    }
}
