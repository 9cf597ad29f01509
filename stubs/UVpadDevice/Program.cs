// Stand-in for the UV radiometer: answers the program's serial protocol on a pseudo-terminal linked
// at /dev/ttyUSB0, with measurements computed from a synthetic lamp spectrum.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace UVpadDevice
{
    /// <summary>
    /// Usage: mono UVpadDevice.exe [link] [--count N] [-v]; the lines "cover" and "uncover" on
    /// standard input cover and uncover the sensor. One thread polls the pseudo-terminal,
    /// feeds every byte to a parser that remembers which data bytes a command still expects, and
    /// sends paced replies (stored records, live frames) when they fall due.
    /// </summary>
    class Program
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private const float K = 0.5f, DeltaLambda = 0.625f;
        private const int Offset = 200, Divisor = 100, Samples = 480, RecordPaceMs = 20, NameQuietMs = 30;
        private static readonly short[] AddCounts = { 8, 40 };
        private static readonly string[] EffectFunctions = { "Kalibriert", "Erythem", "ICNIRP", "Blaulicht" };
        private static readonly int[] TintMs = { 10, 20, 30, 40, 50, 60, 80, 100, 120, 150, 200, 250, 330, 420, 500, 620, 770, 850, 1000, 1500, 2000, 3000, 4000, 5000, 7000, 10000 };
        /// <summary>
        /// Record interval code for recording times 1…6 (4, 10, 20, 50, 100 Hz and 1 Hz).
        /// </summary>
        private static readonly byte[] IntervalCodes = { 4, 10, 20, 50, 100, 1 };
        /// <summary>
        /// SET codes of the six setup fields. Each GET code is its SET code + 1.
        /// </summary>
        private static readonly byte[] SetCodes = { 0xBA, 0xBC, 0xBE, 0xC0, 0xC4, 0xC6 };
        /// <summary>
        /// Emission lines (nm, peak in mW/cm²/nm) of the lamp, on a background of 0.05.
        /// </summary>
        private static readonly double[,] Lines = { { 254, 3 }, { 297, 1.5 }, { 313, 6 }, { 365, 25 }, { 405, 8 }, { 436, 12 } };
        /// <summary>
        /// Time profile offsets in the record, in the band order VIS, UVA, UVB, UVC of its maxima.
        /// </summary>
        private static readonly int[] ProfileOffsets = { 5223, 2055, 3111, 4167 };

        private enum Expect { Command, Count, TintHi, TintLo, Name, Value }

        /// <summary>
        /// V holds sensitivity, integration time index, effect function, delay, recording time
        /// and gain, in the order of SetCodes.
        /// </summary>
        private class Setup
        {
            public string Name;
            public byte[] V;
        }

        private class Record
        {
            public DateTime Time;
            public double Scale;
            public Setup Setup;
        }

        private static readonly Setup[] setups = Enumerable.Range(1, 6).Select(n => new Setup
        {
            Name = "Setup" + n,
            V = new byte[] { 4, 7, (byte)((n - 1) % EffectFunctions.Length + 1), 0, (byte)n, 1 }
        }).ToArray();
        private static readonly List<Record> records = new List<Record>();
        private static readonly Queue<KeyValuePair<long, byte[]>> pending = new Queue<KeyValuePair<long, byte[]>>();
        private static readonly List<byte> name = new List<byte>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly Random noise = new Random(1);
        private static int master, selected = 1, frames = 1, tint = 100, effectFunction, tintHi, valueField;
        private static bool highGain = true, verbose;
        private static volatile bool covered;
        private static byte lastCommand;
        private static Expect expect = Expect.Command;

        static int Main(string[] args)
        {
            string link = "/dev/ttyUSB0";
            int count = 5;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--count" && i + 1 < args.Length) count = Math.Max(0, Math.Min(50, int.Parse(args[++i])));
                else if (args[i] == "-v") verbose = true;
                else link = args[i];
            }
            for (int k = 0; k < count; k++)
                records.Add(new Record { Time = new DateTime(2024, 3, 15, 9, 0, 0).AddMinutes(97.3 * k), Scale = 1 + 0.08 * Math.Sin(1.7 * k), Setup = new Setup { Name = setups[k % 6].Name, V = (byte[])setups[k % 6].V.Clone() } });

            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0) return Fail("no pseudo-terminal");
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            // The own slave descriptor stays open, so the master sees no hang-up while the
            // program has the port closed, and the raw settings persist between its opens.
            int slaveFd = open(slave, O_RDWR | O_NOCTTY);
            byte[] tio = new byte[256];
            if (slaveFd < 0 || tcgetattr(slaveFd, tio) != 0) return Fail("cannot open " + slave);
            cfmakeraw(tio);
            tcsetattr(slaveFd, 0, tio);
            if (readlink(link, new byte[1], (IntPtr)1).ToInt64() >= 0) unlink(link);
            if (symlink(slave, link) != 0) return Fail("cannot create link " + link);
            Console.CancelKeyPress += (s, e) => unlink(link);
            Console.WriteLine("listening on " + link + " (" + slave + "), " + records.Count + " stored measurements");
            new System.Threading.Thread(() => { for (string l; (l = Console.ReadLine()) != null;) covered = l == "cover"; }) { IsBackground = true }.Start();
            Run();
            return 0;
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine("UVpadDevice: " + message);
            return 1;
        }

        private static void Run()
        {
            byte[] buf = new byte[4096];
            PollFd p = new PollFd { fd = master, events = 1 };
            long lastInput = 0;
            while (true)
            {
                long now = clock.ElapsedMilliseconds;
                int timeout = pending.Count > 0 ? (int)Math.Max(0, pending.Peek().Key - now) : -1;
                if (expect == Expect.Name && name.Count >= 13) timeout = timeout < 0 ? NameQuietMs : Math.Min(timeout, NameQuietMs);
                p.revents = 0;
                if (poll(ref p, 1, timeout) > 0 && (p.revents & 1) != 0)
                {
                    int n = read(master, buf, (IntPtr)buf.Length).ToInt32();
                    lastInput = clock.ElapsedMilliseconds;
                    for (int i = 0; i < n; i++) Feed(buf[i]);
                }
                now = clock.ElapsedMilliseconds;
                while (pending.Count > 0 && pending.Peek().Key <= now) Send(pending.Dequeue().Value);
                // The name after A0 comes as one write of at least 13 bytes; it is complete once
                // the line has been quiet for a moment.
                if (expect == Expect.Name && name.Count >= 13 && now - lastInput >= NameQuietMs)
                {
                    // A ':' would break the "Anlage<n>:<name>" reply, so such a name is refused.
                    string text = Encoding.ASCII.GetString(name.ToArray()).Replace("\0", "");
                    Send(text.Contains(":") ? Encoding.ASCII.GetBytes("ERROR!\r\n") : name.ToArray());
                    if (!text.Contains(":")) setups[selected - 1].Name = text;
                    Log("name of setup " + selected + " = " + setups[selected - 1].Name);
                    name.Clear();
                    expect = Expect.Command;
                }
            }
        }

        /// <summary>
        /// Data bytes that follow a command are taken as data whatever their value, also when
        /// they arrive on a later open of the port.
        /// </summary>
        private static void Feed(byte b)
        {
            switch (expect)
            {
                case Expect.Count:
                    frames = b;
                    expect = Expect.Command;
                    Log("frames = " + b);
                    return;
                case Expect.TintHi:
                    tintHi = b;
                    expect = Expect.TintLo;
                    return;
                case Expect.TintLo:
                    tint = Math.Max(10, (tintHi * 255 + b) * 10);
                    expect = Expect.Command;
                    Log("integration time = " + tint + " ms");
                    return;
                case Expect.Name:
                    name.Add(b);
                    return;
                case Expect.Value:
                    setups[selected - 1].V[valueField] = b;
                    expect = Expect.Command;
                    Log("setup " + selected + " field " + valueField + " = " + b);
                    return;
            }
            if (b != 0x04 || lastCommand != 0x04) Log("command " + b.ToString("X2"));
            lastCommand = b;
            Command(b);
        }

        private static void Command(byte b)
        {
            long now = clock.ElapsedMilliseconds;
            int field = Array.IndexOf(SetCodes, b);
            if (field >= 0)
            {
                valueField = field;
                expect = Expect.Value;
                return;
            }
            field = Array.IndexOf(SetCodes, (byte)(b - 1));
            if (field >= 0)
            {
                Send(Encoding.ASCII.GetBytes("Anlage" + selected + ":" + (char)setups[selected - 1].V[field] + "\r\n"));
                return;
            }
            if (b >= 0x35 && b <= 0x3A)
            {
                selected = b - 0x34;
                Send(Encoding.ASCII.GetBytes("Anlage" + selected + "\r\n"));
                return;
            }
            if (b >= 0x8C && b < 0x8C + EffectFunctions.Length)
            {
                effectFunction = b - 0x8C;
                Log("effect function = " + EffectFunctions[effectFunction]);
                return;
            }
            switch (b)
            {
                case 0x01: Send(new byte[] { 1, 2, 3, 4 }); break;
                case 0x03:
                    for (int k = 0; k < records.Count; k++) pending.Enqueue(new KeyValuePair<long, byte[]>(now + k * RecordPaceMs, RecordBytes(records[k])));
                    pending.Enqueue(new KeyValuePair<long, byte[]>(now + records.Count * RecordPaceMs, new byte[] { 0xFF, 0xFF }));
                    break;
                case 0x04: records.Clear(); break;
                case 0x0B: Send(Header()); break;
                case 0x16: expect = Expect.Count; break;
                case 0x32: highGain = true; break;
                case 0x33: highGain = false; break;
                case 0x3C: Send(BitConverter.GetBytes(AddCounts[1])); break;
                case 0x3D: Send(BitConverter.GetBytes(AddCounts[0])); break;
                case 0x65:
                case 0xD2:
                    for (int k = 1; k <= frames; k++) pending.Enqueue(new KeyValuePair<long, byte[]>(now + k * tint, Frame(b == 0xD2)));
                    break;
                case 0x7C: Send(BitConverter.GetBytes(K)); break;
                case 0x7D: Send(BitConverter.GetBytes(DeltaLambda)); break;
                case 0xA0: name.Clear(); expect = Expect.Name; break;
                case 0xA1: Send(Encoding.ASCII.GetBytes("Anlage" + selected + ":" + setups[selected - 1].Name + "\r\n")); break;
                case 0xD3: pending.Clear(); break;
                case 0xD6: Send(Enumerable.Range(0, 512).SelectMany(i => BitConverter.GetBytes(1)).ToArray()); break;
                case 0xD7: expect = Expect.TintHi; break;
                case 0xD8: Send(BitConverter.GetBytes(tint / 10f)); break;
            }
        }

        /// <summary>
        /// 269 bytes: serial, calibration date 15.03.2024 valid 2 years, factor, Δλ, add counts,
        /// then space-padded text fields (gain factor, name, firmware, offset, effect functions).
        /// </summary>
        private static byte[] Header()
        {
            byte[] h = Enumerable.Repeat((byte)' ', 269).ToArray();
            Text(h, 0, "1234");
            h[4] = 15;
            h[5] = 3;
            BitConverter.GetBytes((ushort)2024).CopyTo(h, 6);
            h[8] = 2;
            BitConverter.GetBytes(K).CopyTo(h, 9);
            BitConverter.GetBytes(DeltaLambda).CopyTo(h, 13);
            BitConverter.GetBytes(AddCounts[1]).CopyTo(h, 17);
            Text(h, 19, "5");
            Text(h, 29, "UVpad");
            Text(h, 49, "2.0.0");
            Text(h, 69, Offset.ToString());
            for (int k = 0; k < EffectFunctions.Length; k++) Text(h, 79 + 19 * k, EffectFunctions[k]);
            return h;
        }

        /// <summary>
        /// A stored measurement of 6400 bytes, made with the setup it names: the lamp spectrum in
        /// counts (normalised to high gain), the band irradiances and their time profiles, maxima
        /// and doses in mW/cm² and mJ/cm² times Divisor.
        /// </summary>
        private static byte[] RecordBytes(Record r)
        {
            byte[] b = new byte[6400];
            Setup s = r.Setup;
            DateTime t = r.Time;
            int[] stamp = { t.Year / 100, t.Year % 100, t.Month, t.Day, t.Hour, t.Minute, t.Second };
            for (int i = 0; i < stamp.Length; i++) b[i] = (byte)(stamp[i] / 10 * 16 + stamp[i] % 10);

            // The lamp warms up, then drifts slowly down with a little ripple. Sample 0 is 0, and
            // the spectrum is the one at the profile's maximum (Tmax).
            double[] f = new double[Samples];
            for (int j = 1; j < Samples; j++) f[j] = (1 - Math.Exp(-j / 20.0)) * (1 - 0.1 * j / Samples) * (1 + 0.01 * Math.Sin(0.7 * j + 10 * r.Scale));
            int tmax = Array.IndexOf(f, f.Max());

            int tMs = TintMs[Math.Min(s.V[1], (byte)(TintMs.Length - 1))], max = 0;
            double[] band = new double[4];
            for (int i = 0; i < 512; i++)
            {
                double wl = Offset + DeltaLambda * i, e = Lamp(wl) * r.Scale;
                band[wl < 280 ? 3 : wl < 315 ? 2 : wl < 400 ? 1 : 0] += e * DeltaLambda;
                int c = Math.Min(4095, (int)Math.Round(e * f[tmax] * tMs / (2 * K)));
                max = Math.Max(max, c);
                BitConverter.GetBytes(c).CopyTo(b, 7 + 4 * i);
            }

            byte code = IntervalCodes[Math.Max(1, Math.Min(6, (int)s.V[4])) - 1];
            double dt = code == 1 ? 1 : 1.0 / code;
            for (int k = 0; k < 4; k++)
            {
                double dose = 0;
                for (int j = 1; j < Samples; j++)
                {
                    int raw = (int)Math.Round(band[k] * f[j] * Divisor);
                    BitConverter.GetBytes((ushort)raw).CopyTo(b, ProfileOffsets[k] + 2 * j);
                    dose += raw * dt;
                }
                BitConverter.GetBytes((int)Math.Round(band[k] * f[tmax] * Divisor)).CopyTo(b, 6279 + 4 * k);
                BitConverter.GetBytes((int)Math.Round(dose)).CopyTo(b, 6295 + 4 * k);
            }

            int level = (int)Math.Round(max * 100.0 / 4095);
            BitConverter.GetBytes(Samples).CopyTo(b, 6311);
            BitConverter.GetBytes(tMs).CopyTo(b, 6315);
            BitConverter.GetBytes(level).CopyTo(b, 6319);
            BitConverter.GetBytes(max < 4095 ? 1 : 0).CopyTo(b, 6323);
            BitConverter.GetBytes(level < 80 ? 1 : 0).CopyTo(b, 6327);
            byte[] text = Encoding.ASCII.GetBytes(s.Name);
            Array.Copy(text, 0, b, 6331, Math.Min(10, text.Length));
            BitConverter.GetBytes(K).CopyTo(b, 6341);
            b[6345] = Divisor;
            b[6346] = (byte)(max < 4095 ? 1 : 2);
            b[6347] = 1;
            b[6348] = s.V[0] == 4 ? (byte)(s.V[5] != 0 ? 41 : 40) : s.V[0];
            b[6349] = code;
            b[6350] = (byte)Math.Min(255, tmax);
            b[6351] = (byte)(tmax - b[6350]);
            b[6352] = (byte)Math.Max(1, Math.Min(EffectFunctions.Length, (int)s.V[2]));
            return b;
        }

        /// <summary>
        /// A live frame of 2052 bytes at the current integration time and gain (low gain gives a
        /// fifth of the counts), with a little noise. The raw start (D2) adds the dark level. A
        /// covered sensor sees no light.
        /// </summary>
        private static byte[] Frame(bool raw)
        {
            byte[] b = new byte[2052];
            int max = 0;
            for (int i = 0; i < 512; i++)
            {
                double c = (covered ? 0 : Lamp(Offset + DeltaLambda * i)) * tint / (2 * K) * (highGain ? 1 : 0.2) * (1 + 0.01 * (noise.NextDouble() - 0.5))
                    + (raw ? AddCounts[highGain ? 1 : 0] : 0) + noise.NextDouble() - 0.5;
                int v = Math.Max(0, Math.Min(4095, (int)Math.Round(c)));
                max = Math.Max(max, v);
                BitConverter.GetBytes(v).CopyTo(b, 4 * i);
            }
            BitConverter.GetBytes((float)max).CopyTo(b, 2048);
            return b;
        }

        /// <summary>
        /// Spectral irradiance of the lamp in mW/cm²/nm.
        /// </summary>
        private static double Lamp(double wl)
        {
            double e = 0.05;
            for (int k = 0; k < Lines.GetLength(0); k++) e += Lines[k, 1] * Math.Exp(-0.5 * Math.Pow((wl - Lines[k, 0]) / 2.5, 2));
            return e;
        }

        private static void Text(byte[] h, int at, string s)
        {
            Encoding.ASCII.GetBytes(s).CopyTo(h, at);
        }

        /// <summary>
        /// One write per reply.
        /// </summary>
        private static void Send(byte[] reply)
        {
            for (int done = 0; done < reply.Length;)
            {
                int n = write(master, ref reply[done], (IntPtr)(reply.Length - done)).ToInt32();
                if (n < 0) return;
                done += n;
            }
        }

        private static void Log(string s)
        {
            if (verbose) Console.Error.WriteLine(clock.ElapsedMilliseconds.ToString().PadLeft(8) + "  " + s);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, ref byte buf, IntPtr count);
        [DllImport("libc")] private static extern int poll(ref PollFd fds, uint nfds, int timeout);
        [DllImport("libc")] private static extern int tcgetattr(int fd, [Out] byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw([In, Out] byte[] termios);
        [DllImport("libc")] private static extern IntPtr readlink(string path, byte[] buf, IntPtr size);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int unlink(string path);
    }
}
