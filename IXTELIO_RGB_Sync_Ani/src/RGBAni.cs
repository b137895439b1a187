using System.Threading;
using UIEffect.WPF_Color_wheel;

namespace IXTELIO_RGB_Sync_Ani
{
    /// <summary>
    /// The sync page's lighting modes and the animation that makes their frames.
    /// </summary>
    public static class RGBAni
    {
        /// <summary>
        /// Off to Spectrum carry the lighting library's numbers (RgbCommon.PatternType: Pulse is
        /// Breath 2, Spectrum is Rainbow 6), because the page casts one stored number to both.
        /// </summary>
        public enum SP_Mode
        {
            Off = 0,
            Still = 1,
            Pulse = 2,
            Flash = 3,
            Multi_Flash = 4,
            Color_Cycle = 5,
            Spectrum = 6,
            Still_Old = 7,
            Flash_Old = 8,
            SELTEVIA = 9,
        }

        /// <summary>
        /// The colours that Color_Cycle goes through, in order (0xAARRGGBB).
        /// </summary>
        public static uint[] mColors = new uint[] { 0xFFFF0000, 0xFFFFFF00, 0xFF00FF00, 0xFF00FFFF, 0xFF0000FF, 0xFFFF00FF };

        public static System.Windows.Media.Color Int_To_MColor(uint argb)
        {
            return System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        /// <summary>
        /// Runs one pattern at a time on its own thread and raises Color_Change with an HSLColor
        /// for every frame. Still and Off give one frame and end; Pulse, Color_Cycle and Flash
        /// repeat until Stop_Ani. A frame k of n between two colours is from + (to - from) * k / n
        /// per channel (alpha too).
        /// </summary>
        public class Ani_Class
        {
            public delegate void Color_Change_delegate(object hslColor);

            public event Color_Change_delegate Color_Change;

            /// <summary>
            /// True from Start_Ani until Stop_Ani or the end of a one-frame pattern.
            /// </summary>
            public bool Ani_flag { get; private set; }

            private readonly object sync = new object();
            private Thread worker;
            private CancellationTokenSource run;

            public void Start_Ani(Ani_Pattern_Class pattern)
            {
                Stop_Ani();
                var cts = new CancellationTokenSource();
                var thread = new Thread(() => Run(pattern, cts)) { IsBackground = true };
                lock (sync)
                {
                    run = cts;
                    worker = thread;
                    Ani_flag = true;
                }
                thread.Start();
            }

            /// <summary>
            /// Ends the running pattern and waits for its thread, unless it is called from a
            /// Color_Change handler (that thread ends after the handler returns).
            /// </summary>
            public void Stop_Ani()
            {
                Thread thread;
                lock (sync)
                {
                    if (run != null)
                    {
                        run.Cancel();
                    }
                    thread = worker;
                    run = null;
                    worker = null;
                    Ani_flag = false;
                }
                if (thread != null && thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
            }

            private void Run(Ani_Pattern_Class p, CancellationTokenSource cts)
            {
                CancellationToken token = cts.Token;
                switch ((SP_Mode)p.Mode)
                {
                    case SP_Mode.Pulse:
                        // Down to To_Color in wtBase0 ms, back up in wtBase1 ms.
                        Send(p.From_Color, token);
                        while (Fade(p.From_Color, p.To_Color, p.Steps, p.wtBase0, token)
                            && Fade(p.To_Color, p.From_Color, p.Steps, p.wtBase1, token))
                        {
                        }
                        break;

                    case SP_Mode.Color_Cycle:
                        // From_Color, then each colour of mColors in turn, wtBase0 ms per colour.
                        Send(p.From_Color, token);
                        uint from = p.From_Color;
                        for (int next = 1; ; next = (next + 1) % mColors.Length)
                        {
                            if (!Fade(from, mColors[next], p.Steps, p.wtBase0, token))
                            {
                                break;
                            }
                            from = mColors[next];
                        }
                        break;

                    case SP_Mode.Flash:
                        // Steps flashes (on wtBase0 ms, off wtBase1 ms), then a pause of wtBase2 ms.
                        bool running = true;
                        while (running)
                        {
                            for (int i = 0; running && i < p.Steps; i++)
                            {
                                running = Send(p.From_Color, token) && !token.WaitHandle.WaitOne(p.wtBase0)
                                    && Send(p.To_Color, token) && !token.WaitHandle.WaitOne(p.wtBase1);
                            }
                            running = running && !token.WaitHandle.WaitOne(p.wtBase2);
                        }
                        break;

                    default:
                        // Still, Off: the colour once.
                        Send(p.From_Color, token);
                        break;
                }
                lock (sync)
                {
                    if (run == cts)
                    {
                        run = null;
                        worker = null;
                        Ani_flag = false;
                    }
                }
            }

            /// <summary>
            /// Frames 1..steps from one colour to the other, spread over time ms; false once stopped.
            /// </summary>
            private bool Fade(uint from, uint to, int steps, int time, CancellationToken token)
            {
                for (int k = 1; k <= steps; k++)
                {
                    if (token.WaitHandle.WaitOne(time / steps) || !Send(Step(from, to, k, steps), token))
                    {
                        return false;
                    }
                }
                return true;
            }

            private static uint Step(uint from, uint to, int k, int steps)
            {
                uint argb = 0;
                for (int shift = 0; shift < 32; shift += 8)
                {
                    int a = (int)((from >> shift) & 0xFF);
                    int b = (int)((to >> shift) & 0xFF);
                    argb |= (uint)(a + (b - a) * k / steps) << shift;
                }
                return argb;
            }

            private bool Send(uint argb, CancellationToken token)
            {
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                Color_Change?.Invoke(new HSLColor(System.Drawing.Color.FromArgb((int)argb)));
                return !token.IsCancellationRequested;
            }
        }
    }
}
