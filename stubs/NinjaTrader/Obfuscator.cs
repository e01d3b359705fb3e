// Stand-in for the obfuscator's runtime that the decompiled code still calls (Security.Native,
// Startup, ColumnStatics). Not the obfuscator's code: its opaque checks answer so that the code goes
// on, and its encrypted texts are replaced by plain texts written from their call sites.
using System;

namespace Security.Native
{
    public static class NativeCryptoHelper
    {
        // The opaque checks after which the code goes on when they answer true; all others answer false.
        private static readonly int[] trueChecks = { 28, 32, 112, 128, 168 };

        public static bool TryDecodePayload(int id)
        {
            return Array.IndexOf(trueChecks, id) >= 0;
        }

        public static string DecodeResourceString(int offset)
        {
            switch (offset)
            {
                case 250: return "tsMain";                      // the chart toolbar
                case 268: return "tsWelvaVioSeparator";         // WelvaVio's toolbar separator
                case 328: return "Wand";                        // WelvaVio's toolbar button
                case 366: return "LIC";                         // tag of the licence message
                case 376: return "WelvaVio HD: this machine is not licensed.";
                case 682: return "m ";                          // span in minutes
                case 690: return "d ";                          // span in days
                case 700: return "(";                           // before the wand's volume
                case 706: return "v)";                          // after the wand's volume
                case 714: return " live";                       // the wand reaches the current bar
                case 750: return "{0:0}";                       // percent scale
                case 770: return "%";
                case 776: return "{0:0.0}";                     // up/down share
                case 794: return "VA";                          // value area lines in the wand
                case 806: return "VA>";                         // ... extended to the right
                case 816: return "VA-";                         // ... hidden
                case 826: return "C1";                          // colour modes
                case 834: return "C2";
                case 842: return "MC";
                case 850: return "VA";
                case 860: return "A";                           // opacity: auto, then 20 % to 100 %
                case 868: return "20";
                case 878: return "40";
                case 886: return "60";
                case 894: return "80";
                case 902: return "100";
                case 912: return "R";                           // ratio shown / hidden
                case 920: return "R-";
                case 928: return "T-";                          // tracer off / on
                case 936: return "T";
                case 944: return "I-";                          // information off / on
                case 952: return "I";
                case 960: return "0";                           // grow steps
                case 966: return "1";
                case 974: return "2";
                case 984: return "3";
                case 990: return "Over 500 price levels in a wand: raise Ticks Per Bin to lower the CPU load.";
                case 1140: return "WelvaVio: ";                 // before an error in the output
                case 1166:                                      // the licence list: a setting, this machine by default
                    return Environment.GetEnvironmentVariable("WELVAVIO_LICENSE_LIST") ?? "http://localhost:8417/welvavio/licenses";
                case 1318: return "anonymous";                  // licence list user
                case 1360: return "anonymous";                  // licence list password
                case 1394: return "utf-8";                      // licence list encoding
                case 1408: return "|";                          // licence list field separator
                case 1414: return "tsWelvaVioHDSep";            // WelvaVioHD's toolbar separator
                case 1448: return "&WandHD";                    // WelvaVioHD's toolbar button
                case 1482: return "Wand HD";
                default: throw new ArgumentOutOfRangeException("offset", offset, "no text at this offset");
            }
        }
    }
}

namespace Startup
{
    public static class InitializationTrigger
    {
        /// <summary>The obfuscator's start-up hook: nothing to start here.</summary>
        public static void Touch()
        {
        }
    }
}

namespace ColumnStatics
{
    public static class Bootstrapper
    {
        /// <summary>The obfuscator's static initialiser: nothing to initialise here.</summary>
        public static void Initialize()
        {
        }

        public static void InitializeType()
        {
        }
    }
}
