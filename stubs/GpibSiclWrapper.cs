// Stand-in for the GPIB library and for the switching matrix on the bus: a simulated matrix
// that keeps the state of a real one and answers the commands that the library writes.
// Settings, read when it is constructed:
//   MATRIX_SIM_ADDRESS  the only GPIB address where the matrix answers (default 22)
//   MATRIX_SIM_MODEL    the model in its identification (default B2200A)
//   MATRIX_SIM_CARDS    card models by slot, comma-separated, '-' for an empty slot
//                       (default B2210A,B2210A,-,-)
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Agilent.B1500.Instrumentation.Bus
{
    public class GpibSiclWrapper : IDeviceIO
    {
        private const int SlotCount = 4;
        private const int OutputsPerCard = 12;

        private readonly string model;
        private readonly string[] cards = new string[SlotCount + 1];
        private readonly int inputCount;
        private readonly bool hasDisplay;

        /// <summary>Closed channels as card * 10000 + input * 100 + output.</summary>
        private readonly SortedSet<int> closed = new SortedSet<int>();
        private readonly int[][] couplePorts = new int[SlotCount + 1][];
        private readonly bool[] coupled = new bool[SlotCount + 1];
        private readonly Queue<string> errors = new Queue<string>();
        private bool led;
        private bool lcd;
        private string reply;

        private int timeout = 2000;
        private string listSeparator = ",";

        public GpibSiclWrapper(string siclName, int address)
        {
            int simAddress = Int32.Parse(Setting("MATRIX_SIM_ADDRESS", "22"));
            if (address != simAddress)
            {
                throw new IOException(String.Format("No device answers at {0},{1}", siclName, address));
            }
            model = Setting("MATRIX_SIM_MODEL", "B2200A");
            inputCount = (model == "E5250A") ? 10 : 14;
            hasDisplay = (model != "E5250A");
            string[] slots = Setting("MATRIX_SIM_CARDS", "B2210A,B2210A,-,-").Split(',');
            for (int slot = 1; slot <= SlotCount; slot++)
            {
                string card = (slot <= slots.Length) ? slots[slot - 1].Trim() : "-";
                cards[slot] = (card == "-" || card == string.Empty) ? null : card;
            }
            Reset();
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public string ListSeparator
        {
            get { return listSeparator; }
            set { listSeparator = value; }
        }

        public void Close()
        {
            // The simulated session holds nothing to release.
        }

        public void Write(string command)
        {
            reply = null;
            string text = command.Trim();
            int space = text.IndexOf(' ');
            string header = (space < 0 ? text : text.Substring(0, space)).ToUpperInvariant();
            string args = (space < 0) ? string.Empty : text.Substring(space + 1).Trim();

            switch (header)
            {
                case "*IDN?": reply = "SIMULATED," + model + ",0,1.0"; break;
                case "*RST": Reset(); break;
                // This stub always answers 0, the pass result, so it never reports a failed
                // self-test, unlike a real IEEE 488.2 instrument, which runs the test and answers
                // with a nonzero code when it fails.
                case "*TST?": reply = "0"; break;
                case "*OPC?": reply = "1"; break;
                case ":SYST:ERR?":
                    reply = (errors.Count == 0) ? "0,\"No error\"" : errors.Dequeue();
                    break;
                case ":SYST:CTYP?":
                    int slot = ParseCard(args);
                    if (slot > 0) reply = cards[slot] ?? "0";
                    break;
                case ":ROUT:FUNC":
                    if (args.ToUpperInvariant() != "DMIO") QueueIllegalParameter();
                    break;
                case ":ROUT:COUP:PORT": SetCouplePorts(args); break;
                case ":ROUT:COUP": SetCoupleState(args); break;
                case ":ROUT:OPEN:CARD":
                    foreach (int card in ParseCards(args)) closed.RemoveWhere(code => code / 10000 == card);
                    break;
                case ":ROUT:CLOS": Route(args, true); break;
                case ":ROUT:OPEN": Route(args, false); break;
                case ":ROUT:CLOS:CARD?":
                    List<string> codes = new List<string>();
                    foreach (int card in ParseCards(args))
                    {
                        foreach (int code in closed) if (code / 10000 == card) codes.Add(code.ToString());
                    }
                    codes.Sort(StringComparer.Ordinal);
                    reply = "(@" + String.Join(",", codes.ToArray()) + ")";
                    break;
                case ":SYST:DISP:LED":
                case ":SYST:DISP:LCD":
                case ":SYST:DISP:LED?":
                case ":SYST:DISP:LCD?":
                    if (!hasDisplay) { QueueUndefinedHeader(); break; }
                    bool isLed = header.StartsWith(":SYST:DISP:LED");
                    if (header.EndsWith("?")) { reply = (isLed ? led : lcd) ? "1" : "0"; break; }
                    bool? on = ParseSwitch(args);
                    if (on == null) QueueIllegalParameter();
                    else if (isLed) led = on.Value;
                    else lcd = on.Value;
                    break;
                default: QueueUndefinedHeader(); break;
            }
        }

        public string ReadAsString()
        {
            // With no reply pending, this stub fails at once, and Timeout is stored but never
            // waited on, unlike a read on a real GPIB bus, which blocks until a reply arrives or
            // the time-out runs out.
            if (reply == null)
            {
                throw new IOException("Read timed out after " + timeout + " ms: no reply is pending");
            }
            string answer = reply;
            reply = null;
            return answer;
        }

        public int ReadAsInt()
        {
            return Int32.Parse(ReadAsString());
        }

        public string[] ReadListAsStringArray()
        {
            return ReadAsString().Split(new string[] { listSeparator }, StringSplitOptions.None);
        }

        public byte[] ReadAsByteArray(int count)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(ReadAsString());
            Array.Resize(ref bytes, Math.Min(count, bytes.Length));
            return bytes;
        }

        private void Reset()
        {
            closed.Clear();
            for (int card = 1; card <= SlotCount; card++)
            {
                couplePorts[card] = new int[0];
                coupled[card] = false;
            }
            led = true;
            lcd = true;
        }

        private void SetCouplePorts(string args)
        {
            // card,'port,port,...'
            int comma = args.IndexOf(',');
            int[] ports = (comma < 0) ? null : ParsePortList(args.Substring(comma + 1).Trim().Trim('\''));
            if (ports == null) { QueueIllegalParameter(); return; }
            foreach (int card in ParseCards(args.Substring(0, comma))) couplePorts[card] = ports;
        }

        private void SetCoupleState(string args)
        {
            int comma = args.IndexOf(',');
            bool? on = (comma < 0) ? null : ParseSwitch(args.Substring(comma + 1));
            if (on == null) { QueueIllegalParameter(); return; }
            foreach (int card in ParseCards(args.Substring(0, comma))) coupled[card] = on.Value;
        }

        private void Route(string args, bool close)
        {
            // (@cIIOO,cIIOO,...): card, input and output of each channel.
            string list = args.Trim();
            if (!list.StartsWith("(@") || !list.EndsWith(")")) { QueueIllegalParameter(); return; }
            List<int> channels = new List<int>();
            foreach (string item in list.Substring(2, list.Length - 3).Split(','))
            {
                int code;
                if (item.Trim().Length != 5 || !Int32.TryParse(item, out code) || !IsValidChannel(code))
                {
                    QueueIllegalParameter();
                    return;
                }
                channels.Add(code);
            }
            foreach (int code in channels)
            {
                int card = code / 10000, input = code / 100 % 100, output = code % 100;
                SetChannel(code, close);
                if (coupled[card] && Array.IndexOf(couplePorts[card], input) >= 0 && output < OutputsPerCard)
                {
                    SetChannel(code + 101, close);
                }
            }
        }

        private void SetChannel(int code, bool close)
        {
            if (close) closed.Add(code);
            else closed.Remove(code);
        }

        private bool IsValidChannel(int code)
        {
            int card = code / 10000, input = code / 100 % 100, output = code % 100;
            return card >= 1 && card <= SlotCount && cards[card] != null
                && input >= 1 && input <= inputCount
                && output >= 1 && output <= OutputsPerCard;
        }

        private int[] ParsePortList(string text)
        {
            List<int> ports = new List<int>();
            foreach (string item in text.Split(','))
            {
                int port;
                if (!Int32.TryParse(item, out port) || port < 1 || port >= inputCount) return null;
                ports.Add(port);
            }
            return ports.ToArray();
        }

        /// <summary>The slots that a card argument names: ALL, or one slot number.</summary>
        private int[] ParseCards(string text)
        {
            if (text.Trim().ToUpperInvariant() == "ALL") return new int[] { 1, 2, 3, 4 };
            int slot = ParseCard(text);
            return (slot > 0) ? new int[] { slot } : new int[0];
        }

        private int ParseCard(string text)
        {
            int slot;
            if (Int32.TryParse(text, out slot) && slot >= 1 && slot <= SlotCount) return slot;
            QueueIllegalParameter();
            return 0;
        }

        private static bool? ParseSwitch(string text)
        {
            switch (text.Trim().ToUpperInvariant())
            {
                case "ON": case "1": return true;
                case "OFF": case "0": return false;
                default: return null;
            }
        }

        private void QueueUndefinedHeader()
        {
            errors.Enqueue("-113,\"Undefined header\"");
        }

        private void QueueIllegalParameter()
        {
            errors.Enqueue("-224,\"Illegal parameter value\"");
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return String.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
