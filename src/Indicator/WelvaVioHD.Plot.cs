#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Gui.Chart;
using Security.Native;
using static NinjaTrader.Indicator.WelvaVio;
#endregion

namespace NinjaTrader.Indicator
{
    public partial class WelvaVioHD : Indicator
    {
        public WelvaVioHD()
        {
            RunStartupTasks();

            useHistorical = false;
            dataSourceType = WelvaVioDataSourceTypeHD.VOLUME;
            ticksPerBin = 1;
            pctOfVolumeInVa = 70d;
            bidAskDisplayMode = WelvaVioBSDisplayModeHD.HORIZONTAL;
            borderColor = GetDeepSkyBlue();
            highlightColor = GetYellow();
            areaColor = GetSilver();
            altAreaColor = GetDimGray();
            textColor = GetLightGray();
            textFont = new Font("Arial", 8f);
            smallFont = new Font("Arial", 7f);
            pocColor = GetFirebrick();
            pocHistColor = GetFirebrick();
            pocTextColor = GetFirebrick();
            pocWidth = 2;
            pocDashStyle = DashStyle.Solid;
            vahColor = GetYellow();
            vahHistColor = GetYellow();
            vahTextColor = GetYellow();
            vahWidth = 1;
            vahDashStyle = DashStyle.Dash;
            valColor = GetYellow();
            valHistColor = GetYellow();
            valTextColor = GetYellow();
            valWidth = 1;
            valDashStyle = DashStyle.Dash;
            upColor = GetGreen();
            downColor = GetFirebrick();
            displayControls = true;
            areaOpacity = WelvaVioOpacityHD.AUTO;
            vaExpMode = WelvaVioVAExpToggleHD.STANDARD;
            colorMode = WelvaVioColorModeHD.COLOR;
            infoDisplay = WelvaVioDisplayToggleHD.DISPLAYED;
            ratioDisplayValue = WelvaVioDisplayToggleHD.DISPLAYED;
            tracerDisplayValue = WelvaVioDisplayToggleHD.DISPLAYED;
            histExpandMode = WelvaVioHistExpToggleHD.STANDARD;
            allowShiftKey = true;
            removePlacement = WelvaVioRemovePlacementHD.UPPER_RIGHT;
            primaryOpacityLevel = 10;
            askOpacityLevel = 10;
            bidOpacityLevel = 10;
            drawStep = -1;
        }

        #region Plot
        /// <summary>
        /// Draws the volume profile, buyers and sellers, value area and controls of every wand on the chart
        /// </summary>
        public override void Plot(Graphics graphics, Rectangle bounds, double min, double max)
        {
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
			if(wandBars == null)
				return;
			if(GetScaleJustification(this) != ScaleJustification.Right)
				SetScaleJustification(this, ScaleJustification.Right);
			if(!GetOverlay(this))
				SetOverlay(this, true);
			base.Plot(graphics, bounds, min, max);

			SmoothingMode savedSmoothingMode = GetSmoothingMode(graphics);
			SetSmoothingMode(graphics, SmoothingMode.AntiAlias);
			minPrice = min;
			maxPrice = max;
			panelRect = bounds;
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
					DrawRectangle(graphics, outlinePen, Minimum(clickX, cursorX) - (int)(1.8 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), Minimum(clickY, cursorY), AbsInt(clickX - cursorX) + (int)(3.6 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), AbsInt(clickY - cursorY));
				}

				bool drawOverTickLimit = false;
				for(int ghostCt = 0; ghostCt < wandBars.Count; ++ghostCt)
				{
					double endPrice = BinMidpoint(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MaxDouble(wandBars[ghostCt].StartY, wandBars[ghostCt].EndY)), binSize);
					double startPrice = BinMidpoint(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MinDouble(wandBars[ghostCt].StartY, wandBars[ghostCt].EndY)), binSize);

