/*
 * Supplies two static helpers for parameter screens. The first places controls produced by
 * ControlContainer.ReplaceControls into ContentPresenters found by name under a root element. The
 * second splits a fixed multi-line constant into a list of identifier strings.
 */
using System.Collections.Generic;
using AuxControls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace NetControlLibrary.Parameters {
    class Helper {
        /// <summary>
        /// Holds one identifier per line. The verbatim literal keeps the source file's own line
        /// endings, which is why GetDatumIds splits on both CRLF and LF.
        /// </summary>
        const string Datums = @"USER
P90
W84
W72
ADI-M
ADI-E
ADI-F
ADI-A
ADI-C
ADI-D
ADI-B
AFG
ARF-M
ARF-A
ARF-H
ARF-B
ARF-C
ARF-D
ARF-E
ARF-F
ARF-G
ARS-M
ARS-A
ARS-B
PHA
BID
CAP
CGE
DAL
EUR_F
EUR_T
LEH
LIB
MAS
MER
MIN-A
MIN-B
MPO
NSD
OEG
PTB
PTN
SCK
SRL
VOR
AIN-A
AIN-B
BAT
EUR-H
HKD
HTN
IND-B
IND-I
INF-A
ING-A
ING-B
INH-A
IDN
KAN
KEA
NAH-A
NAH-B
NAH-C
FAH
QAT
SOA
TIL
TOY-M
TOY-A
TOY-B
TOY-C
AUA
AUG
EST
EUR-M
EUR-A
EUR-E
EUR-G
EUR-K
EUR-B
EUR-I
EUR-J
EUR-L
EUR-C
EUR-D
EUS
HJO
IRL
OGB-M
OGB-A
OGB-B
OGB-C
OGB-D
MOD
SPK-A
SPK-B
SPK-C
SPK-D
SPK-E
SPK-F
SPK-G
SPK-0
CCD
CAC
NAS-C
NAS-B
NAS-A
NAS-D
NAS-V
NAS-W
NAS-Q
NAS-R
NAS-E
NAS-F
NAS-G
NAS-H
NAS-I
NAS-J
NAS-O
NAS-P
NAS-N
NAS-T
NAS-U
NAS-L
NAR-A
NAR-E
NAR-B
NAR-C
NAR-H
NAR-D
BOO
CAI
CHU
COA
PRP-M
PRP-A
PRP-B
PRP-C
PRP-D
PRP-E
PRP-F
PRP-G
PRP-H
HIT
SAN-M
SAN-A
SAN-B
SAN-C
SAN-D
SAN-E
SAN-F
SAN-J
SAN-G
SAN-H
SAN-I
SAN-K
SAN-L
ZAN
AIA
ASC
SHB
BER
DID
FOT
GRA
ISG
LCF
ASM
NAP
FLO
PLN
POS
PUR
QUO
SAO
SAP
SGM
TDC
ANO
GAA
IST
KEG
MIK
REU
AMA
ATF
TRN
ASQ
IBE
CAO
CHI
GIZ
EAS
GEO
GUA
DOB
JOH
KUS
LUZ-A
LUZ-B
MID
OHA-M
OHA-A
OHA-B
OHA-C
OHA-D
PIT
SAE
MVS
ENW
WAK
BUR
CAZ
EUR-S
GSE
HEN
HER
IND-P
PUK
TAN
VOI
YAC";

        /// <summary>
        /// Returns only the controls that found a matching ContentPresenter. Any entry whose key
        /// maps to no presenter, or to an element of another type, is left out of the result.
        /// </summary>
        public static List<object> ParSearchControls(FrameworkElement root, IControlContainer container, string search, string replace) {
            var l = new List<object>();
            var dict = ControlContainer.ReplaceControls(container.GetControls(), search, replace);
            foreach (var control in dict) {
                // XAML element names cannot contain '/' or '&', so both characters are mapped to
                // '_' before the lookup. For example, key "A/B&C" is searched as "A_B_C".
                string nameOnScreen = control.Key.Replace("/", "_");
                nameOnScreen = nameOnScreen.Replace("&", "_");
                object cp1 = root.FindName(nameOnScreen);
                if (cp1 != null && cp1 is ContentPresenter) {
                    var cp = (ContentPresenter)cp1;
                    cp.Content = control.Value;
                    l.Add(control.Value);
                }
            }
            return l;
            }

        public static List<string> GetDatumIds()
        {
            // RemoveEmptyEntries drops blank lines, so a trailing newline adds no empty id. The
            // result keeps the order of the constant.
            string[] sp = Datums.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries );
            return sp.ToList<string>();
        }

    }
    
    

}
