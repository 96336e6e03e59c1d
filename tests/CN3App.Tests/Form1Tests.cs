/*
 * Drives Form1 end to end on the test thread: each test opens it for a unit ID, types cycles,
 * clicks buttons, then pumps messages so Form1's timers and the answerer run. Answer handles every
 * dialog Form1 raises: it picks answerId in the ID dialog, records message box texts in messages,
 * and fills the save dialog once answerFile is set. Log files are checked through Logged, and each
 * instance works in its own temp directory, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CN3App.Tests
{
    // Drives the real Form1 as a user does, against the stand-in driver library from stubs/.
    // Its modal dialogs are answered from a WinForms timer that ticks inside their message loops.
    public class Form1Tests : IDisposable
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A fresh directory per test instance, so one test's numbered log files never meet
        /// another's.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cn3test_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This timer runs on the test thread, so it ticks only while Pump or a modal loop
        /// dispatches messages.
        /// </summary>
        private readonly Timer answerer = new Timer { Interval = 50 };
        private short answerId;
        private string answerFile;
        private Form1 form;

        public Form1Tests()
        {
            Directory.CreateDirectory(dir);
            answerer.Tick += Answer;
            answerer.Start();
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Close();
            answerer.Dispose();
            // Clears the rate override one test sets, so later tests see the default rates.
            Environment.SetEnvironmentVariable("CN3STUB_RATES", null);
            Directory.Delete(dir, true);
        }

        private void Answer(object sender, EventArgs e)
        {
            // Copied to a list first, since clicking OK or closing a form changes OpenForms during
            // the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is IDSelectForm idsel)
                {
                    idsel.IDCombo.SelectedIndex = answerId;
                    idsel.OKBtn.PerformClick();
                }
                else if (f.GetType().Name == "MessageBoxForm")
                {
                    // Kept in order, so tests can compare the whole sequence of messages.
                    messages.Add((string)f.GetType().GetField("msgbox_text", Hidden).GetValue(f));
                    f.Close();
                }
                else if (!(f is Form1) && answerFile != null)
                {
                    // Any other open form is taken for the save dialog; its name box gets
                    // answerFile and its save button is clicked.
                    object dialog = typeof(Form1).GetField("saveFileDialog1", Hidden).GetValue(form);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(dialog)).Text = answerFile;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Hidden).GetValue(dialog)).PerformClick();
                }
            }
        }

        private Form1 Open(short id)
        {
            // Set before Show, because the ID dialog comes up as the form opens and the answerer
            // reads this value then.
            answerId = id;
            form = new Form1();
            form.Show();
            // 100 ms spans two answerer ticks, enough for the ID dialog to be answered.
            Pump(100);
            return form;
        }

        private static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                // Dispatches timer ticks and the answerer's clicks; the short sleep keeps the loop
                // from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private static decimal Count(Label label)
        {
            return decimal.Parse(label.Text);
        }

        private string ChooseFile()
        {
            // Log files are named from this base, as run_CH1_001.dat and so on.
            answerFile = Path.Combine(dir, "run");
            form.FileNameBtn.PerformClick();
            Pump(100);
            return answerFile;
        }

        // The counts logged in a file, after its three header lines.
        private static decimal[] Logged(string path)
        {
            // The header's second line holds the cycle and the third the counting mode; each later
            // line must parse as one count.
            return File.ReadAllLines(path).Skip(3).Select(decimal.Parse).ToArray();
        }

        [Fact]
        public void StartOpensTheChosenUnitOrClosesWhenNoneIsThere()
        {
            // Unit 0 answers, so the title ends with its ID and no message appears; unit 5 has no
            // device, so the form reports it and hides.
            Open(0);
            Assert.EndsWith("[ID = 0]", form.Text);
            Assert.True(form.Visible);
            Assert.Empty(messages);
            form.Close();

            Open(5);
            Assert.Equal(new[] { "デバイスがみつかりません" }, messages);
            Assert.False(form.Visible);
        }

        [Fact]
        public void FreeRunningMonitorGrowsUntilStopped()
        {
            Open(0);
            // Cycle 0 runs the monitor without a period, so the count keeps adding up.
            form.TxtCycle0.Text = "0";
            form.MonBtn0.PerformClick();
            Pump(300);
            decimal first = Count(form.LblCount0);
            // Over 500 ms ch 0 should add about 500; the range allows for timer jitter.
            Pump(500);
            decimal second = Count(form.LblCount0);
            Assert.InRange(second - first, 300, 1000); // ch 0 counts 1000 pulses a second
            Assert.Equal("カウント中", form.EtcMessage0.Text);

            form.MonBtn0.PerformClick();
            Assert.Equal("カウント終了", form.EtcMessage0.Text);
            Assert.Equal("モニタ開始", form.MonBtn0.Text);
            Assert.False(form.Timer0.Enabled);
            decimal stopped = Count(form.LblCount0);
            // The count stays put once stopped, showing the label is no longer updated.
            Pump(300);
            Assert.Equal(stopped, Count(form.LblCount0));
        }

        [Fact]
        public void PeriodicMonitorShowsOneCyclesPulses()
        {
            Open(0);
            form.TxtCycle1.Text = "500";
            form.MonBtn1.PerformClick();
            // A 500 ms cycle at 100 pulses a second gives 100 × 0.5 = 50; 1300 ms lets at least
            // two cycles finish.
            Pump(1300);
            Assert.Equal(50m, Count(form.LblCount1)); // ch 1 counts 100 pulses a second
            Assert.False(form.TxtCycle1.Enabled);
        }

        [Fact]
        public void BadCycleShowsAnErrorAndStartsNothing()
        {
            Open(0);
            form.TxtCycle0.Text = "200";
            form.TxtCycle1.Text = "abc";
            // Four errors follow in order: ch 1 monitor with "abc", ch 2 monitor with 65537, ch 2
            // log with 65537, and the all-channel start on reaching ch 1.
            form.MonBtn1.PerformClick();
            form.TxtCycle2.Text = "65537";
            form.MonBtn2.PerformClick();
            ChooseFile();
            form.LogBtn2.PerformClick();
            form.AllStart.PerformClick();
            Pump(200);

            Assert.Equal(Enumerable.Repeat("周期設定エラー", 4), messages);
            Assert.Equal("モニタ開始", form.MonBtn1.Text);
            Assert.Equal("モニタ開始", form.MonBtn2.Text);
            Assert.Equal("0", form.LblCount1.Text);
            // All-channel start stops at the bad channel; the one before it keeps logging.
            Assert.Equal(new[] { "ログ停止", "ログ開始", "ログ開始" }, new[] { form.LogBtn0.Text, form.LogBtn1.Text, form.LogBtn2.Text });
            // Stops the logging ch 0 was left with.
            form.AllStop.PerformClick();
        }

        [Fact]
        public void ChoosingTheSaveFileEnablesLogging()
        {
            Open(0);
            Assert.False(form.LogBtn0.Enabled);
            Assert.False(form.AllStart.Enabled);
            ChooseFile();
            Assert.True(form.LogBtn0.Enabled && form.LogBtn1.Enabled && form.LogBtn2.Enabled);
            Assert.True(form.AllStart.Enabled && form.AllStop.Enabled);
        }

        [Fact]
        public void LoggingOneChannelWritesNumberedFilesOfTotalsOrDifferences()
        {
            Open(0);
            string run = ChooseFile();
            form.TxtCycle0.Text = "200";
            // The file button is locked while a log runs, so the base name cannot change mid-run.
            form.LogBtn0.PerformClick();
            Assert.False(form.FileNameBtn.Enabled);
            Pump(1100);
            form.LogBtn0.PerformClick();
            Assert.True(form.FileNameBtn.Enabled);
            Assert.Equal("記録終了", form.EtcMessage0.Text);

            string[] lines = File.ReadAllLines(run + "_CH1_001.dat");
            Assert.Equal("周期[ms] = 200", lines[1]);
            Assert.Equal("計数モード = 積分", lines[2]);
            decimal[] totals = Logged(run + "_CH1_001.dat");
            Assert.InRange(totals.Length, 3, 8);
            // At 1000 pulses a second each 200 ms cycle adds 200, so totals run 200, 400, 600 and
            // on.
            Assert.Equal(totals.Select((t, i) => 200m * (i + 1)), totals);
            Assert.Equal("[00000]   200", form.ListCnt0.Items[0]);

            // A second run on the same channel gets number 002, and in difference mode each line
            // is the 200 added that cycle.
            form.Logmode2_0.Checked = true;
            form.LogBtn0.PerformClick();
            Pump(700);
            form.LogBtn0.PerformClick();
            Assert.EndsWith("run_CH1_002.dat", form.SaveFileName0.Text);
            Assert.Equal("計数モード = 差分", File.ReadAllLines(run + "_CH1_002.dat")[2]);
            decimal[] diffs = Logged(run + "_CH1_002.dat");
            Assert.NotEmpty(diffs);
            Assert.All(diffs, d => Assert.Equal(200m, d));
        }

        [Fact]
        public void AllChannelLogStartAndStop()
        {
            Open(0);
            string run = ChooseFile();
            // With a shared 200 ms cycle the first lines are 200, 20 and 2, for ch 0, 1 and 2 at
            // 1000, 100 and 10 pulses a second; file names count channels from 1.
            form.TxtCycle0.Text = form.TxtCycle1.Text = form.TxtCycle2.Text = "200";
            form.AllStart.PerformClick();
            Assert.Equal("ログ停止", form.LogBtn2.Text);
            Pump(700);
            form.AllStop.PerformClick();

            Assert.Equal(new[] { "ログ開始", "ログ開始", "ログ開始" }, new[] { form.LogBtn0.Text, form.LogBtn1.Text, form.LogBtn2.Text });
            Assert.Equal(200m, Logged(run + "_CH1_001.dat")[0]);
            Assert.Equal(20m, Logged(run + "_CH2_001.dat")[0]);
            Assert.Equal(2m, Logged(run + "_CH3_001.dat")[0]);
        }

        [Fact]
        public void ClosingWhileLoggingLetsTheUnitOpenAgain()
        {
            Open(0);
            string run = ChooseFile();
            form.TxtCycle0.Text = "100";
            form.LogBtn0.PerformClick();
            Pump(300);
            // Closing mid-log must flush the file and release the unit, so the second Open finds
            // it without a message.
            form.Close();
            Assert.Equal("周期[ms] = 100", File.ReadAllLines(run + "_CH1_001.dat")[1]);
            Assert.NotEmpty(Logged(run + "_CH1_001.dat")); // the header and the counts reach the file

            // Cleared so the answerer no longer treats other dialogs as the save dialog.
            answerFile = null;
            Open(0);
            Assert.Empty(messages);
            Assert.True(form.Visible);
        }

        [Fact]
        public void DifferenceAcrossA32BitWrapStaysPositive()
        {
            // 3,000,000,000 pulses a second over 500 ms adds 1,500,000,000 a cycle, so totals go
            // 1.5e9, 3e9, 4.5e9 and the third exceeds 4,294,967,296.
            Environment.SetEnvironmentVariable("CN3STUB_RATES", "3000000000");
            Open(0);
            string run = ChooseFile();
            form.TxtCycle0.Text = "500";
            form.Logmode2_0.Checked = true;
            form.LogBtn0.PerformClick();
            Pump(1900);
            form.LogBtn0.PerformClick();

            decimal[] diffs = Logged(run + "_CH1_001.dat");
            Assert.True(diffs.Length >= 3); // the third total passes 2^32
            Assert.All(diffs, d => Assert.Equal(1500000000m, d));
        }

        [Fact]
        public void FailedDeviceCallShowsItsMessageAndLeavesTheChannelIdle()
        {
            Open(0);
            ChooseFile();
            form.TxtCycle0.Text = "0"; // the logger mode needs a cycle
            form.LogBtn0.PerformClick();
            Pump(200);

            Assert.Equal(new[] { "パラメータエラー" }, messages);
            Assert.Equal("ログ開始", form.LogBtn0.Text);
            // The failed start created no log file.
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
