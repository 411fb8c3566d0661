/*
 * Maps a value type letter and a two-character code to a unit string kept in public static fields.
 */
namespace RENMEMEX
{
    public class Utils
    {
        public static string P_01 = "mW";
        public static string S_01 = "mVA";
        /// <summary>
        /// PF_01 and PF_02 hold signs rather than units.
        /// </summary>
        public static string PF_01 = "+";
        public static string U_02 = "V";
        public static string I_02 = "A";
        public static string F_02 = "Hz";
        public static string P_02 = "W";
        public static string S_02 = "VA";
        public static string PF_02 = "-";
        public static string P_03 = "kW";
        public static string S_03 = "kVA";

        /// <summary>
        /// Matches the code first and the type second. Any pair not listed, including a null or
        /// unknown code, yields "". Example: getUnit("P", "03") gives "kW", while getUnit("U",
        /// "01") gives "" because code 01 has no U entry. The fields are writable, so reassigning
        /// one changes every later result.
        /// </summary>
        public static string getUnit(string type, string code)
        {
            switch (code)
            {
                case "01":
                    if (type == "P")
                        return P_01;
                    if (type == "S")
                        return S_01;
                    if (type == "PF")
                        return PF_01;
                    break;
                case "02":
                    if (type == "U")
                        return U_02;
                    if (type == "I")
                        return I_02;
                    if (type == "F")
                        return F_02;
                    if (type == "P")
                        return P_02;
                    if (type == "S")
                        return S_02;
                    if (type == "PF")
                        return PF_02;
                    break;
                case "03":
                    if (type == "P")
                        return P_03;
                    if (type == "S")
                        return S_03;
                    break;
            }

            return "";
        }
    }
}