					int startBars = Maximum(0, Minimum(((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].EndBarsAgo));
					int endBars = Minimum(((int[])GetCurrentBars(this))[0], Maximum(((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].EndBarsAgo));

					if(wandBars[ghostCt].Dragging || wandBars[ghostCt].Sizing)
					{
						double lastMousePrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), GetPriceAtY(lastMouseY));
						int lastMouseBarsAgo = GetBarsAgoAtX(lastMouseX);

						double mousePrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), GetPriceAtY(mouseY));
						int mouseBarsAgo = GetBarsAgoAtX(mouseX);

						double priceMove = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), mousePrice - lastMousePrice);
						int barsAgoMove = mouseBarsAgo - lastMouseBarsAgo;
						if(wandBars[ghostCt].Dragging)
						{
							// drag
							wandBars[ghostCt].StartY = MaxDouble(0, wandBars[ghostCt].StartY + priceMove);
							wandBars[ghostCt].EndY = MaxDouble(0, wandBars[ghostCt].EndY + priceMove);

							int newStartBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].StartBarsAgo + barsAgoMove));
							int newEndBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].EndBarsAgo + barsAgoMove));

							if(AbsInt(startBars - endBars) == AbsInt(newStartBarsAgo - newEndBarsAgo))
							{
								wandBars[ghostCt].StartBarsAgo = newStartBarsAgo;
								wandBars[ghostCt].EndBarsAgo = newEndBarsAgo;
								wandBars[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].StartBarsAgo);
								wandBars[ghostCt].EndTime  = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].EndBarsAgo);
							}
						}
						else
						{
							// sizing
							if(wandBars[ghostCt].SizingMode == 0)
							{
								// top
								wandBars[ghostCt].StartY = MaxDouble(0, wandBars[ghostCt].StartY + priceMove);
								wandBars[ghostCt].StartBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].StartBarsAgo + barsAgoMove));
								wandBars[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].StartBarsAgo);
							}
							else if(wandBars[ghostCt].SizingMode == 1)
							{
								// left
								wandBars[ghostCt].StartY = MaxDouble(0, wandBars[ghostCt].StartY + priceMove);
								wandBars[ghostCt].EndBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].EndBarsAgo + barsAgoMove));
								wandBars[ghostCt].EndTime = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].EndBarsAgo);
							}
							else if(wandBars[ghostCt].SizingMode == 2)
							{
								// right
								wandBars[ghostCt].EndY = MaxDouble(0, wandBars[ghostCt].EndY + priceMove);
								wandBars[ghostCt].EndBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].EndBarsAgo + barsAgoMove));
								wandBars[ghostCt].EndTime = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].EndBarsAgo);
							}
							else if(wandBars[ghostCt].SizingMode == 3)
							{
								// bottom
								wandBars[ghostCt].EndY = MaxDouble(0, wandBars[ghostCt].EndY + priceMove);
								wandBars[ghostCt].StartBarsAgo = Minimum(((int[])GetCurrentBars(this))[0] - 1, Maximum(0, wandBars[ghostCt].StartBarsAgo + barsAgoMove));
								wandBars[ghostCt].StartTime = GetTimeAt(((object[])GetTimes(this))[0], wandBars[ghostCt].StartBarsAgo);
							}
						}
						if(mouseX > GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], ((int[])GetCurrentBars(this))[0]))
						{
							if(wandBars[ghostCt].Dragging || wandBars[ghostCt].SizingMode == 1 || wandBars[ghostCt].SizingMode == 2)
							{
								wandBars[ghostCt].EndBarsAgo = 0;
							}
							else
							{
								wandBars[ghostCt].StartBarsAgo = 0;
							}
						}
						endPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MaxDouble(wandBars[ghostCt].StartY, wandBars[ghostCt].EndY));
						startPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), MinDouble(wandBars[ghostCt].StartY, wandBars[ghostCt].EndY));

						startBars = Maximum(0, Minimum(((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].EndBarsAgo));
						endBars = Minimum(((int[])GetCurrentBars(this))[0], Maximum(((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].StartBarsAgo, ((int[])GetCurrentBars(this))[0] - wandBars[ghostCt].EndBarsAgo));

						lastMouseX = mouseX;
						lastMouseY = mouseY;
					}

					int startY = GetYByValue(GetChartControl(this), this, endPrice);
					int endY = GetYByValue(GetChartControl(this), this, startPrice);
					int startX = GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], startBars);
					int endX =   GetXByBarIndex(GetChartControl(this), ((object[])GetBarsArray(this))[0], endBars);
					DateTime startTime = GetTimeAt(((object[])GetTimes(this))[0], ((int[])GetCurrentBars(this))[0] - Minimum(((int[])GetCurrentBars(this))[0] - 1, startBars - 1));
					DateTime endTime = GetTimeAt(((object[])GetTimes(this))[0], ((int[])GetCurrentBars(this))[0] - endBars);

					TimeSpan timeSpan = endTime.Subtract(startTime);

					int xSpan = AbsInt(endX - startX);
					if(xSpan == 0)
						xSpan = GetBarSpace(GetChartControl(this)) * 2;

					int addToPixels = 0;
					if(wandBars[ghostCt].GrowInUse > 0)
					{
						addToPixels = (int)((bounds.Right - endX) * (wandBars[ghostCt].GrowInUse / 3.0f));
					}

					// get lowest low and highest high inside the wand
					double min_volume = Double.MaxValue;
					double max_volume = Double.MinValue;
					for(int ii = ((int[])GetCurrentBars(this))[0] - startBars; ii >= ((int[])GetCurrentBars(this))[0] - endBars; --ii)
					{
						min_volume = MinDouble(min_volume, MaxDouble(startPrice, GetSeriesValue(((object[])GetLows(this))[0], ii)));
						max_volume = MaxDouble(max_volume, MinDouble(endPrice, GetSeriesValue(((object[])GetHighs(this))[0], ii)));
					}

					int priceLevels = Maximum(1, (int)(RoundToTickSize(GetMasterInstrument(GetInstrument(this)), AbsDouble(max_volume - min_volume)) / binSize));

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
							long[] rowBuyers = new long[priceLevels + 2];
							long[] rowSellers = new long[priceLevels + 2];

							// volume per price row
							double price = BinMidpoint(min_volume, binSize);
							while(price <= BinMidpoint(max_volume, binSize))
							{
								rowVolumes[row] = 0;
								rowPrices[row] = price;
								for(int barIndex = startBars; barIndex <= endBars; barIndex++)
								{
									if(samples[barIndex - 1].GetVolumeAtPrice(price) != 0)
									{
										lowestTraded = MinDouble(lowestTraded, price);
										highestTraded = MaxDouble(highestTraded, price);
										if(firstRow == -1)
											firstRow = row;
										lastRow = row;
									}
									rowVolumes[row] += samples[barIndex - 1].GetVolumeAtPrice(price);
									rowBuyers[row] += samples[barIndex - 1].GetBuyVolumeAtPrice(price);
									rowSellers[row] += samples[barIndex - 1].GetSellVolumeAtPrice(price);
								}
								upVolume += rowBuyers[row];
								downVolume += rowSellers[row];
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

							// volume of the wand's bars
							for(int barOffset = startBars; barOffset <= endBars; barOffset++)
								barVolume += (long)GetSeriesValue(GetVolume(this), ((int[])GetCurrentBars(this))[0] - barOffset);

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

							// histogram bars; buyers and sellers meet at the wand's left edge or centre
							int axis = bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL || bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_WINR ? startX + xSpan / 2 : startX;
							row = 0;
							double barPrice = BinMidpoint(min_volume, binSize);
							while(barPrice <= BinMidpoint(max_volume, binSize))
							{
								Color barColor = GetTransparentColor();
								if(wandBars[ghostCt].ColorModeInUse == 0)
								{
									barColor = areaColor;
								}
								else if(wandBars[ghostCt].ColorModeInUse == 1)
								{
									barColor = altAreaColor;
								}
								else if(wandBars[ghostCt].ColorModeInUse == 2)
								{
									int colorIndex = Maximum(0, Minimum(GetColorCount(gradientColors) - 1, (int)(100f * ((float)rowVolumes[row] / (float)totalVolume) * volumeScale) - 1));
									barColor = gradientColors[colorIndex];
								}
								else if(wandBars[ghostCt].ColorModeInUse == 3)
								{
									if(barPrice == pocPrice)
										barColor = pocHistColor;
									else if(barPrice == areaLow)
										barColor = valHistColor;
									else if(barPrice == areaHigh)
										barColor = vahHistColor;
								}
								int opacity = Maximum(0, Minimum(255, (int)(255f * wandBars[ghostCt].OpacityModeInUse / 10f)));
								int alpha = opacity;
								if(alpha == 0)
									alpha = GetBarIntensity(rowVolumes[row], totalVolume, volumeScale);
								SetBrushColor(areaBrush, MakeColorWithAlpha(alpha, barColor));
								if(AreColorsEqual(barColor, GetTransparentColor()))
									SetBrushColor(areaBrush, MakeColorWithAlpha(25, gradientColors[0]));
								int maxBarWidth = xSpan + addToPixels;
								int barLength = Minimum(maxBarWidth, (int)(volumeScale * maxBarWidth * ((float)rowVolumes[row] / (float)totalVolume)));
								int rowTop = GetYByValue(GetChartControl(this), this, barPrice + binSize / 2d);
								int rowHeight = AbsInt(rowTop - GetYByValue(GetChartControl(this), this, barPrice - binSize / 2d));
								if(wandBars[ghostCt].ColorModeInUse == 4 || (wandBars[ghostCt].ColorModeInUse == 5 && barPrice >= areaLow && barPrice <= areaHigh))
									FillBuyersSellers(graphics, axis, rowTop, rowHeight, barLength, rowBuyers[row], rowSellers[row], opacity);
								else
									FillRectangle(graphics, areaBrush, startX, rowTop, barLength, rowHeight);
								row++;
								if(row >= priceLevels + 2)
									break;
								barPrice = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), barPrice + binSize);
							}
							if(wandBars[ghostCt].ColorModeInUse >= 4 && bidAskDisplayMode != WelvaVioBSDisplayModeHD.HORIZONTAL)
								DrawLine(graphics, outlinePen, axis, startY, axis, endY);
						}

						wandBars[ghostCt].HistRectangle = new Rectangle(
							startX - (int)(1.8 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), GetYByValue(GetChartControl(this), this, endPrice + binSize / 2d),
							AbsInt(startX - endX) + (int)(3.6 * GetBarWidth(GetChartStyle(GetBarsData(((object[])GetBarsArray(this))[0])))), AbsInt(GetYByValue(GetChartControl(this), this, endPrice + binSize / 2d) - GetYByValue(GetChartControl(this), this, startPrice - binSize / 2d)));

						// move handles along the edges, size handles in the corners
						wandBars[ghostCt].MoveRects[0] = new Rectangle(wandBars[ghostCt].HistRectangle.Left - 4, wandBars[ghostCt].HistRectangle.Top + 8, 8, wandBars[ghostCt].HistRectangle.Height - 16);
						wandBars[ghostCt].MoveRects[1] = new Rectangle(wandBars[ghostCt].HistRectangle.Left + 8, wandBars[ghostCt].HistRectangle.Top - 4, wandBars[ghostCt].HistRectangle.Width - 16, 8);
						wandBars[ghostCt].MoveRects[2] = new Rectangle(wandBars[ghostCt].HistRectangle.Right - 4, wandBars[ghostCt].HistRectangle.Top + 8, 8, wandBars[ghostCt].HistRectangle.Height - 16);
						wandBars[ghostCt].MoveRects[3] = new Rectangle(wandBars[ghostCt].HistRectangle.Left + 8, wandBars[ghostCt].HistRectangle.Bottom - 4, wandBars[ghostCt].HistRectangle.Width - 16, 8);
						wandBars[ghostCt].SizeRects[0] = new Rectangle(wandBars[ghostCt].HistRectangle.Left - 6, wandBars[ghostCt].HistRectangle.Top - 6, 12, 12);
						wandBars[ghostCt].SizeRects[1] = new Rectangle(wandBars[ghostCt].HistRectangle.Right - 6, wandBars[ghostCt].HistRectangle.Top - 6, 12, 12);
						wandBars[ghostCt].SizeRects[2] = new Rectangle(wandBars[ghostCt].HistRectangle.Right - 6, wandBars[ghostCt].HistRectangle.Bottom - 6, 12, 12);
						wandBars[ghostCt].SizeRects[3] = new Rectangle(wandBars[ghostCt].HistRectangle.Left - 6, wandBars[ghostCt].HistRectangle.Bottom - 6, 12, 12);

						if(wandBars[ghostCt].Dragging || wandBars[ghostCt].Sizing)
						{
							if(wandBars[ghostCt].Dragging)
							{
								SetPenColor(highlightPen, MakeColorWithAlpha(155, highlightColor));
								FillRect(graphics, GetPenBrush(highlightPen), wandBars[ghostCt].MoveRects[activeHandleIndex]);
								DrawRect(graphics, highlightPen, wandBars[ghostCt].MoveRects[activeHandleIndex]);
								SetPenColor(highlightPen, highlightColor);
							}
							if(wandBars[ghostCt].Sizing)
							{
								SetPenColor(highlightPen, MakeColorWithAlpha(155, highlightColor));
								FillRect(graphics, GetPenBrush(highlightPen), wandBars[ghostCt].SizeRects[activeHandleIndex]);
								DrawRect(graphics, highlightPen, wandBars[ghostCt].SizeRects[activeHandleIndex]);
								SetPenColor(highlightPen, highlightColor);
							}
						}
						else
						{
							for(int handle = 0; handle < wandBars[ghostCt].MoveRects.Length; handle++)
							{
								if(IntersectsWith(activeRect, wandBars[ghostCt].MoveRects[handle]))
								{
									SetPenColor(highlightPen, MakeColorWithAlpha(155, highlightColor));
									FillRect(graphics, GetPenBrush(highlightPen), wandBars[ghostCt].MoveRects[handle]);
									DrawRect(graphics, highlightPen, wandBars[ghostCt].MoveRects[handle]);
									SetPenColor(highlightPen, highlightColor);
								}
								if(IntersectsWith(activeRect, wandBars[ghostCt].SizeRects[handle]))
								{
									SetPenColor(highlightPen, MakeColorWithAlpha(155, highlightColor));
									FillRect(graphics, GetPenBrush(highlightPen), wandBars[ghostCt].SizeRects[handle]);
									DrawRect(graphics, highlightPen, wandBars[ghostCt].SizeRects[handle]);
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
						if(wandBars[ghostCt].EndBarsAgo == 0)
							spanText = (string)Concat(spanText, NativeCryptoHelper.DecodeResourceString(714));
						SizeF textSize = MeasureString(graphics, spanText, textFont);
						int spanTextWidth = (int)textSize.Width + 1;
						textSize = MeasureString(graphics, spanText, textFont);
						int spanTextHeight = (int)textSize.Height;

						bool stackedControls = wandBars[ghostCt].HistRectangle.Right - controlsWidth <= wandBars[ghostCt].HistRectangle.Left + spanTextWidth;
						int controlsOffset;
						if(stackedControls)
							controlsOffset = controlsWidth / 2;
						else
							controlsOffset = int.MinValue;

						if(!wandBars[ghostCt].HideAll && wandBars[ghostCt].InformationInUse == 1)
						{
							DrawTextInRectangle(graphics, spanText, textFont, textBrush, new RectangleF(wandBars[ghostCt].HistRectangle.Left, wandBars[ghostCt].HistRectangle.Top - (stackedControls ? spanTextHeight + GetFontHeight(textFont) + 8 : spanTextHeight + 3) - 3, spanTextWidth, spanTextHeight), nearTextFormat);

							string topPriceText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), endPrice);
							textSize = MeasureString(graphics, topPriceText, textFont);
							int topPriceWidth = (int)textSize.Width + 1;
							DrawTextInRectangle(graphics, topPriceText, textFont, textBrush, new RectangleF(wandBars[ghostCt].HistRectangle.Right + 5, wandBars[ghostCt].HistRectangle.Top - GetFontHeight(textFont) / 2 - 1, topPriceWidth, GetFontHeight(textFont)), centerTextFormat);

							string bottomPriceText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), startPrice);
							textSize = MeasureString(graphics, bottomPriceText, textFont);
							int bottomPriceWidth = (int)textSize.Width + 1;
							DrawTextInRectangle(graphics, bottomPriceText, textFont, textBrush, new RectangleF(wandBars[ghostCt].HistRectangle.Right + 5, wandBars[ghostCt].HistRectangle.Bottom - GetFontHeight(textFont) / 2 - 1, bottomPriceWidth, GetFontHeight(textFont)), centerTextFormat);
						}

						// point of control and value area lines
						if(totalVolume != 0 && wandBars[ghostCt].ExpandRightInUse <= 1)
						{
							SetPenWidth(pocPen, pocWidth);
							SetPenDashStyle(pocPen, pocDashStyle);
							SetPenColor(pocPen, pocColor);
							if(pocPrice == areaHigh || pocPrice == areaLow)
							{
								SetPenWidth(pocPen, pocWidth + 4f);
								SetPenColor(pocPen, MakeColorWithAlpha(155, pocColor));
							}
							DrawLine(graphics, pocPen, wandBars[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, pocPrice), wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, pocPrice));
							string pocText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), pocPrice);
							textSize = MeasureString(graphics, pocText, textFont);
							int pocTextWidth = (int)textSize.Width + 1;
							SetPenColor(pocPen, pocTextColor);
							DrawTextInRectangle(graphics, pocText, textFont, GetPenBrush(pocPen), new RectangleF(wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right + 5 : bounds.Right - pocTextWidth, GetYByValue(GetChartControl(this), this, pocPrice) - (wandBars[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, pocTextWidth, GetFontHeight(textFont)), centerTextFormat);

							SetPenColor(valueAreaPen, vahColor);
							SetPenWidth(valueAreaPen, vahWidth);
							SetPenDashStyle(valueAreaPen, vahDashStyle);
							DrawLine(graphics, valueAreaPen, wandBars[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, areaHigh), wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, areaHigh));
							string highText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), areaHigh);
							textSize = MeasureString(graphics, highText, textFont);
							int highTextWidth = (int)textSize.Width + 1;
							SetPenColor(valueAreaPen, vahTextColor);
							DrawTextInRectangle(graphics, highText, textFont, GetPenBrush(valueAreaPen), new RectangleF(wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right + 5 : bounds.Right - highTextWidth, GetYByValue(GetChartControl(this), this, areaHigh) - (wandBars[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, highTextWidth, GetFontHeight(textFont)), centerTextFormat);

							SetPenColor(valueAreaPen, valColor);
							SetPenWidth(valueAreaPen, valWidth);
							SetPenDashStyle(valueAreaPen, valDashStyle);
							DrawLine(graphics, valueAreaPen, wandBars[ghostCt].HistRectangle.Left, GetYByValue(GetChartControl(this), this, areaLow), wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right : bounds.Right, GetYByValue(GetChartControl(this), this, areaLow));
							string lowText = (string)FormatInstrumentPrice(GetMasterInstrument(GetInstrument(this)), areaLow);
							textSize = MeasureString(graphics, lowText, textFont);
							int lowTextWidth = (int)textSize.Width + 1;
							SetPenColor(valueAreaPen, valTextColor);
							DrawTextInRectangle(graphics, lowText, textFont, GetPenBrush(valueAreaPen), new RectangleF(wandBars[ghostCt].ExpandRightInUse == 0 ? wandBars[ghostCt].HistRectangle.Right + 5 : bounds.Right - lowTextWidth, GetYByValue(GetChartControl(this), this, areaLow) - (wandBars[ghostCt].ExpandRightInUse == 0 ? GetFontHeight(textFont) / 2 : GetFontHeight(textFont)) - 1, lowTextWidth, GetFontHeight(textFont)), centerTextFormat);
						}

						// percent scale under the wand
						int lastLabelRight = int.MinValue;
						float maxPercent = (int)((double)maxRowVolume / (double)totalVolume * 100d);
						if(!wandBars[ghostCt].HideAll && wandBars[ghostCt].TraceAllowedInUse == 1 && totalVolume != 0 && maxPercent != 0 && startBars != endBars)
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
								if(RectangleContains(activeRect, wandBars[ghostCt].RemoveRect) && wandBars[ghostCt].WithinWand && hoverX >= percentX - percentTextWidth / 2 - 5 && hoverX <= percentX + percentTextWidth / 2 + 5)
									continue;
								DrawTextInRectangle(graphics, percentText, smallFont, textBrush, new RectangleF(percentX - percentTextWidth / 2, wandBars[ghostCt].HistRectangle.Bottom + 1, percentTextWidth, GetFontHeight(smallFont)), centerTextFormat);
								lastLabelRight = percentX + percentTextWidth / 2 + 5;
							}
						}

						// percent at the mouse position
						if(!wandBars[ghostCt].HideAll && wandBars[ghostCt].TraceAllowedInUse == 1 && wandBars[ghostCt].WithinWand && totalVolume != 0 && RectangleContains(activeRect, wandBars[ghostCt].RemoveRect))
						{
							SetPenColor(outlinePen, MakeColorWithAlpha(125, borderColor));
							string hoverText = (string)Concat(FormatString(NativeCryptoHelper.DecodeResourceString(750), MaxDouble(0d, MinFloat(maxPercent, ((float)hoverX - (float)startX) / xSpan * maxPercent))), NativeCryptoHelper.DecodeResourceString(770));
							textSize = MeasureString(graphics, hoverText, smallFont);
							int hoverTextWidth = (int)textSize.Width + 1;
							SetPenWidth(outlinePen, hoverTextWidth);
							DrawLine(graphics, outlinePen, hoverX, wandBars[ghostCt].HistRectangle.Bottom, hoverX, wandBars[ghostCt].HistRectangle.Bottom + 15);
							SetPenColor(outlinePen, borderColor);
							SetPenWidth(outlinePen, 1f);
							DrawTextInRectangle(graphics, hoverText, smallFont, GetPenBrush(outlinePen), new RectangleF(hoverX - hoverTextWidth / 2, wandBars[ghostCt].HistRectangle.Bottom + 1, hoverTextWidth, GetFontHeight(smallFont)), centerTextFormat);
						}

						// up and down volume share
						if(!wandBars[ghostCt].HideAll && wandBars[ghostCt].ExpandDownInUse == 0)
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
							int downWidth = (int)(wandBars[ghostCt].HistRectangle.Width * downShare);
							if(totalVolume != 0)
							{
								FillRectangle(graphics, downBrush, wandBars[ghostCt].HistRectangle.Left, wandBars[ghostCt].HistRectangle.Bottom + 15, downWidth, GetFontHeight(textFont));
								FillRectangle(graphics, upBrush, wandBars[ghostCt].HistRectangle.Left, wandBars[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), wandBars[ghostCt].HistRectangle.Width - downWidth, GetFontHeight(textFont));
							}
							DrawRectangle(graphics, outlinePen, wandBars[ghostCt].HistRectangle.Left, wandBars[ghostCt].HistRectangle.Bottom + 15, wandBars[ghostCt].HistRectangle.Width, GetFontHeight(textFont) * 2);
							DrawLine(graphics, outlinePen, wandBars[ghostCt].HistRectangle.Left, wandBars[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), wandBars[ghostCt].HistRectangle.Right, wandBars[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont));
							if(totalVolume != 0)
							{
								DrawTextInRectangle(graphics, downText, textFont, downBrush, new RectangleF(wandBars[ghostCt].HistRectangle.Right + 5, wandBars[ghostCt].HistRectangle.Bottom + 15, shareTextWidth, GetFontHeight(textFont)), centerTextFormat);
								DrawTextInRectangle(graphics, upText, textFont, upBrush, new RectangleF(wandBars[ghostCt].HistRectangle.Right + 5, wandBars[ghostCt].HistRectangle.Bottom + 15 + GetFontHeight(textFont), shareTextWidth, GetFontHeight(textFont)), centerTextFormat);
							}
						}

						DrawRect(graphics, outlinePen, wandBars[ghostCt].HistRectangle);

						if(!wandBars[ghostCt].HideAll && displayControls && !IsInHitTest(this))
						{
							int controlsLeft = wandBars[ghostCt].HistRectangle.Left;
							if(controlsLeft < 0)
								controlsLeft = wandBars[ghostCt].HistRectangle.Right;
							if(stackedControls)
								controlsLeft += spanTextWidth / 2;

							// ******************************
							// toggle expand right
							// ******************************
							string expandRightText;
							switch(wandBars[ghostCt].ExpandRightInUse)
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
							wandBars[ghostCt].ExpandRightRect = new Rectangle(Maximum(controlsLeft - controlsOffset + (colorWidth + expandDownWidth + tracerWidth + informationWidth + opacityWidth), wandBars[ghostCt].HistRectangle.Right - expandRightWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), expandRightWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].ExpandRightRect) || wandBars[ghostCt].ExpandRightInUse < 2)
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].ExpandRightRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wandBars[ghostCt].ExpandRightRect))
									DrawRect(graphics, highlightPen, wandBars[ghostCt].ExpandRightRect);
							}
							DrawTextInRectangle(graphics, expandRightText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].ExpandRightRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].ExpandRightRect);

							// ******************************
							// toggle Color
							// ******************************
							string colorText;
							switch(wandBars[ghostCt].ColorModeInUse)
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
								case 4:
									colorText = "BS";
									break;
								case 5:
									colorText = "VBS";
									break;
								default:
									colorText = NativeCryptoHelper.DecodeResourceString(826);
									break;
							}
							wandBars[ghostCt].ColorModeRect = new Rectangle(Maximum(controlsLeft - controlsOffset + (expandDownWidth + tracerWidth + informationWidth + opacityWidth), wandBars[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), colorWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].ColorModeRect))
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].ColorModeRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wandBars[ghostCt].ColorModeRect);
							}
							DrawTextInRectangle(graphics, colorText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].ColorModeRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].ColorModeRect);

							// ******************************
							// toggle Opacity
							// ******************************
							string opacityText;
							switch(wandBars[ghostCt].OpacityModeInUse)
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
							wandBars[ghostCt].OpacityModeRect = new Rectangle(Maximum(controlsLeft - controlsOffset + (expandDownWidth + tracerWidth + informationWidth), wandBars[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), opacityWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].OpacityModeRect))
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].OpacityModeRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wandBars[ghostCt].OpacityModeRect);
							}
							DrawTextInRectangle(graphics, opacityText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].OpacityModeRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].OpacityModeRect);

							// ******************************
							// toggle expand down
							// ******************************
							string expandDownText;
							if(wandBars[ghostCt].ExpandDownInUse == 1)
								expandDownText = NativeCryptoHelper.DecodeResourceString(920);
							else
								expandDownText = NativeCryptoHelper.DecodeResourceString(912);
							wandBars[ghostCt].ExpandDownRect = new Rectangle(Maximum(controlsLeft - controlsOffset + (tracerWidth + informationWidth), wandBars[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), expandDownWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].ExpandDownRect) || wandBars[ghostCt].ExpandDownInUse == 0)
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].ExpandDownRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wandBars[ghostCt].ExpandDownRect))
									DrawRect(graphics, highlightPen, wandBars[ghostCt].ExpandDownRect);
							}
							DrawTextInRectangle(graphics, expandDownText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].ExpandDownRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].ExpandDownRect);

							// ******************************
							// toggle Trace Allowed
							// ******************************
							string tracerText;
							if(wandBars[ghostCt].TraceAllowedInUse == 1)
								tracerText = NativeCryptoHelper.DecodeResourceString(936);
							else
								tracerText = NativeCryptoHelper.DecodeResourceString(928);
							wandBars[ghostCt].TracerAllowedRect = new Rectangle(Maximum(controlsLeft - controlsOffset + informationWidth, wandBars[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth - tracerWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), tracerWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].TracerAllowedRect) || wandBars[ghostCt].TraceAllowedInUse == 1)
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].TracerAllowedRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wandBars[ghostCt].TracerAllowedRect))
									DrawRect(graphics, highlightPen, wandBars[ghostCt].TracerAllowedRect);
							}
							DrawTextInRectangle(graphics, tracerText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].TracerAllowedRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].TracerAllowedRect);

							// ******************************
							// toggle extra lines
							// ******************************
							string informationText;
							if(wandBars[ghostCt].InformationInUse == 1)
								informationText = NativeCryptoHelper.DecodeResourceString(952);
							else
								informationText = NativeCryptoHelper.DecodeResourceString(944);
							wandBars[ghostCt].InformationToggleRect = new Rectangle(Maximum(controlsLeft - controlsOffset, wandBars[ghostCt].HistRectangle.Right - expandRightWidth - colorWidth - opacityWidth - expandDownWidth - tracerWidth - informationWidth), wandBars[ghostCt].HistRectangle.Top - (8 + GetFontHeight(smallFont)), informationWidth, GetFontHeight(smallFont));
							if(IntersectsWith(activeRect, wandBars[ghostCt].InformationToggleRect) || wandBars[ghostCt].InformationInUse == 1)
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(85, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].InformationToggleRect);
								SetPenColor(outlinePen, borderColor);
								if(IntersectsWith(activeRect, wandBars[ghostCt].InformationToggleRect))
									DrawRect(graphics, highlightPen, wandBars[ghostCt].InformationToggleRect);
							}
							DrawTextInRectangle(graphics, informationText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].InformationToggleRect), centerTextFormat);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].InformationToggleRect);

							wandBars[ghostCt].ControlsRect = new Rectangle(wandBars[ghostCt].InformationToggleRect.X - 5, wandBars[ghostCt].InformationToggleRect.Y - 5, wandBars[ghostCt].ExpandRightRect.X + wandBars[ghostCt].ExpandRightRect.Width - wandBars[ghostCt].InformationToggleRect.X + 5, wandBars[ghostCt].ExpandRightRect.Width + 5);
						}

						if(wandBars[ghostCt].WithinWand)
						{
							// remove button
							wandBars[ghostCt].RemoveRect = new Rectangle(removePlacement == WelvaVioRemovePlacementHD.UPPER_RIGHT ? wandBars[ghostCt].HistRectangle.Right - 18 : wandBars[ghostCt].HistRectangle.Left + 3, wandBars[ghostCt].HistRectangle.Top + 3, 15, 15);
							if(IntersectsWith(activeRect, wandBars[ghostCt].RemoveRect))
							{
								SetPenColor(outlinePen, MakeColorWithAlpha(150, borderColor));
								FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].RemoveRect);
								SetPenColor(outlinePen, borderColor);
								DrawRect(graphics, highlightPen, wandBars[ghostCt].RemoveRect);
							}
							DrawLine(graphics, outlinePen, wandBars[ghostCt].RemoveRect.Left, wandBars[ghostCt].RemoveRect.Top, wandBars[ghostCt].RemoveRect.Right, wandBars[ghostCt].RemoveRect.Bottom);
							DrawLine(graphics, outlinePen, wandBars[ghostCt].RemoveRect.Right, wandBars[ghostCt].RemoveRect.Top, wandBars[ghostCt].RemoveRect.Left, wandBars[ghostCt].RemoveRect.Bottom);
							DrawRect(graphics, outlinePen, wandBars[ghostCt].RemoveRect);

							if(displayControls && !IsInHitTest(this))
							{
								// ******************************
								// toggle Grow
								// ******************************
								wandBars[ghostCt].GrowRect = new Rectangle(wandBars[ghostCt].HistRectangle.Right - 28, wandBars[ghostCt].HistRectangle.Bottom - (GetFontHeight(smallFont) + 3), 25, GetFontHeight(smallFont));
								string growText;
								switch(wandBars[ghostCt].GrowInUse)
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
								if(IntersectsWith(activeRect, wandBars[ghostCt].GrowRect))
								{
									SetPenColor(outlinePen, MakeColorWithAlpha(150, borderColor));
									FillRect(graphics, GetPenBrush(outlinePen), wandBars[ghostCt].GrowRect);
									SetPenColor(outlinePen, borderColor);
									DrawRect(graphics, highlightPen, wandBars[ghostCt].GrowRect);
								}
								DrawTextInRectangle(graphics, growText, smallFont, GetPenBrush(outlinePen), RectangleToRectangleF(wandBars[ghostCt].GrowRect), centerTextFormat);
								DrawRect(graphics, outlinePen, wandBars[ghostCt].GrowRect);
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
					SetBrushColor(textBrush, MakeColorWithAlpha(highlightAlpha, textColor));
				}
			}
			catch(Exception e)
			{
				PrintToOutput(this, Concat(NativeCryptoHelper.DecodeResourceString(1140), e.ToString()));
			}
			SetSmoothingMode(graphics, savedSmoothingMode);
        }
        #endregion

        /// <summary>
        /// Draws a histogram row's buyers (UpColor) and sellers (DownColor) where BuyerSellerDisplayMode places them
        /// </summary>
        private void FillBuyersSellers(Graphics graphics, int axis, int top, int height, int length, long buyers, long sellers, int opacity)
        {
            if (buyers + sellers == 0)
                return;

            int buyLength = (int)(length * ((double)buyers / (buyers + sellers)));
            int sellLength = length - buyLength;
            int buyX = axis;
            int sellX = axis + buyLength;
            if (bidAskDisplayMode != WelvaVioBSDisplayModeHD.HORIZONTAL)
            {
                if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL || bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_WINR)
                {
                    buyLength /= 2;
                    sellLength /= 2;
                }
                bool buyersRight = bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_LEFT_BRSL || bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL || buyers >= sellers;
                buyX = buyersRight ? axis : axis - buyLength;
                sellX = buyersRight ? axis - sellLength : axis;
            }

            SetBrushColor(areaBrush, MakeColorWithAlpha(opacity != 0 ? opacity : GetBarIntensity(buyers, buyers + sellers, 1f), upColor));
            FillRectangle(graphics, areaBrush, buyX, top, buyLength, height);
            SetBrushColor(areaBrush, MakeColorWithAlpha(opacity != 0 ? opacity : GetBarIntensity(sellers, buyers + sellers, 1f), downColor));
            FillRectangle(graphics, areaBrush, sellX, top, sellLength, height);
        }
    }
}
