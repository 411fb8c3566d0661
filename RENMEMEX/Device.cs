/*
 * Holds one record entirely as strings: Sno, Time and three numbered groups of the same six
 * values, U, I, F, P, S and PF. Nothing is parsed or checked, and the letters are the type names
 * that Utils.getUnit accepts.
 */
namespace RENMEMEX
{
    public class Device
    {
        public string Sno { get; set; }
        public string Time { get; set; }
        public string U1 { get; set; }
        public string I1 { get; set; }
        public string F1 { get; set; }
        public string P1 { get; set; }
        public string S1 { get; set; }
        public string PF1 { get; set; }
        public string U2 { get; set; }
        public string I2 { get; set; }
        public string F2 { get; set; }
        public string P2 { get; set; }
        public string S2 { get; set; }
        public string PF2 { get; set; }
        public string U3 { get; set; }
        public string I3 { get; set; }
        public string F3 { get; set; }
        public string P3 { get; set; }
        public string S3 { get; set; }
        public string PF3 { get; set; }

        /// <summary>
        /// Only Sno, Time and group 1 are required. Every group 2 and group 3 argument defaults to
        /// "", so a record built with one group holds empty strings, not null, in those properties.
        /// Positional callers must keep the U, I, F, P, S, PF order within each group.
        /// </summary>
        public Device(string sno, string time, string u1, string i1, string f1, string p1, string s1, string pF1, string u2 = "", string i2 = "", string f2 = "", string p2 = "", string s2 = "", string pF2 = "", string u3 = "", string i3 = "", string f3 = "", string p3 = "", string s3 = "", string pF3 = "")
        {
            Sno = sno;
            Time = time;
            U1 = u1;
            I1 = i1;
            F1 = f1;
            P1 = p1;
            S1 = s1;
            PF1 = pF1;
            U2 = u2;
            I2 = i2;
            F2 = f2;
            P2 = p2;
            S2 = s2;
            PF2 = pF2;
            U3 = u3;
            I3 = i3;
            F3 = f3;
            P3 = p3;
            S3 = s3;
            PF3 = pF3;
        }
    }
}
