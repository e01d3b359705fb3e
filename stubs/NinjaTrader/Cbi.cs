// Stand-in for NinjaTrader 7 (NinjaTrader.Cbi): instruments and the machine id. Not NinjaTrader's code.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace NinjaTrader.Cbi
{
    public class MasterInstrument
    {
        public MasterInstrument(string name, double tickSize)
        {
            Name = name;
            TickSize = tickSize;
        }

        public string Name { get; private set; }

        public double TickSize { get; private set; }

        /// <summary>Rounds a price to the nearest tick.</summary>
        public double Round2TickSize(double price)
        {
            return Math.Round(Math.Round(price / TickSize) * TickSize, Decimals);
        }

        /// <summary>Formats a price with as many decimals as the tick size has.</summary>
        public string FormatPrice(double price)
        {
            return Round2TickSize(price).ToString("F" + Decimals, CultureInfo.InvariantCulture);
        }

        private int Decimals
        {
            get
            {
                int decimals = 0;
                for (double tick = TickSize; decimals < 10 && Math.Abs(tick - Math.Round(tick)) > 1e-9; tick *= 10)
                    decimals++;
                return decimals;
            }
        }
    }

    public class Instrument
    {
        public Instrument(string fullName, MasterInstrument masterInstrument)
        {
            FullName = fullName;
            MasterInstrument = masterInstrument;
        }

        public string FullName { get; private set; }

        public MasterInstrument MasterInstrument { get; private set; }
    }

    public static class License
    {
        /// <summary>This machine's id, as the licence lists name machines.</summary>
        public static string MachineId
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                    return BitConverter.ToString(hash).Replace("-", "");
                }
            }
        }
    }
}
