/*
 * Translates English UI text to Greek through a fixed lookup table. The table is held in one
 * embedded string. INIT parses it into a dictionary on the first call to the Tr extension method,
 * and Tr then looks each string up while GR is true. TranslateMsg.TranslateControls applies Tr
 * across a whole control tree, so a form's controls can be translated in one call once they exist.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;

namespace NetworkSettings_Brivalin
{
    public static class Translator
    {
        /// <summary>
        /// One entry per line, with the English text before '@' and the translation after it. The
        /// empty line right after the opening quote is dropped by the split. Keys match exactly, so
        /// "Device:" and "Device: " are separate entries.
        /// </summary>
        private const string translation = @"
Password@σύνθημα
Gateway@Gateway
DNS@DNS
Subnet mask@Subnet mask
IP@IP
DHCP@DHCP
Scanning@Ερευνα
Username@Όνομα χρήστη
Signal@Σήμα
APN@APN
Supported modules@Υποστηριζόμενες ενότητες
Bluetooth - No@Bluetooth - Όχι
LAN - No@LAN - Όχι
WiFi - No@WiFi - Όχι
Language@Γλώσσα
Baud@Baud
Port@Port
Device:@Συσκευή:
ZFP Settings@Ρυθμίσεις ZFP
Auto close socket@Αυτόματη πρίζα
Communication@Επικοινωνία
Save@Αποθηκεύσετε
Read@Ανάγνωση
LAN / WiFi password@LAN / WiFi σύνθημα
Network settings@Ρυθμίσεις δικτύου
Test@Δοκιμή
(cannot be changed)@(δεν μπορεί να αλλάξει)
TCP port@TCP port
Wi-Fi settings@Wi-Fi pυθμίσεις
Network name (SSID)@Όνομα δικτύου (SSID)
Bluetooth settings@Ρυθμίσεις Bluetooth
Allow communication@Επιτρέψτε την επικοινωνία
Unpair@Αποσύνδεση
Bluetooth Password@Bluetooth σύνθημα
GPRS settings@Ρυθμίσεις GPRS
Version: @Εκδοχή:
Searching..@Ερευνητικός..
Searching for Fiscal Device@Αναζήτηση Φορολογικής Συσκευής
Device: @Συσκευή:
LAN - Yes@LAN - Ναί
WiFi - Yes@WiFi - Ναί
Bluetooth - Yes@Bluetooth - Ναί
Please connect a fiscal device!@Συνδέστε μια φορολογική συσκευή!
Attention@Προσοχή
Fiscal device missing@Η φορολογική συσκευή λείπει
Saving..@Οικονομία..
Saving information to the fiscal device@Αποθήκευση πληροφοριών στη φορολογική συσκευή.
Saving information to the fiscal device.@Αποθήκευση πληροφοριών στη φορολογική συσκευή.
Testing..@Δοκιμές ...
Testing LAN. Result will print on the fiscal device@Δοκιμή LAN. Το αποτέλεσμα θα εκτυπωθεί στη φορολογική συσκευή
Saving information in the fiscal device@Εξοικονόμηση πληροφοριών στη φορολογική συσκευή
Please enter valid network name and password!@Εισαγάγετε έγκυρο όνομα δικτύου και κωδικό πρόσβασης!
Testing Wi-Fi. Result will print on the fiscal device@Δοκιμή Wi-Fi. Το αποτέλεσμα θα εκτυπωθεί στη φορολογική συσκευή
Scanning Wi-Fi Networks@Σάρωση δικτύων Wi-Fi
Scanning Wi-Fi Networks. Result will print on the fiscal device@Σάρωση δικτύων Wi-Fi. Το αποτέλεσμα θα εκτυπωθεί στη φορολογική συσκευή
Testing Bluetooth. Result will print on the fiscal device@Δοκιμή Bluetooth. Το αποτέλεσμα θα εκτυπωθεί στη φορολογική συσκευή
Unpairing..@Αδιάφορη ...
Unpairing all connected devices.@Αποσυνδέστε όλες τις συνδεδεμένες συσκευές.
Testing GPRS. Result will print on the fiscal device@Δοκιμή GPRS. Το αποτέλεσμα θα εκτυπωθεί στη φορολογική συσκευή
Scan@σάρωση
Modules@Ενότητες
The program needs to restart, do you wish to continue?@Το πρόγραμμα πρέπει να ξεκινήσει ξανά, θέλετε να συνεχίσετε?
Language:@Γλώσσα:
Register@μητρώο
Register in tax agency@Εγγραφείτε στο φορολογικό γραφείο
AES Key@Κλειδί AES
VAT@VAT
LOG@LOG
Reading..@ανάγνωση..
Reading communication log@Ανάγνωση αρχείου καταγραφής επικοινωνίας
The VAT number should be 9 symbols@Ο αριθμός ΦΠΑ πρέπει να είναι 9 σύμβολα
The AES key should be 64 symbols@Το κλειδί AES θα πρέπει να είναι 64 σύμβολα
Registered@Εγγεγραμμένος
Server Address@Διεύθυνση διακομιστή
Please enter server address, AES Key and VAT Number!@Πληκτρολογήστε τη διεύθυνση του διακομιστή, το κλειδί AES και τον αριθμό ΦΠΑ!
Confirm@Επιβεβαιώνω
Please enter AES Key and VAT Number!@Εισαγάγετε το κλειδί AES και τον αριθμό ΦΠΑ!
Wi-Fi@Wi-Fi
LAN@LAN
(seconds)@(δευτερολέπτων)
Interface@Διεπαφή
LAN/Wi-Fi Autostart@LAN/Wi-Fi Αυτόματη εκκίνηση
Tax@Tax
QR@QR
No Password@Κωδικός σύνθημα
Server addresses@Διευθύνσεις διακομιστή
Network settings are not supported!@Οι ρυθμίσεις δικτύου δεν υποστηρίζονται!";

        private const string file4translate = "to_translate.txt";

        /// <summary>
        /// Read once from the langEN setting when the class is first used. Later changes to the
        /// setting do not reach GR unless the field is assigned again.
        /// </summary>
        public static bool GR = Properties.Settings.Default.langEN;
        /// <summary>
        /// Filled only by INIT. Lookups are case and whitespace sensitive, since the default
        /// comparer is used.
        /// </summary>
        public static Dictionary<string, string> translate = new Dictionary<string, string>();
        public static bool loadDic = false;

        /// <summary>
        /// Splits on both CRLF and LF, so the table parses whatever line endings the source file
        /// has. A repeated key makes Add throw, and a line without '@' throws when index 1 is read.
        /// Any text after a second '@' on a line is dropped.
        /// </summary>
        public static void INIT()
        {
            foreach (var item in translation.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                translate.Add(item.Split('@')[0], item.Split('@')[1]);
            }
        }
        public static string Tr(this string s)
        {
            // The table loads once, on the first call, and there is no locking. Calling INIT again
            // would throw on duplicate keys.
            if (!loadDic)
            {
                Console.WriteLine(loadDic);
                Translator.INIT();
                loadDic = true;
            }
            // When GR is true, text is translated to Greek; when it is false, text passes through
            // unchanged. Null and empty strings are returned as they are.
            if (!GR || string.IsNullOrEmpty(s)) return s;
            if (translate.ContainsKey(s)) return translate[s];
            // An unknown text gets a "T_" prefix so it stands out on screen.
            return "T_" + s;
        }
    }
    class TranslateMsg
    {
        /// <summary>
        /// Walks the tree depth-first and changes Text in place, but the control passed in keeps
        /// its own Text. Running it twice on the same form translates text that is already
        /// translated: with GR true, "Save" becomes "Αποθηκεύσετε", and a second pass finds no such
        /// key and shows "T_Αποθηκεύσετε".
        /// </summary>
        public void TranslateControls(Control f)
        {
            foreach (Control s in f.Controls)
            {
                // Only these control types have Text translated. The walk still recurses into the
                // children of every control.
                if (s is Label || s is Button || s is GroupBox || s is ToolStrip || s is TabPage || s is CheckBox)
                    s.Text = s.Text.Tr();
                else
                    if (s is DataGridView)
                {
                    // Only the column headers are translated, and cell values are left as they
                    // are. The grid's child controls are still visited by the recursion below.
                    foreach (DataGridViewColumn item in (s as DataGridView).Columns)
                    {
                        item.HeaderText = item.HeaderText.Tr();
                    }
                }
                if (s.HasChildren)
                    TranslateControls(s);
            }
        }
    }
}
