using System.Drawing;

namespace NinjaTrader.Indicator
{
	public partial class WelvaVioHD : Indicator
	{
		internal static object GraphicsFromImage(object image)
		{
			return Graphics.FromImage((Image)image);
		}

		internal static int GetImageWidth(object image)
		{
			return ((Image)image).Width;
		}

		internal static int GetImageHeight(object image)
		{
			return ((Image)image).Height;
		}

		private static void AddToSample(object sample, double price, long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
		{
			((AccumulatorHost)sample).AddTick(price, volume, direction, directionalVolume);
		}

		private static int GetLevelCount(object sample)
		{
			return ((AccumulatorHost)sample).GetEntryCount();
		}

		private static void SetSampleRange(object sample, double low, double high)
		{
			((AccumulatorHost)sample).UpdateVolumeRatiosInRange(low, high);
		}
	}
}
