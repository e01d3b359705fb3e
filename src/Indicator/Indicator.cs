#region Using declarations
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Indicator;
using NinjaTrader.Data;
#endregion

namespace NinjaTrader.Indicator
{
	#region Global 'factory' methods
   
	public abstract partial class Indicator : IndicatorBase
    {
        private ADX[] adxInstances = null;

        private static ADX adxIndicator = new ADX();

		private JurikDMX[] jurikDmxInstances = null;

		private JurikJMA[] jurikJmaInstances = null;

		private JurikRSX[] jurikRsxInstances = null;

		private JurikVEL[] jurikVelInstances = null;

		private WoodiesCCI[] woodiesCciInstances = null;

		private WoodiesPivots[] woodiesPivotsInstances = null;

        private static JurikDMX jurikDmxIndicator = new JurikDMX();

        private static JurikJMA jurikJmaIndicator = new JurikJMA();

        private static JurikRSX jurikRsxIndicator = new JurikRSX();

        private static JurikVEL jurikVelIndicator = new JurikVEL();

        private static WoodiesCCI defaultCci = new WoodiesCCI();

        private static WoodiesPivots defaultPivots = new WoodiesPivots();

		public static LVWandManager gLVWandManager;

		private WelvaVio[] volumeWandInstances = null;

		private static WelvaVio sharedVolumeWand = new WelvaVio();

		public static LVWandManagerHD gLVWandManagerHD;

		private WelvaVioHD[] volumeWandHdInstances = null;

		private static WelvaVioHD sharedVolumeWandHd = new WelvaVioHD();

        /// <summary>
		/// Returns the cached ADX indicator for these settings, creating it if needed.
		/// </summary>
		public ADX ADX(int period)
		{
			return ADX(Input, period);
		}
        
		/// <summary>
		/// Returns the cached ADX indicator for these settings, creating it if needed.
		/// </summary>
		public ADX ADX(IDataSeries input, int period)
		{		
  			if (adxInstances != null) 
             		for (int idx = 0; idx < adxInstances.Length; idx++) 
                 			if (period == adxInstances[idx].Period && adxInstances[idx].EqualsInput(input))  
			 				return adxInstances[idx]; 			

			lock (adxIndicator)
			{
				adxIndicator.Period = period;
				period = adxIndicator.Period;

				if (adxInstances != null) 
             		for (int idx = 0; idx < adxInstances.Length; idx++) 
                 			if (period == adxInstances[idx].Period && adxInstances[idx].EqualsInput(input))  
			 					return adxInstances[idx]; 

				ADX indicator = new ADX();	
				indicator.BarsRequired				= BarsRequired;
				indicator.CalculateOnBarClose		= CalculateOnBarClose;
				indicator.ForceMaximumBarsLookBack256	= ForceMaximumBarsLookBack256;
				indicator.MaximumBarsLookBack		= MaximumBarsLookBack;
				indicator.Input = input;
				indicator.Period = period;
				Indicators.Add(indicator);
				indicator.SetUp();
    			
    			ADX[] tmp = new ADX[adxInstances == null ? 1 : adxInstances.Length + 1];
    			if (adxInstances != null)
    				adxInstances.CopyTo(tmp, 0);
    			tmp[tmp.Length - 1] = indicator;
    			adxInstances = tmp;
    			return indicator;
			}
		}	

        /// <summary>
		/// Returns the cached JurikDMX indicator for these settings, creating it if needed.
		/// </summary>
		public JurikDMX JurikDMX(int smoothing)
		{
			return JurikDMX(Input, smoothing);
		}
        
		/// <summary>
		/// Returns the cached JurikDMX indicator for these settings, creating it if needed.
		/// </summary>
		public JurikDMX JurikDMX(IDataSeries input, int smoothing)
		{		
  			if (jurikDmxInstances != null) 
             		for (int idx = 0; idx < jurikDmxInstances.Length; idx++) 
                 			if (smoothing == jurikDmxInstances[idx].Smoothing && jurikDmxInstances[idx].EqualsInput(input))  
			 				return jurikDmxInstances[idx]; 			

			lock (jurikDmxIndicator)
			{
				jurikDmxIndicator.Smoothing = smoothing;
				smoothing = jurikDmxIndicator.Smoothing;

				if (jurikDmxInstances != null) 
             		for (int idx = 0; idx < jurikDmxInstances.Length; idx++) 
                 			if (smoothing == jurikDmxInstances[idx].Smoothing && jurikDmxInstances[idx].EqualsInput(input))  
			 					return jurikDmxInstances[idx]; 

				JurikDMX indicator = new JurikDMX();	
				indicator.SetUp();
				indicator.CalculateOnBarClose		= CalculateOnBarClose;
				indicator.Input = input;
				indicator.Smoothing = smoothing;
    			
    			JurikDMX[] tmp = new JurikDMX[jurikDmxInstances == null ? 1 : jurikDmxInstances.Length + 1];
    			if (jurikDmxInstances != null)
    				jurikDmxInstances.CopyTo(tmp, 0);
    			tmp[tmp.Length - 1] = indicator;
    			jurikDmxInstances = tmp;
				Indicators.Add(indicator);
    			return indicator;
			}
		}	

        /// <summary>
		/// Returns the cached JurikJMA indicator for these settings, creating it if needed.
		/// </summary>
		public JurikJMA JurikJMA(double phase, double smoothing)
		{
			return JurikJMA(Input, phase, smoothing);
		}
        
