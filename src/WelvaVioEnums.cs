/*
 * Declares plain enums with default integer values counting from zero. Most come in pairs whose HD
 * twin repeats the same members in the same order, so a value casts across by number.
 */
#region Using declarations
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

#region Enums
public enum WelvaVioBSDisplayModeHD
{
 HORIZONTAL,
 VERTICAL_LEFT_BRSL,
 VERTICAL_LEFT_WINR,
 VERTICAL_CENTER_BRSL,
 VERTICAL_CENTER_WINR
}

public enum WelvaVioColorMode
{
  COLOR,
  ALTERNATE_COLOR,
  MULTI_COLORED,
  VALUE_AREA
}

/// <summary>
/// The HD colour mode keeps the four shared members at 0 to 3 and appends BUYERS_SELLERS as 4 and
/// VALUE_BUYERS_SELLERS as 5.
/// </summary>
public enum WelvaVioColorModeHD
{
  COLOR,
  ALTERNATE_COLOR,
  MULTI_COLORED,
  VALUE_AREA,
  BUYERS_SELLERS,
  VALUE_BUYERS_SELLERS
}

public enum WelvaVioDataSourceType
{
 VOC,
 TPO,
 VWTPO,
 VTPO
}

/// <summary>
/// Unlike the other pairs, the HD data source shares no members with its four-member counterpart;
/// VOLUME is 0 and TRADES is 1.
/// </summary>
public enum WelvaVioDataSourceTypeHD
{
 VOLUME,
 TRADES
}

public enum WelvaVioDisplayToggle {DISPLAYED,HIDDEN} // 0, 1

public enum WelvaVioDisplayToggleHD {DISPLAYED,HIDDEN} // 0, 1

public enum WelvaVioHistExpToggle
{
 STANDARD,
 LARGE,
 LARGER,
 LARGEST
}

public enum WelvaVioHistExpToggleHD
{
 STANDARD,
 LARGE,
 LARGER,
 LARGEST
}

/// <summary>
/// AUTO is 0, so an unset field of this type reads as AUTO.
/// </summary>
public enum WelvaVioOpacity
{
  AUTO,
  LIGHTEST,
  LIGHT,
  MEDIUM,
  HEAVY,
  HEAVIEST
}

public enum WelvaVioOpacityHD
{
  AUTO,
  LIGHTEST,
  LIGHT,
  MEDIUM,
  HEAVY,
  HEAVIEST
}

public enum WelvaVioRemovePlacement {UPPER_RIGHT,UPPER_LEFT} // 0, 1

public enum WelvaVioRemovePlacementHD {UPPER_RIGHT,UPPER_LEFT} // 0, 1

public enum WelvaVioTickDirection {UP,DOWN} // 0, 1

public enum WelvaVioTickDirectionHD {UP,DOWN} // 0, 1


/// <summary>
/// HIDDEN is 0 here, whereas in the display toggles it is 1.
/// </summary>
public enum WelvaVioVAExpToggle
{
 HIDDEN,
 STANDARD,
 EXTENDED
}

public enum WelvaVioVAExpToggleHD
{
 HIDDEN,
 STANDARD,
 EXTENDED
}
#endregion
