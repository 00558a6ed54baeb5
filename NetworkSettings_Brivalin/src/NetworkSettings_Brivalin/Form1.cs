/*
 * Drives a fiscal device over a serial port from a Windows form, reading and writing its LAN,
 * Wi-Fi, server-address, communication and registration settings. Most device actions start with
 * reconnect, which applies the port and baud from the two combo boxes and pings the device. On
 * success it stores those values, refreshes the device label and calls chooseCmd to learn which
 * command set and modules the device answers to. The static flags set by chooseCmd and
 * getModulesNew then decide which commands the handlers send and which controls manageNetwork
 * enables. execCmdNew turns a step name into DirectCommand strings and splits the
 * semicolon-separated replies into the text boxes, and steps that restart the device are followed
 * by waitRes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Normevio;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;

namespace NetworkSettings_Brivalin
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared device handle, created once in the constructor; every command in this form goes
        /// through it after ServerSetDeviceSerialPortSettings has chosen the port and baud.
        /// </summary>
        public static ClassESD FiscalDevice;
        /// <summary>
        /// Set only by reconnect: true once a ping and the whole reconnect sequence succeeded.
        /// Callers reset it to false first, so a stale true from an earlier click cannot let a
        /// command through.
        /// </summary>
        static bool reconnected;
        /// <summary>
        /// True when either probe in chooseCmd got an answer; most handlers send nothing while it
        /// is false.
        /// </summary>
        static bool newCmd;
        /// <summary>
        /// Module flags filled by getModulesNew from fields 3 to 6 of one reply; manageModuleLabels
        /// and manageNetwork read them.
        /// </summary>
        static bool flagLAN = false;
        static bool flagWIFI = false;
        /// <summary>
        /// Device-side "no password" setting, set by readZFPSettings and saveZFPSettings;
        /// manageNetwork copies it into cbNoPassForComm.
        /// </summary>
        static bool flagNoCommPass = false;
        static bool flagBT = false;
        static bool flagGPRS = false;
        /// <summary>
        /// True only when the device answered the first probe in chooseCmd; manageNetwork uses it
        /// to decide whether the password, socket timeout and autostart controls are editable.
        /// </summary>
        static bool hasNetSettings = false;

        /// <summary>
        /// Last serial number shown by ReadSerial; empty until the first successful read, which
        /// makes ReadSerial use its longer label format.
        /// </summary>
        private string bufferedSerial = "";
        /// <summary>
        /// Created before the constructor body runs, so TranslateControls can use it right after
        /// InitializeComponent.
        /// </summary>
        TranslateMsg tran = new TranslateMsg();
        public Form1(string[] args)
        {
            InitializeComponent();
            // Must follow InitializeComponent so the controls exist when TranslateControls walks
            // the form.
            FiscalDevice = new Normevio.ClassESD();
            tran.TranslateControls(this);

            // The stored flag picks the title text here and, below, which language radio button
            // starts checked.
            if (Properties.Settings.Default.langEN==false)
                this.Text = "Network settings - Brivalin";
            else
                this.Text = "Ρυθμίσεις δικτύου - Brivalin";

            // Checking rbLangGR fires CheckedChanged and so translate; because the stored value
            // already matches, translate returns without asking to restart. rbLangEN starts
            // checked from the designer, so setting it again raises no event.
            if (Properties.Settings.Default.langEN)
                rbLangGR.Checked = true;
            else
                rbLangEN.Checked = true;
            //use the port and baud given as "port:baud" in the arguments

            if (args.Length == 1 && args[0].IndexOf(':') != -1)
            {
                // The argument is split at the first colon: "COM3:115200" gives port "COM3" and
                // baud "115200". The text is not checked here; reconnect parses the baud later.
                int index = args[0].IndexOf(':');
                string port = args[0].Substring(0, index);
                string baud = args[0].Substring(index + 1);

                tsCmbPorts.Text =  port;
                tsCmbBaud.Text = baud;
                
                
            }
            //else use the last settings
            else
            {
                // Without a usable argument the last port and baud saved by reconnect or
                // findDevice are restored.
                tsCmbPorts.Text = Properties.Settings.Default.Port;
                tsCmbBaud.Text = Properties.Settings.Default.Baud.ToString();
            }
        }

        /// <summary>
        /// Sends the "NP;A" command and then pings until the device answers again; it blocks until
        /// a ping succeeds.
        /// </summary>
        private void saveNetSettingsNew()
        {
            FiscalDevice.DirectCommand("NP;A");

            while (true)
            {
                try
                {
                    // Every failed ping, whatever the exception, goes straight to the next try;
                    // only a ping that returns normally reaches the break.
                    FiscalDevice.PingWithOpen(true);
                }
                catch
                {
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Asks the device which modules it has and sets the four module flags; errors are reported
        /// here and not thrown, so chooseCmd carries on after a failed query.
        /// </summary>
        private void getModulesNew()
        {
            try
            {
                // Fields are indexed from 0: for a reply "a;b;c;1;0;0;1", LAN is true, Wi-Fi
                // false, GPRS false and BT true. A reply with fewer than seven fields throws
                // IndexOutOfRangeException and reaches the general handler.
                string[] array = FiscalDevice.DirectCommand("NR;D;D").Split(';');
                flagLAN = array[3] == "1";
                flagGPRS = array[5] == "1";
                flagWIFI = array[4] == "1";
                flagBT = array[6] == "1";
            }
            catch (ESDException err)
            {
                // ESDException is caught first so the device error name from
                // ESDException.last_error is shown along with the exception text; any other
                // failure gets a plain warning.
                System.Windows.Forms.MessageBox.Show(Enum.GetName(typeof(ESDError), ESDException.last_error) + "\r\n\r\n" + err.ToString());
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        /// <summary>
        /// Pings the device again and again until one ping succeeds. The test and save steps run it
        /// after commands that make the device restart, so the next command finds the device ready.
        /// </summary>
        private void waitRes()
        {
            while (true)
            {
                try
                {
                    FiscalDevice.PingWithOpen(true);
                }
                catch
                {
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Attepmt to reconnect
        /// </summary>
        private void reconnect()
        {
            // One try block covers the whole sequence; a baud text that is not a number throws
            // FormatException from int.Parse and ends as a warning with reconnected unchanged.
            try
            {
                // The port and baud are applied before the ping so the ping uses the values now in
                // the combo boxes.
                FiscalDevice.ServerSetDeviceSerialPortSettings(tsCmbPorts.Text, int.Parse(tsCmbBaud.Text));

                try
                {
                    // A failed ping clears reconnected and warns that the device is missing; the
                    // port and baud are then not saved.
                    FiscalDevice.PingWithOpen(true);
                }
                catch (Exception)
                {
                    reconnected = false;
                    Warn(Translator.Tr("Fiscal device missing"));
                    return;
                }

                // Saved only after a successful ping, so the settings restored at the next start
                // are a pair that answered once.
                Properties.Settings.Default.Port = tsCmbPorts.Text;
                Properties.Settings.Default.Baud = int.Parse(tsCmbBaud.Text);
                Properties.Settings.Default.Save();

                // Each successful reconnect also refreshes the device label and runs chooseCmd
                // again, so newCmd, hasNetSettings and the module flags follow the device now
                // attached.
                ReadSerial();

                //check cmds
                chooseCmd();

                // Set last, so reconnected stays false if any earlier step threw.
                reconnected = true;
            }
            catch (ESDException err)
            {
                System.Windows.Forms.MessageBox.Show(Enum.GetName(typeof(ESDError), ESDException.last_error) + "\r\n\r\n" + err.ToString());
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        /// <summary>
        /// Searches every serial port at each baud for a device that answers a ping, puts the
        /// result in the combo boxes and saves it. It throws when nothing answers.
        /// </summary>
        private void findDevice()
        {
            string portname = "";
            int baud = 0;
            
            PDiag.PerformSafe(Translator.Tr("Searching.."), Translator.Tr("Searching for Fiscal Device"), delegate(PDiag pd)
            {
                // each baud the tool offers, fastest first, on every serial port; the first that
                // answers a ping is kept
                foreach (int b in new int[] { 115200, 57600, 38400, 19200, 9600 })
                    foreach (string p in SerialPort.GetPortNames())
                    {
                        try
                        {
                            // Any failure on this port and baud, from the settings call or the
                            // ping, is swallowed by the empty catch and the search moves on.
                            FiscalDevice.ServerSetDeviceSerialPortSettings(p, b);
                            FiscalDevice.PingWithOpen(true);
                            portname = p;
                            baud = b;
                            // The return leaves only the delegate, which stops both loops at the
                            // first pair that answers.
                            return;
                        }
                        catch { }
                    }
            });

            // The combo boxes are updated before the check below, so after a failed search they
            // show an empty port and "0".
            tsCmbPorts.Text = portname;
            tsCmbBaud.Text = baud.ToString();

            // Both values are still at their start values only when no port answered, because a
            // hit sets both at once.
            if (String.IsNullOrEmpty(portname) && baud == 0)
                throw new Exception(Translator.Tr("Please connect a fiscal device!"));

            // The found pair is applied again after the search, because the last call inside the
            // loop may have used a different pair.
            FiscalDevice.ServerSetDeviceSerialPortSettings(portname, baud);

            Properties.Settings.Default.Port = portname;
            Properties.Settings.Default.Baud = baud;
            Properties.Settings.Default.Save();    
        }

        /// <summary>
        /// Finds out which command set the device answers to. "NR;Z;S" is tried first and, on
        /// success, sets both newCmd and hasNetSettings. If it fails, "NR;T;2" is tried and sets
        /// only newCmd. If both fail, both flags are cleared and a warning is shown. getModulesNew
        /// handles its own errors, so its failures never fall through to the next probe.
        /// </summary>
        private void chooseCmd()
        {
            try
            {
                FiscalDevice.DirectCommand("NR;Z;S");
                hasNetSettings = true;
                newCmd = true;
                getModulesNew();

                return;
            }
            catch
            {
                try
                {
                    FiscalDevice.DirectCommand("NR;T;2");
                    newCmd = true;
                    hasNetSettings = false;
                    getModulesNew();

                    return;
                }
                catch (Exception)
                {
                    newCmd = false;
                    hasNetSettings = false;
                    Warn(Translator.Tr("Network Settings are not supported!"));
                    return;
                }
            }
        }

        /// <summary>
        /// Runs one named step against the device. A name with no case sends nothing. Errors are
        /// shown here and not thrown, so a caller running several steps in a row goes on to the
        /// next step after a failed one.
        /// </summary>
        private void execCmdNew(string cmdName)
        {
            try
            {
                String[] array;
                switch (cmdName)
                {
                    case "readGPRSSettings":
                        // APN, user name and password are taken from field 4 of their replies and
                        // the signal from field 3; a shorter reply throws IndexOutOfRangeException
                        // and lands in the general handler before any box is filled.
                        string apn = FiscalDevice.DirectCommand("NR;G;A").Split(';')[4];
                        string username = FiscalDevice.DirectCommand("NR;G;U").Split(';')[4];
                        string password = FiscalDevice.DirectCommand("NR;G;P").Split(';')[4];
                        string signal = FiscalDevice.DirectCommand("NR;G;S").Split(';')[3];


                        this.txtGPRS_APN.Text = apn;
                        this.txtGPRS_Username.Text = username;
                        this.txtGPRS_Password.Text = password;
                        // The signal box shows the value as " - value dB", so a reply field of 20
                        // gives " - 20 dB".
                        this.txtGPRS_Signal.Text = " - " + signal + " dB";

                        break;

                    // All five reads run before any control changes, so a failing read leaves the
                    // communication controls as they were.
                    case "readZFPSettings":
                        //read pass
                        string Pass = FiscalDevice.DirectCommand("NR;Z;1").Split(';')[4];

                        //read flag with/out pass
                        string flag = FiscalDevice.DirectCommand("NR;Z;A").Split(';')[3];

                        //read current intf
                        string currIntf = FiscalDevice.DirectCommand("NR;Z;U").Split(';')[3];

                        //read flag allow communication
                        string allow = FiscalDevice.DirectCommand("NR;Z;2").Split(';')[3];

                        //read port
                        decimal ip_port = decimal.Parse(FiscalDevice.DirectCommand("NR;Z;I").Split(';')[3]);

                        //set pass
                        this.txtLanPass.Text = Pass;

                        //set pass flag
                        if (flag == "1")
                            flagNoCommPass = true;
                        else
                            flagNoCommPass = false;

                        //set intf
                        if (currIntf == "1")
                            this.rbLan.Checked = true;
                        else if (currIntf == "2")
                            this.rbWiFi.Checked = true;

                        // A NumericUpDown throws ArgumentOutOfRangeException for a value outside 1
                        // to 7200; that ends the step before cbAllowCommunication is updated.
                        this.nudSocket.Value = ip_port;

                        if (allow == "1")
                            this.cbAllowCommunication.Checked = true;
                        else
                            this.cbAllowCommunication.Checked = false;


                        break;

                    case "readServerAddress":
                        txtServerAddress.Text = FiscalDevice.DirectCommand("NR;S;S").Split(';')[4].Trim();
                        break;

                    case "readQRServerAddress":
                        txtQRServerAddress.Text = FiscalDevice.DirectCommand("NR;S;Q").Split(';')[4].Trim();
                        break;

                    // The interface is sent only for the checked radio button; with neither
                    // checked no interface command is sent.
                    case "saveZFPSettings":
                        if (this.rbLan.Checked)
                            FiscalDevice.DirectCommand("NP;Z;U;1");
                        if (this.rbWiFi.Checked)
                            FiscalDevice.DirectCommand("NP;Z;U;2");

                        // NumericUpDown.Value is a decimal, so the timeout goes out as a whole
                        // number such as "NP;Z;I;180".
                        FiscalDevice.DirectCommand("NP;Z;I;" + this.nudSocket.Value);

                        if (cbAllowCommunication.Checked)
                            FiscalDevice.DirectCommand("NP;Z;2;" + "1");
                        else
                            FiscalDevice.DirectCommand("NP;Z;2;" + "0");

                        // With "No Password" checked only the flag is sent and the stored password
                        // is left as it is; otherwise the flag is cleared and the password follows
                        // as length;text, e.g. "abc" gives "NP;Z;1;3;abc".
                        if (cbNoPassForComm.Checked)
                        {
                            FiscalDevice.DirectCommand("NP;Z;A;" + "1");
                        }
                        else
                        {
                            FiscalDevice.DirectCommand("NP;Z;A;" + "0");
                            FiscalDevice.DirectCommand("NP;Z;1;" + this.txtLanPass.Text.Count() + ";" + this.txtLanPass.Text);
                        }
                        // Keeps the static flag in step with what was just sent, so manageNetwork
                        // right after the save shows the same state.
                        flagNoCommPass = cbNoPassForComm.Checked;

                        break;

                    // The DHCP box is set first; its CheckedChanged handler enables or disables
                    // the address boxes before they are filled.
                    case "readNetSettings":
                        //Read DHCP
                        array = FiscalDevice.DirectCommand("NR;T;1").Split(';');
                        if (array[3] == "1")
                            cbDHCP.Checked = true;
                        else
                            cbDHCP.Checked = false;

                        //read all parameters
                        string[] ipArr = FiscalDevice.DirectCommand("NR;T;2").Trim().Split(';').Last().Split('.');
                        string[] maskArr = FiscalDevice.DirectCommand("NR;T;3").Trim().Split(';').Last().Split('.');
                        string[] dnsArr = FiscalDevice.DirectCommand("NR;T;5").Trim().Split(';').Last().Split('.');
                        string[] gatewayArr = FiscalDevice.DirectCommand("NR;T;4").Trim().Split(';').Last().Split('.');

                        // The IP boxes must be filled before the gateway boxes. Their TextChanged
                        // handlers copy the first three parts into the gateway and put "1" in the
                        // last part, and the gateway lines below then replace that copy with the
                        // device's value.
                        txtIP1.Text = ipArr[0];
                        txtIP2.Text = ipArr[1];
                        txtIP3.Text = ipArr[2];
                        txtIP4.Text = ipArr[3];

                        txtGate1.Text = gatewayArr[0];
                        txtGate2.Text = gatewayArr[1];
                        txtGate3.Text = gatewayArr[2];
                        txtGate4.Text = gatewayArr[3];

                        txtDNS1.Text = dnsArr[0];
                        txtDNS2.Text = dnsArr[1];
                        txtDNS3.Text = dnsArr[2];
                        txtDNS4.Text = dnsArr[3];

                        txtMask1.Text = maskArr[0];
                        txtMask2.Text = maskArr[1];
                        txtMask3.Text = maskArr[2];
                        txtMask4.Text = maskArr[3];
                        break;
                    
                    case "readWiFiSettings":
                        //Read SSID
                        txtWIFIName.Text = FiscalDevice.DirectCommand("NR;W;N").Split(';')[4];

                        //Read Password
                        txtWIFIPass.Text = FiscalDevice.DirectCommand("NR;W;P").Split(';')[4];

                        
                        break;


                    case "saveServerAddress":
                        
                        string srAddress_Tax = this.txtServerAddress.Text;

                        //save tax address
                        FiscalDevice.DirectCommand("NP;S;S;" + srAddress_Tax.Length + ";" + srAddress_Tax + ";");
                        break;

                    case "saveQRServerAddress":
                        string srAddress_QR = this.txtQRServerAddress.Text;

                        //save QR address
                        FiscalDevice.DirectCommand("NP;S;Q;" + srAddress_QR.Length + ";" + srAddress_QR);
                        break;

                    // With DHCP on, only the flag is sent. With it off, each address is sent only
                    // when all four of its boxes hold text, so a half-filled address is left
                    // unchanged on the device. The parts are joined with '.' as typed, without a
                    // range check.
                    case "saveNetSettings":
                        //set DHCP
                        if (cbDHCP.Checked)
                        {
                            FiscalDevice.DirectCommand("NP;T;1;1;");
                        }
                        else
                        {
                            FiscalDevice.DirectCommand("NP;T;1;0;");

                            if (!String.IsNullOrEmpty(txtIP1.Text) && !String.IsNullOrEmpty(txtIP2.Text) &&
                                !String.IsNullOrEmpty(txtIP3.Text) && !String.IsNullOrEmpty(txtIP4.Text))
                            {
                                FiscalDevice.DirectCommand("NP;T;2;" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
                            }

                            if (!String.IsNullOrEmpty(txtMask1.Text) && !String.IsNullOrEmpty(txtMask2.Text) &&
                                !String.IsNullOrEmpty(txtMask3.Text) && !String.IsNullOrEmpty(txtMask4.Text))
                            {
                                FiscalDevice.DirectCommand("NP;T;3;" + txtMask1.Text + "." + txtMask2.Text + "." + txtMask3.Text + "." + txtMask4.Text);
                            }

                            if (!String.IsNullOrEmpty(txtDNS1.Text) && !String.IsNullOrEmpty(txtDNS2.Text) &&
                                !String.IsNullOrEmpty(txtDNS3.Text) && !String.IsNullOrEmpty(txtDNS4.Text))
                            {
                                FiscalDevice.DirectCommand("NP;T;5;" + txtDNS1.Text + "." + txtDNS2.Text + "." + txtDNS3.Text + "." + txtDNS4.Text);
                            }

                            if (!String.IsNullOrEmpty(txtGate1.Text) && !String.IsNullOrEmpty(txtGate2.Text) &&
                                !String.IsNullOrEmpty(txtGate3.Text) && !String.IsNullOrEmpty(txtGate4.Text))
                            {
                                FiscalDevice.DirectCommand("NP;T;4;" + txtGate1.Text + "." + txtGate2.Text + "." + txtGate3.Text + "." + txtGate4.Text);
                            }
                        }
                        break;

                    case "scanWiFi":
                        // The scan command runs inside the delegate handed to PDiag.PerformSafe
                        // with a title and message, and the results are printed on the device, not
                        // returned here.
                        PDiag.PerformSafe(Translator.Tr("Scanning Wi-Fi Networks"), Translator.Tr("Scanning Wi-Fi Networks. Result will print on the fiscal device"), delegate (PDiag pd)
                        {
                            FiscalDevice.DirectCommand("NR;W;S");
                        });
                        
                        break;

                    case "saveWiFiSettings":
                        //Save wifi SSID
                        FiscalDevice.DirectCommand("NP;W;N;" + txtWIFIName.Text.Count() + ";" + txtWIFIName.Text);

                        //Save WIFI Password
                        FiscalDevice.DirectCommand("NP;W;P;" + txtWIFIPass.Text.Count() + ";" + txtWIFIPass.Text);

                        break;

                    case "saveGPRSSettings":
                        FiscalDevice.DirectCommand("NP;G;A;" + txtGPRS_APN.Text.Count() + ";" + txtGPRS_APN.Text);
                        FiscalDevice.DirectCommand("NP;G;U;" + txtGPRS_Username.Text.Count() + ";" + txtGPRS_Username.Text);
                        FiscalDevice.DirectCommand("NP;G;P;" + txtGPRS_Password.Text.Count() + ";" + txtGPRS_Password.Text);

                        // The GPRS values are followed by the same "NP;A" command that
                        // saveNetSettingsNew sends.
                        FiscalDevice.DirectCommand("NP;A");
                        break;

                    case "testLAN":
                        // Each test command makes the device restart, so waitRes inside the same
                        // delegate blocks until the device answers a ping again.
                        PDiag.PerformSafe(Translator.Tr("Testing.."), Translator.Tr("Testing LAN. Result will print on the fiscal device"), delegate (PDiag pd)
                        {
                            //will restart fd
                            FiscalDevice.DirectCommand("NR;T;T");

                            //.. > ping
                            waitRes();
                        });
                        break;

                    case "testWIFI":
                        PDiag.PerformSafe(Translator.Tr("Testing.."), Translator.Tr("Testing Wi-Fi. Result will print on the fiscal device"), delegate (PDiag pd)
                        {
                            //will restart fd
                            FiscalDevice.DirectCommand("NR;W;T");

                            //.. > ping
                            waitRes();
                        });
                        break;

                    case "testBT":
                        PDiag.PerformSafe(Translator.Tr("Testing.."), Translator.Tr("Testing Bluetooth. Result will print on the fiscal device"), delegate (PDiag pd)
                        {
                            //will restart fd
                            FiscalDevice.DirectCommand("NR;B;T");

                            //.. > ping
                            waitRes();
                        });
                        break;

                    case "testGPRS":
                        PDiag.PerformSafe(Translator.Tr("Testing.."), Translator.Tr("Testing GPRS. Result will print on the fiscal device"), delegate (PDiag pd)
                        {
                            //will restart fd
                            FiscalDevice.DirectCommand("NR;G;T");

                            //.. > ping
                            waitRes();
                        });
                        break;

                }

            }
            catch (ESDException err)
            {
                // Same reporting as elsewhere: ESDException shows the device error name and any
                // other exception becomes a warning.
                System.Windows.Forms.MessageBox.Show(Enum.GetName(typeof(ESDError), ESDException.last_error) + "\r\n\r\n" + err.ToString());
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        
        /// <summary>
        /// Load serial ports
        /// </summary>
        public void loadPorts()
        {            
            // Both lists are rebuilt on every drop-down, so ports plugged in since the last
            // drop-down appear.
            tsCmbPorts.Items.Clear();
            tsCmbBaud.Items.Clear();

            // The baud list is in ascending order here, while findDevice tries the same five rates
            // from fastest to slowest.
            string[] baudRates = new string[] { "9600", "19200", "38400", "57600", "115200" };

            try
            {
                // Port names that do not match COMn exactly lose characters from the end until
                // they do; "COM12x" becomes "COM12". A name that never matches is left out.
                foreach (string s in SerialPort.GetPortNames())
                {
                    //search only for valid port names
                    String curr = s;
                    // A name that already matches ends the loop at once: "COM3" or "/dev/ttyUSB0"
                    // is kept as it is.
                    bool notValid = true;

                    while (notValid && curr.Length > 0)
                    {
                        if (Regex.IsMatch(curr, "^(COM\\d+|/dev/tty\\w+)$") == false)
                        {
                            // One trailing character is dropped per pass; a name that never
                            // matches shrinks to empty and the loop stops on the length test.
                            curr = curr.Remove(curr.Length - 1, 1);
                        }
                        else
                        {
                            notValid = false;
                        }
                    }

                    if (curr.Length > 0)
                        tsCmbPorts.Items.Add(curr);
                }

                // The baud list is filled only after the port loop, so an exception while reading
                // ports leaves the baud list empty.
                tsCmbBaud.Items.AddRange(baudRates);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// Get serial number
        /// </summary>
        private void ReadSerial()
        {
            // The device's "a" reply is split on '/': field 0 is the serial number, and on the
            // first read field 2 is put in front of it in the label.
            try
            {
                // The first read needs three fields; later reads use only field 0 and change the
                // label only when the serial number differs, as after switching to another device.
                if (bufferedSerial == "")
                {
                    string[] arr = FiscalDevice.DirectCommand("a").Split('/');
                    bufferedSerial = arr[0];
                    lblInfo.Text = Translator.Tr("Device: ") + arr[2] + arr[0];
                    lblInfo.BackColor = Color.LightGreen;
                    
                }
                else
                {
                    string[] arr = FiscalDevice.DirectCommand("a").Split('/');
                    if (arr[0] != bufferedSerial)
                    {
                        bufferedSerial = arr[0];
                        lblInfo.Text = Translator.Tr("Device: ") + arr[0];
                        lblInfo.BackColor = Color.LightGreen;
                    }
                }
            }
            catch (ESDException err)
            {
                MessageBox.Show(Enum.GetName(typeof(ESDError), ESDException.last_error) + "\r\n\r\n" + err.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Print an warning message box
        /// </summary>
        /// <param name="mess"></param>
        private void Warn(String mess)
        {
            // Shared warning box; the handlers use it for errors that are not ESDException.
            MessageBox.Show(mess, Translator.Tr("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Print an information message box
        /// </summary>
        /// <param name="mess"></param>
        private void Info(String mess)
        {
            MessageBox.Show(mess, Translator.Tr("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Enables every control on the GPRS tab except labels and the signal box; it runs after a
        /// successful GPRS read.
        /// </summary>
        private void manageGPRS()
        {
            foreach (Control c in this.tabGPRS.Controls)
            {
                if (!(c is System.Windows.Forms.Label) && c != txtGPRS_Signal)
                    c.Enabled = true;
            }
        }

        



        /// <summary>
        /// Sets the LAN and Wi-Fi status labels from the module flags: crimson with "No", lime
        /// green with "Yes". The Bluetooth label is not touched here.
        /// </summary>
        private void manageModuleLabels()
        {
            if (!flagLAN)
            {
                this.lblLan.Text = Translator.Tr("LAN - No");
                this.lblLan.BackColor = System.Drawing.Color.Crimson;
            }
            else
            {
                this.lblLan.Text = Translator.Tr("LAN - Yes");
                this.lblLan.BackColor = System.Drawing.Color.LimeGreen;
            }

            if (!flagWIFI)
            {
                this.lblWIFI.Text = Translator.Tr("WiFi - No");
                this.lblWIFI.BackColor = System.Drawing.Color.Crimson;
            }
            else
            {
                this.lblWIFI.Text = Translator.Tr("WiFi - Yes");
                this.lblWIFI.BackColor = System.Drawing.Color.LimeGreen;
            }


        }

        /// <summary>
        /// Enables the network controls from the module flags and hasNetSettings. The four flag
        /// combinations are handled by separate if blocks that cannot overlap, so exactly one block
        /// runs. It must run after getModulesNew and, for the password box, after readZFPSettings
        /// has set flagNoCommPass.
        /// </summary>
        private void manageNetwork()
        {
            manageModuleLabels();

            // No WIFI or LAN
            if (flagLAN == false && flagWIFI == false)
            {
                // With neither module the three group boxes are disabled. A disabled GroupBox
                // disables its children, so the per-control settings in this block do not let
                // anything be edited.
                this.grpLAN.Enabled = false;
                this.grpWIFI.Enabled = false;
                this.grpCommunication.Enabled = false;

                if (hasNetSettings)
                {
                    this.cbAllowCommunication.Enabled = false;
                    this.rbWiFi.Enabled = false;
                    this.rbLan.Enabled = false;
                    this.txtLanPass.Enabled = false;
                    this.cbNoPassForComm.Enabled = false;
                    this.nudSocket.Enabled = false;
                }
                else
                {
                    this.cbAllowCommunication.Enabled = false;
                    this.rbWiFi.Enabled = true;
                    this.rbLan.Enabled = false;
                    this.txtLanPass.Enabled = false;
                    this.cbNoPassForComm.Enabled = false;
                    this.nudSocket.Enabled = false;
                }
            }

            // have LAN
            if (flagLAN == true && flagWIFI == false)
            {
                this.grpLAN.Enabled = true;
                this.grpWIFI.Enabled = false;
                this.grpCommunication.Enabled = true;

                if (hasNetSettings)
                {
                    this.cbAllowCommunication.Enabled = true;
                    this.rbWiFi.Enabled = false;
                    this.rbLan.Enabled = true;
                    // Setting cbNoPassForComm.Checked raises its CheckedChanged handler, so true
                    // clears txtLanPass, including a password that readZFPSettings has just filled
                    // in.
                    if (flagNoCommPass == true)
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = true;
                        this.txtLanPass.Enabled = false;
                    }
                    else
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = false;
                        this.txtLanPass.Enabled = true;
                    }
                    this.nudSocket.Enabled = true;
                }
                else
                {
                    // When only the second probe in chooseCmd answered, the password, timeout and
                    // autostart controls stay disabled and only the interface choice remains
                    // editable.
                    this.cbAllowCommunication.Enabled = false;
                    this.rbWiFi.Enabled = false;
                    this.rbLan.Enabled = true;
                    this.txtLanPass.Enabled = false;
                    this.cbNoPassForComm.Enabled = false;
                    this.nudSocket.Enabled = false;
                }
            }

            // have WIFI
            if (flagLAN == false && flagWIFI == true)
            {
                // With Wi-Fi alone the LAN group is still enabled, so the address fields stay
                // editable.
                this.grpLAN.Enabled = true;
                this.grpWIFI.Enabled = true;
                this.grpCommunication.Enabled = true;

                if (hasNetSettings)
                {
                    this.cbAllowCommunication.Enabled = true;
                    this.rbWiFi.Enabled = true;
                    this.rbLan.Enabled = false;
                    if (flagNoCommPass == true)
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = true;
                        this.txtLanPass.Enabled = false;
                    }
                    else
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = false;
                        this.txtLanPass.Enabled = true;
                    }
                    this.nudSocket.Enabled = true;
                }
                else
                {
                    this.cbAllowCommunication.Enabled = false;
                    this.rbWiFi.Enabled = true;
                    this.rbLan.Enabled = false;
                    this.txtLanPass.Enabled = false;
                    this.cbNoPassForComm.Enabled = false;
                    this.nudSocket.Enabled = false;
                }
            }

            // have both LAN and WIFI
            if (flagLAN == true && flagWIFI == true)
            {
                this.grpLAN.Enabled = true;
                this.grpWIFI.Enabled = true;
                this.grpCommunication.Enabled = true;

                if (hasNetSettings)
                {
                    this.cbAllowCommunication.Enabled = true;
                    this.rbWiFi.Enabled = true;
                    this.rbLan.Enabled = true;
                    if (flagNoCommPass == true)
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = true;
                        this.txtLanPass.Enabled = false;
                    }
                    else
                    {
                        this.cbNoPassForComm.Enabled = true;
                        this.cbNoPassForComm.Checked = false;
                        this.txtLanPass.Enabled = true;
                    }

                    this.nudSocket.Enabled = true;
                }
                else
                {
                    this.cbAllowCommunication.Enabled = false;
                    this.rbWiFi.Enabled = true;
                    this.rbLan.Enabled = true;
                    this.txtLanPass.Enabled = false;
                    this.cbNoPassForComm.Enabled = false;
                    this.nudSocket.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Saves the language choice and offers a restart. When the stored value already matches
        /// the checked button, it returns without a prompt; this keeps the CheckedChanged events
        /// raised in the constructor and by the unchecked button from asking twice.
        /// </summary>
        private void translate()
        {
            try
            {
                if (rbLangGR.Checked)
                {
                    // rbLangGR stores true and rbLangEN stores false, matching the constructor,
                    // where true checks rbLangGR.
                    if (Properties.Settings.Default.langEN != true)
                    {
                        Properties.Settings.Default.langEN = true;
                        Properties.Settings.Default.Save();
                    }
                    else
                        return;
                }

                else if (rbLangEN.Checked)
                {
                    if (Properties.Settings.Default.langEN != false)
                    {
                        Properties.Settings.Default.langEN = false;
                        Properties.Settings.Default.Save();
                    }
                    else
                        return;
                }

                // The setting is saved before the question, so answering No still applies the new
                // language at the next start.
                if (System.Windows.Forms.MessageBox.Show(Translator.Tr("The program needs to restart, do you wish to continue?"), 
                    Translator.Tr("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Application.Restart();
                }

            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        #region Event Handlers

        /// <summary>
        /// On form load
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            MaximizeBox = false;
            // The GPRS and Bluetooth tabs are removed at load, so their handlers are reachable
            // only if the tabs are put back.
            tabZFP.TabPages.RemoveByKey("tabGPRS");
            tabZFP.TabPages.RemoveByKey("tabBT");

            string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string[] versionArray = appVersion.Split('.');
            this.lblAppVer.Text = Translator.Tr("Version: ") + versionArray[0] + "." + versionArray[1] + "." + versionArray[2];
        }

        /// <summary>
        /// Retrieves ports from system and fills combo box
        /// </summary>
        private void tsCmbPorts_DropDown(object sender, EventArgs e)
        {
            try
            {
                loadPorts();
            }
            catch (Exception ex)
            {
                // Rethrows a new exception with only the message, dropping the original exception
                // type and stack trace.
                throw new Exception(ex.Message);
            }
        }

        private void btnReadSettings_Click(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Perform save settings
        /// </summary>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // Sends the communication settings without a reconnect first; nothing is sent unless
            // an earlier chooseCmd set newCmd.
            if (newCmd)
            {
                execCmdNew("saveZFPSettings");
                ReadSerial();
            }
        }

       
        private void button3_Click(object sender, EventArgs e)
        {
            // Reset before reconnect so that only a reconnect that succeeds this time lets the
            // read run.
            reconnected = false;
            this.reconnect();

            if (reconnected && newCmd)
            {
                // The step is passed to execCmdNew, which sends commands only for the names it has
                // a case for.
                execCmdNew("readBTSettings");
                ReadSerial();
            }
        }

        private void rbLangEN_CheckedChanged(object sender, EventArgs e)
        {
            translate();
        }

        private void rbLangGR_CheckedChanged(object sender, EventArgs e)
        {
            translate();
        }

        private void tsCmbPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // reconnect reports its own errors, so this catch only sees what escapes it.
                reconnect();
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }
        private void btnFindDevice_Click_1(object sender, EventArgs e)
        {
            try
            {
                // The order matters: findDevice sets the port and baud, ReadSerial fills the
                // device label, and chooseCmd sets newCmd and the module flags. A failed search
                // throws before the other two run.
                findDevice();
                ReadSerial();
                chooseCmd();
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }
        private void tsCmbPorts_DropDown_1(object sender, EventArgs e)
        {
            try
            {
                // loadPorts shows its own error box, so this catch sees only exceptions from
                // outside it.
                loadPorts();
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        private void tsCmbBaud_DropDown(object sender, EventArgs e)
        {
            try
            {
                // Opening either drop-down rebuilds both lists, because loadPorts fills ports and
                // bauds together.
                loadPorts();
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
            }
        }

        private void btnLANTest_Click(object sender, EventArgs e)
        {
            // Like btnSaveSettings_Click, this test relies on newCmd from an earlier connection
            // instead of calling reconnect.
            if (newCmd)
            {
                execCmdNew("testLAN");
                ReadSerial();
            }
        }

        private void btnWIFITest_Click(object sender, EventArgs e)
        {
            if (newCmd)
            {
                execCmdNew("testWIFI");
                ReadSerial();
            }
        }

        private void btnBTTest_Click(object sender, EventArgs e)
        {
            if (newCmd)
            {
                execCmdNew("testBT");
                ReadSerial();
            }
        }

        private void txtIP1_TextChanged(object sender, EventArgs e)
        {
            // Copies each typed IP part into the matching gateway box, so typing 192, 168, 1 gives
            // a gateway starting 192.168.1.
            txtGate1.Text = this.txtIP1.Text;
        }

        private void txtIP2_TextChanged(object sender, EventArgs e)
        {
            txtGate2.Text = this.txtIP2.Text;
        }

        private void txtIP3_TextChanged(object sender, EventArgs e)
        {
            txtGate3.Text = this.txtIP3.Text;
        }

        private void txtIP4_TextChanged(object sender, EventArgs e)
        {
            txtGate4.Text = "1";
        }

        private void btnReadGPRS_Click(object sender, EventArgs e)
        {
            reconnected = false;
            this.reconnect();

            // The GPRS boxes are enabled only after a read succeeded, so the user edits values
            // that came from the device.
            if (reconnected && newCmd)
            {
                this.execCmdNew("readGPRSSettings");
                this.ReadSerial();
                this.manageGPRS();
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Runs the GPRS test, which restarts the device and waits for it, then refreshes the
            // serial label.
            if (newCmd)
            {
                this.execCmdNew("testGPRS");
                this.ReadSerial();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (newCmd)
            {
                this.execCmdNew("saveGPRSSettings");
                this.ReadSerial();
            }
        }

        #region REGISTRATION
        /// <summary>
        /// Reads (0), stores (1) or confirms (2) the VAT number and AES key. Any other value does
        /// nothing. DirectCommand errors are not caught here and reach the button handler.
        /// </summary>
        private void regFD(int Action)
        {
            string vat = this.txtVATNum.Text;
            string key = this.txtAESKey.Text;

            switch (Action)
            {
                case 0:
                    {
                        // Field 2 of the reply is the VAT number; field 3, when present, is the
                        // key, and without it the key box is cleared so an old key is not shown.
                        String[] arr = FiscalDevice.DirectCommand("NG;VAT").Split(';');
                        this.txtVATNum.Text = arr[2].Trim();
                        if (arr.Length >= 4)
                            this.txtAESKey.Text = arr[3];
                        else
                        {
                            this.txtAESKey.Text = "";
                        }
                        break;
                    }
                case 1:
                    {
                        // Both boxes must hold text before the length checks run; the designer
                        // limits them to 9 and 64 characters, so these checks reject only shorter
                        // input.
                        if (!String.IsNullOrEmpty(vat) && !String.IsNullOrEmpty(key))
                        {
                            // Length is measured after Trim, so "12345678 " counts as 8 and is
                            // rejected.
                            if (vat.Trim().Length < 9)
                            {
                                Warn(Translator.Tr("The VAT number should be 9 symbols"));
                                return;
                            }

                            if (key.Trim().Length < 64)
                            {
                                Warn(Translator.Tr("The AES key should be 64 symbols"));
                                return;
                            }

                            // The values go out untrimmed, between ';' separators and with a
                            // closing ';'.
                            FiscalDevice.DirectCommand("NS;VAT;YOUR_SERVICE_PASSWORD;1;" + vat + ";" + key + ";");

                            // The Register button becomes visible only after the store command
                            // returned without an exception, so confirming follows a store done in
                            // this session.
                            this.btnConfirmRegister.Visible = true;


                        }
                        else
                        {
                            Warn(Translator.Tr("Please enter AES Key and VAT Number!"));
                            return;
                        }
                        break;
                    }
                case 2:
                    {
                        FiscalDevice.DirectCommand("NS;VAT;YOUR_SERVICE_PASSWORD;2;");
                        Info(Translator.Tr("Registered"));
                        // Hidden again after confirming, so a new store is needed before the next
                        // confirm.
                        this.btnConfirmRegister.Visible = false;
                        break;
                    }
                default:
                    break;
            }
           
        }
        private void btnReadRegFD_Click(object sender, EventArgs e)
        {
            try
            {
                reconnected = false;
                this.reconnect();

                // reconnect shows its own messages, so a failed reconnect just skips the read.
                if (reconnected)
                {
                    try
                    {
                        this.regFD(0);
                    }
                    catch (Exception ex)
                    {
                        Warn(ex.Message);
                        return;

                    }
                }
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
                return;
            }
        }

        private void btnSaveRegFD_Click(object sender, EventArgs e)
        {
            try
            {
                // Stores without a reconnect first, so this uses the port from the last
                // connection.
                this.regFD(1);
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
                return;

            }
        }

        private void btnConfirmRegister_Click(object sender, EventArgs e)
        {
            try
            {
                this.regFD(2);
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
                return;

            }
        }
        #endregion

        private void btnSaveNetSettingsAll_Click(object sender, EventArgs e)
        {

        }

        private void btnReadNetSettingsAll_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads all network steps after a reconnect. Each execCmdNew call reports its own errors,
        /// so one failing step does not stop the rest.
        /// </summary>
        private void btnReadNetSettingsAll_Click_1(object sender, EventArgs e)
        {
            try
            {
                reconnected = false;
                this.reconnect();

                if (reconnected && newCmd)
                {
                    this.execCmdNew("readNetSettings");
                    this.execCmdNew("readWiFiSettings");
                    this.execCmdNew("readServerAddress");
                    this.execCmdNew("readQRServerAddress");
                    // readZFPSettings runs last before manageNetwork because it sets
                    // flagNoCommPass, which manageNetwork copies into the no-password box.
                    this.execCmdNew("readZFPSettings");

                    this.manageNetwork();
                }
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
                return;
            }
        }

        private void btnSaveNetSettingsAll_Click_1(object sender, EventArgs e)
        {
            try
            {
                reconnected = false;
                this.reconnect();

                if (reconnected && newCmd)
                {
                    // Each save step is sent separately and reports its own errors; a failed step
                    // does not stop the later ones.
                    this.execCmdNew("saveZFPSettings");
                    this.execCmdNew("saveNetSettings");
                    this.execCmdNew("saveWiFiSettings");
                    this.execCmdNew("saveServerAddress");
                    this.execCmdNew("saveQRServerAddress");

                    // saveNetSettingsNew already waits for a ping after "NP;A"; waitRes then pings
                    // until another one succeeds before the controls are refreshed.
                    PDiag.PerformSafe(Translator.Tr("Saving.."), Translator.Tr("Saving information to the fiscal device"), delegate (PDiag pd)
                    {
                        saveNetSettingsNew();
                        waitRes();
                    });

                    // Refreshes the controls from the flags; the module flags come from the
                    // chooseCmd run inside this click's reconnect.
                    this.manageNetwork();

                }
            }
            catch (Exception ex)
            {
                Warn(ex.Message);
                return;
            }
        }

        private void btnLANTest_Click_1(object sender, EventArgs e)
        {
            reconnected = false;
            this.reconnect();

            // Unlike the read and save buttons, the test and scan handlers check only reconnected;
            // with newCmd false, execCmdNew still sends the command.
            if (reconnected)
            {
                this.execCmdNew("testLAN");
            }
        }

        private void btnScanWifi_Click_1(object sender, EventArgs e)
        {
            reconnected = false;
            this.reconnect();

            if (reconnected)
            {
                this.execCmdNew("scanWiFi");
            }
        }

        private void btnWIFITest_Click_1(object sender, EventArgs e)
        {
            reconnected = false;
            this.reconnect();

            if (reconnected)
            {
                this.execCmdNew("testWIFI");
            }
        }

        private void cbDHCP_CheckedChanged_1(object sender, EventArgs e)
        {
            // With DHCP on, all sixteen address boxes are disabled; turning it off enables them
            // again. Their contents are kept either way.
            if (cbDHCP.Checked)
            {
                this.txtIP1.Enabled = false;
                this.txtIP2.Enabled = false;
                this.txtIP3.Enabled = false;
                this.txtIP4.Enabled = false;

                txtDNS1.Enabled = false;
                txtDNS2.Enabled = false;
                txtDNS3.Enabled = false;
                txtDNS4.Enabled = false;

                txtGate1.Enabled = false;
                txtGate2.Enabled = false;
                txtGate3.Enabled = false;
                txtGate4.Enabled = false;

                txtMask1.Enabled = false;
                txtMask2.Enabled = false;
                txtMask3.Enabled = false;
                txtMask4.Enabled = false;
            }
            else
            {
                this.txtIP1.Enabled = true;
                this.txtIP2.Enabled = true;
                this.txtIP3.Enabled = true;
                this.txtIP4.Enabled = true;

                txtDNS1.Enabled = true;
                txtDNS2.Enabled = true;
                txtDNS3.Enabled = true;
                txtDNS4.Enabled = true;

                txtGate1.Enabled = true;
                txtGate2.Enabled = true;
                txtGate3.Enabled = true;
                txtGate4.Enabled = true;

                txtMask1.Enabled = true;
                txtMask2.Enabled = true;
                txtMask3.Enabled = true;
                txtMask4.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the IP parts into the gateway boxes, as in txtIP1_TextChanged; readNetSettings
        /// depends on filling the IP boxes before the gateway boxes.
        /// </summary>
        private void txtIP1_TextChanged_2(object sender, EventArgs e)
        {
            txtGate1.Text = this.txtIP1.Text;
        }

        private void txtIP2_TextChanged_1(object sender, EventArgs e)
        {
            txtGate2.Text = this.txtIP2.Text;
        }

        private void txtIP3_TextChanged_2(object sender, EventArgs e)
        {
            txtGate3.Text = this.txtIP3.Text;
        }

        private void txtIP4_TextChanged_1(object sender, EventArgs e)
        {
            // Puts "1" in the last gateway part on every change to the last IP part.
            txtGate4.Text = "1";
        }
        private void cbNoPassForComm_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box clears and locks the password box; saveZFPSettings then sends only
            // the no-password flag.
            if (cbNoPassForComm.Checked)
            {
                txtLanPass.Clear();
                txtLanPass.Enabled = false;
            }
            else
            {
                // Unchecking only unlocks the box; the cleared password is not restored.
                txtLanPass.Enabled = true;
            }
        }

        private void btnLANTest_Click_2(object sender, EventArgs e)
        {
            // The wired LAN test: reconnect first, then the test, which restarts the device and
            // waits for it to answer.
            reconnected = false;
            this.reconnect();

            if (reconnected)
            {
                this.execCmdNew("testLAN");
            }
        }

        private void txtIP4_TextChanged_2(object sender, EventArgs e)
        {
            // Same gateway fill as the other last-part handlers: the last gateway part is set to
            // "1".
            txtGate4.Text = "1";
        }

        private void Form1_InputLanguageChanging(object sender, InputLanguageChangingEventArgs e)
        {

        }

        #endregion

    }
}