		/// <summary>
		/// Returns the cached JurikJMA indicator for these settings, creating it if needed.
		/// </summary>
		public JurikJMA JurikJMA(IDataSeries input, double phase, double smoothing)
		{		
  			if (jurikJmaInstances != null) 
             		for (int idx = 0; idx < jurikJmaInstances.Length; idx++) 
                 			if (Math.Abs(jurikJmaInstances[idx].Phase - phase) <= double.Epsilon && Math.Abs(jurikJmaInstances[idx].Smoothing - smoothing) <= double.Epsilon && jurikJmaInstances[idx].EqualsInput(input))  
			 				return jurikJmaInstances[idx]; 			

			lock (jurikJmaIndicator)
			{
				jurikJmaIndicator.Phase = phase;
				phase = jurikJmaIndicator.Phase;
				jurikJmaIndicator.Smoothing = smoothing;
				smoothing = jurikJmaIndicator.Smoothing;

				if (jurikJmaInstances != null) 
             		for (int idx = 0; idx < jurikJmaInstances.Length; idx++) 
                 			if (Math.Abs(jurikJmaInstances[idx].Phase - phase) <= double.Epsilon && Math.Abs(jurikJmaInstances[idx].Smoothing - smoothing) <= double.Epsilon && jurikJmaInstances[idx].EqualsInput(input))  
			 					return jurikJmaInstances[idx]; 

				JurikJMA indicator = new JurikJMA();	
				indicator.SetUp();
				indicator.CalculateOnBarClose		= CalculateOnBarClose;
				indicator.Input = input;
				indicator.Phase = phase;
				indicator.Smoothing = smoothing;
    			
    			JurikJMA[] tmp = new JurikJMA[jurikJmaInstances == null ? 1 : jurikJmaInstances.Length + 1];
    			if (jurikJmaInstances != null)
    				jurikJmaInstances.CopyTo(tmp, 0);
    			tmp[tmp.Length - 1] = indicator;
    			jurikJmaInstances = tmp;
				Indicators.Add(indicator);
    			return indicator;
			}
		}	

        /// <summary>
		/// Returns the cached JurikRSX indicator for these settings, creating it if needed.
		/// </summary>
		public JurikRSX JurikRSX(double smooth)
		{
			return JurikRSX(Input, smooth);
		}
        
		/// <summary>
		/// Returns the cached JurikRSX indicator for these settings, creating it if needed.
		/// </summary>
		public JurikRSX JurikRSX(IDataSeries input, double smooth)
		{		
  			if (jurikRsxInstances != null) 
             		for (int idx = 0; idx < jurikRsxInstances.Length; idx++) 
                 			if (Math.Abs(jurikRsxInstances[idx].Smooth - smooth) <= double.Epsilon && jurikRsxInstances[idx].EqualsInput(input))  
			 				return jurikRsxInstances[idx]; 			

			lock (jurikRsxIndicator)
			{
				jurikRsxIndicator.Smooth = smooth;
				smooth = jurikRsxIndicator.Smooth;

				if (jurikRsxInstances != null) 
             		for (int idx = 0; idx < jurikRsxInstances.Length; idx++) 
                 			if (Math.Abs(jurikRsxInstances[idx].Smooth - smooth) <= double.Epsilon && jurikRsxInstances[idx].EqualsInput(input))  
			 					return jurikRsxInstances[idx]; 

				JurikRSX indicator = new JurikRSX();	
				indicator.SetUp();
				indicator.CalculateOnBarClose		= CalculateOnBarClose;
				indicator.Input = input;
				indicator.Smooth = smooth;
    			
    			JurikRSX[] tmp = new JurikRSX[jurikRsxInstances == null ? 1 : jurikRsxInstances.Length + 1];
    			if (jurikRsxInstances != null)
    				jurikRsxInstances.CopyTo(tmp, 0);
    			tmp[tmp.Length - 1] = indicator;
    			jurikRsxInstances = tmp;
				Indicators.Add(indicator);
    			return indicator;
			}
		}	

        /// <summary>
		/// Returns the cached JurikVEL indicator for these settings, creating it if needed.
		/// </summary>
		public JurikVEL JurikVEL(int depth)
		{
			return JurikVEL(Input, depth);
		}
        
		/// <summary>
		/// Returns the cached JurikVEL indicator for these settings, creating it if needed.
		/// </summary>
		public JurikVEL JurikVEL(IDataSeries input, int depth)
		{		
  			if (jurikVelInstances != null) 
             		for (int idx = 0; idx < jurikVelInstances.Length; idx++) 
                 			if (jurikVelInstances[idx].Depth == depth && jurikVelInstances[idx].EqualsInput(input))  
			 				return jurikVelInstances[idx]; 			

			lock (jurikVelIndicator)
			{
				jurikVelIndicator.Depth = depth;
				depth = jurikVelIndicator.Depth;

				if (jurikVelInstances != null) 
             		for (int idx = 0; idx < jurikVelInstances.Length; idx++) 
                 			if (jurikVelInstances[idx].Depth == depth && jurikVelInstances[idx].EqualsInput(input))  
			 					return jurikVelInstances[idx]; 

				JurikVEL indicator = new JurikVEL();	
				indicator.SetUp();
				indicator.CalculateOnBarClose		= CalculateOnBarClose;
				indicator.Input = input;
				indicator.Depth = depth;
    			
    			JurikVEL[] tmp = new JurikVEL[jurikVelInstances == null ? 1 : jurikVelInstances.Length + 1];
    			if (jurikVelInstances != null)
    				jurikVelInstances.CopyTo(tmp, 0);
    			tmp[tmp.Length - 1] = indicator;
    			jurikVelInstances = tmp;
				Indicators.Add(indicator);
    			return indicator;
			}
		}	

        /// <summary>
		/// Returns the cached WoodiesCCI indicator for these settings, creating it if needed.
		/// </summary>
		public WoodiesCCI WoodiesCCI(int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
		{
			return WoodiesCCI(Input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
		}
    }

	#endregion
}
