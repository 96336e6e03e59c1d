/*
 * Runs a three-channel counter window on top of the Tusbs03cn3 calls, where a nonzero return code
 * is treated as an error and passed to GetErrMessage for display. On load, the user picks a device
 * ID and the device is opened. SettingInit then gathers each channel's controls into arrays
 * indexed 0 to 2 and tags every control with its channel number, so the shared handlers
 * (MonCmd_Click, LogBtn_Click, Timer_Tick) recover the channel from sender.Tag. A start routine
 * records the channel's mode in CntMode and enables its timer; each tick then dispatches on that
 * mode to poll counts for display or to drain buffered samples into a list and a file. Button
 * captions double as state: the text of the monitor and log buttons decides what a click does and
 * which channels AllStart, AllStop and form closing act on. Logging stays unavailable until
 * FileNameBtn has set per-channel file names.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace CN3App
{
	public class Form1 : System.Windows.Forms.Form
	{

        /// <summary>
        /// Button captions are compared against these constants to decide a channel's state, so
        /// each pair of start and stop captions must stay distinct from each other.
        /// </summary>
        private const string CS_LOG_START = "ログ開始";
        private const string CS_LOG_STOP = "ログ停止";
        private const string CS_MON_START = "モニタ開始";
        private const string CS_MON_STOP = "モニタ停止";
        private const string CS_ERR_CYCLE = "周期設定エラー";
        private const string CS_MES_ONCOUNT = "カウント中";
        private const string CS_MES_COMPCOUNT = "カウント終了";
        private const string CS_MES_ONLOGGING = "記録中";
        private const string CS_MES_COMPLOGGING = "記録終了";

        #region 変数
        // TUSB-S03CN3-Uのデバイスリストで指定されるIDを受け取る変数
        private short DevId;
        // 各チャンネルの入力の扱いを管理。
        private CntModeVal[] CntMode = new CntModeVal[3] { CntModeVal.Wait, CntModeVal.Wait, CntModeVal.Wait };
        /// <summary>
        /// Wait makes the channel's timer switch itself off on its next tick; each other value
        /// selects the tick routine that polls the channel.
        /// </summary>
        private enum CntModeVal : int { Wait, Mon_FreeCount, Mon_CycleCount, Logger };
        // 保存ファイル名
        private string[] SaveFileNameBase = new string[3];
        // 保存ファイル名(保存名用、拡張子なし)
        private string[] SaveFileTitle = new string[3];
        // 保存ファイル用カウンタ
        private short[] SaveFileCounter = new short[3];
        // 保存ファイルクラス
        private StreamWriter[] file_w = new StreamWriter[3];
        // 差分モードの各チャンネル保存直前のデータを保持しておく。
        private decimal[] PreCount = new decimal[3];
        #endregion 

        #region Windowsフォーム デザイナで生成されたコード 
        /// <summary>
        /// Windows フォーム デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Logmode2_1 = new System.Windows.Forms.RadioButton();
            this.Logmode1_1 = new System.Windows.Forms.RadioButton();
            this.MonBtn1 = new System.Windows.Forms.Button();
            this.TxtCycle1 = new System.Windows.Forms.TextBox();
            this.MonBtn0 = new System.Windows.Forms.Button();
            this.LogBtn1 = new System.Windows.Forms.Button();
            this.ListCnt1 = new System.Windows.Forms.ListBox();
            this.EtcMessage1 = new System.Windows.Forms.Label();
            this._Label2_0 = new System.Windows.Forms.Label();
            this.SaveFileName1 = new System.Windows.Forms.Label();
            this.TxtCycle0 = new System.Windows.Forms.TextBox();
            this.ListCnt0 = new System.Windows.Forms.ListBox();
            this.LogBtn0 = new System.Windows.Forms.Button();
            this.EtcMessage0 = new System.Windows.Forms.Label();
            this._Label2_1 = new System.Windows.Forms.Label();
            this.SaveFileName0 = new System.Windows.Forms.Label();
            this.LblCount0 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this.LblCount1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this.LblFifolen0 = new System.Windows.Forms.Label();
            this.Timer0 = new System.Windows.Forms.Timer(this.components);
            this._Label5_0 = new System.Windows.Forms.Label();
            this.Logmode2_2 = new System.Windows.Forms.RadioButton();
            this.Logmode1_2 = new System.Windows.Forms.RadioButton();
            this.MonBtn2 = new System.Windows.Forms.Button();
            this.TxtCycle2 = new System.Windows.Forms.TextBox();
            this.LogBtn2 = new System.Windows.Forms.Button();
            this.ListCnt2 = new System.Windows.Forms.ListBox();
            this.Logmode1_0 = new System.Windows.Forms.RadioButton();
            this.EtcMessage2 = new System.Windows.Forms.Label();
            this.AllStop = new System.Windows.Forms.Button();
            this.SaveFileName2 = new System.Windows.Forms.Label();
            this.AllStart = new System.Windows.Forms.Button();
            this.FileNameBtn = new System.Windows.Forms.Button();
            this._FrmCh_2 = new System.Windows.Forms.GroupBox();
            this._Label2_2 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label5_2 = new System.Windows.Forms.Label();
            this.LblFifolen2 = new System.Windows.Forms.Label();
            this._Label7_2 = new System.Windows.Forms.Label();
            this.LblCount2 = new System.Windows.Forms.Label();
            this._Label5_1 = new System.Windows.Forms.Label();
            this.LblFifolen1 = new System.Windows.Forms.Label();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this._FrmCh_0 = new System.Windows.Forms.GroupBox();
            this.Logmode2_0 = new System.Windows.Forms.RadioButton();
            this._FrmCh_1 = new System.Windows.Forms.GroupBox();
            this.Timer2 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this._FrmCh_2.SuspendLayout();
            this._FrmCh_0.SuspendLayout();
            this._FrmCh_1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Logmode2_1
            // 
            this.Logmode2_1.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode2_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode2_1.Location = new System.Drawing.Point(152, 104);
            this.Logmode2_1.Name = "Logmode2_1";
            this.Logmode2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode2_1.Size = new System.Drawing.Size(57, 21);
            this.Logmode2_1.TabIndex = 41;
            this.Logmode2_1.TabStop = true;
            this.Logmode2_1.Text = "差分";
            this.Logmode2_1.UseVisualStyleBackColor = false;
            // 
            // Logmode1_1
            // 
            this.Logmode1_1.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode1_1.Location = new System.Drawing.Point(152, 88);
            this.Logmode1_1.Name = "Logmode1_1";
            this.Logmode1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode1_1.Size = new System.Drawing.Size(49, 17);
            this.Logmode1_1.TabIndex = 40;
            this.Logmode1_1.TabStop = true;
            this.Logmode1_1.Text = "積算";
            this.Logmode1_1.UseVisualStyleBackColor = false;
            // 
            // MonBtn1
            // 
            this.MonBtn1.BackColor = System.Drawing.SystemColors.Control;
            this.MonBtn1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MonBtn1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MonBtn1.Location = new System.Drawing.Point(144, 16);
            this.MonBtn1.Name = "MonBtn1";
            this.MonBtn1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.MonBtn1.Size = new System.Drawing.Size(89, 25);
            this.MonBtn1.TabIndex = 27;
            this.MonBtn1.Text = CS_MON_START;
            this.MonBtn1.UseVisualStyleBackColor = false;
            this.MonBtn1.Click += new System.EventHandler(this.MonCmd_Click);
            // 
            // TxtCycle1
            // 
            this.TxtCycle1.AcceptsReturn = true;
            this.TxtCycle1.BackColor = System.Drawing.SystemColors.Window;
            this.TxtCycle1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TxtCycle1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TxtCycle1.Location = new System.Drawing.Point(16, 32);
            this.TxtCycle1.MaxLength = 0;
            this.TxtCycle1.Name = "TxtCycle1";
            this.TxtCycle1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TxtCycle1.Size = new System.Drawing.Size(105, 19);
            this.TxtCycle1.TabIndex = 14;
            this.TxtCycle1.Text = "1";
            this.TxtCycle1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // MonBtn0
            // 
            this.MonBtn0.BackColor = System.Drawing.SystemColors.Control;
            this.MonBtn0.Cursor = System.Windows.Forms.Cursors.Default;
            this.MonBtn0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MonBtn0.Location = new System.Drawing.Point(144, 16);
            this.MonBtn0.Name = "MonBtn0";
            this.MonBtn0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.MonBtn0.Size = new System.Drawing.Size(89, 25);
            this.MonBtn0.TabIndex = 26;
            this.MonBtn0.Text = CS_MON_START;
            this.MonBtn0.UseVisualStyleBackColor = false;
            this.MonBtn0.Click += new System.EventHandler(this.MonCmd_Click);
            // 
            // LogBtn1
            // 
            this.LogBtn1.BackColor = System.Drawing.SystemColors.Control;
            this.LogBtn1.Cursor = System.Windows.Forms.Cursors.Default;
            this.LogBtn1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LogBtn1.Location = new System.Drawing.Point(144, 56);
            this.LogBtn1.Name = "LogBtn1";
            this.LogBtn1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LogBtn1.Size = new System.Drawing.Size(89, 25);
            this.LogBtn1.TabIndex = 8;
            this.LogBtn1.Text = CS_LOG_START;
            this.LogBtn1.UseVisualStyleBackColor = false;
            this.LogBtn1.Click += new System.EventHandler(this.LogBtn_Click);
            // 
            // ListCnt1
            // 
            this.ListCnt1.BackColor = System.Drawing.SystemColors.Window;
            this.ListCnt1.Cursor = System.Windows.Forms.Cursors.Default;
            this.ListCnt1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ListCnt1.ItemHeight = 12;
            this.ListCnt1.Location = new System.Drawing.Point(240, 56);
            this.ListCnt1.Name = "ListCnt1";
            this.ListCnt1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ListCnt1.Size = new System.Drawing.Size(281, 64);
            this.ListCnt1.TabIndex = 7;
            // 
            // EtcMessage1
            // 
            this.EtcMessage1.BackColor = System.Drawing.SystemColors.Control;
            this.EtcMessage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EtcMessage1.Cursor = System.Windows.Forms.Cursors.Default;
            this.EtcMessage1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EtcMessage1.Location = new System.Drawing.Point(16, 120);
            this.EtcMessage1.Name = "EtcMessage1";
            this.EtcMessage1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EtcMessage1.Size = new System.Drawing.Size(113, 25);
            this.EtcMessage1.TabIndex = 36;
            // 
            // _Label2_0
            // 
            this._Label2_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label2_0.Location = new System.Drawing.Point(144, 128);
            this._Label2_0.Name = "_Label2_0";
            this._Label2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_0.Size = new System.Drawing.Size(81, 17);
            this._Label2_0.TabIndex = 29;
            this._Label2_0.Text = "保存ファイル名";
            // 
            // SaveFileName1
            // 
            this.SaveFileName1.BackColor = System.Drawing.SystemColors.Control;
            this.SaveFileName1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SaveFileName1.Cursor = System.Windows.Forms.Cursors.Default;
            this.SaveFileName1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SaveFileName1.Location = new System.Drawing.Point(240, 128);
            this.SaveFileName1.Name = "SaveFileName1";
            this.SaveFileName1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SaveFileName1.Size = new System.Drawing.Size(281, 17);
            this.SaveFileName1.TabIndex = 33;
            // 
            // TxtCycle0
            // 
            this.TxtCycle0.AcceptsReturn = true;
            this.TxtCycle0.BackColor = System.Drawing.SystemColors.Window;
            this.TxtCycle0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TxtCycle0.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TxtCycle0.Location = new System.Drawing.Point(16, 32);
            this.TxtCycle0.MaxLength = 0;
            this.TxtCycle0.Name = "TxtCycle0";
            this.TxtCycle0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TxtCycle0.Size = new System.Drawing.Size(105, 19);
            this.TxtCycle0.TabIndex = 12;
            this.TxtCycle0.Text = "1";
            this.TxtCycle0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ListCnt0
            // 
            this.ListCnt0.BackColor = System.Drawing.SystemColors.Window;
            this.ListCnt0.Cursor = System.Windows.Forms.Cursors.Default;
            this.ListCnt0.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ListCnt0.ItemHeight = 12;
            this.ListCnt0.Location = new System.Drawing.Point(240, 56);
            this.ListCnt0.Name = "ListCnt0";
            this.ListCnt0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ListCnt0.Size = new System.Drawing.Size(281, 64);
            this.ListCnt0.TabIndex = 5;
            // 
            // LogBtn0
            // 
            this.LogBtn0.BackColor = System.Drawing.SystemColors.Control;
            this.LogBtn0.Cursor = System.Windows.Forms.Cursors.Default;
            this.LogBtn0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LogBtn0.Location = new System.Drawing.Point(144, 56);
            this.LogBtn0.Name = "LogBtn0";
            this.LogBtn0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LogBtn0.Size = new System.Drawing.Size(89, 25);
            this.LogBtn0.TabIndex = 1;
            this.LogBtn0.Text = CS_LOG_START;
            this.LogBtn0.UseVisualStyleBackColor = false;
            this.LogBtn0.Click += new System.EventHandler(this.LogBtn_Click);
            // 
            // EtcMessage0
            // 
            this.EtcMessage0.BackColor = System.Drawing.SystemColors.Control;
            this.EtcMessage0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EtcMessage0.Cursor = System.Windows.Forms.Cursors.Default;
            this.EtcMessage0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EtcMessage0.Location = new System.Drawing.Point(16, 120);
            this.EtcMessage0.Name = "EtcMessage0";
            this.EtcMessage0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EtcMessage0.Size = new System.Drawing.Size(113, 25);
            this.EtcMessage0.TabIndex = 35;
            // 
            // _Label2_1
            // 
            this._Label2_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label2_1.Location = new System.Drawing.Point(144, 128);
            this._Label2_1.Name = "_Label2_1";
            this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_1.Size = new System.Drawing.Size(81, 17);
            this._Label2_1.TabIndex = 30;
            this._Label2_1.Text = "保存ファイル名";
            // 
            // SaveFileName0
            // 
            this.SaveFileName0.BackColor = System.Drawing.SystemColors.Control;
            this.SaveFileName0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SaveFileName0.Cursor = System.Windows.Forms.Cursors.Default;
            this.SaveFileName0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SaveFileName0.Location = new System.Drawing.Point(240, 128);
            this.SaveFileName0.Name = "SaveFileName0";
            this.SaveFileName0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SaveFileName0.Size = new System.Drawing.Size(281, 17);
            this.SaveFileName0.TabIndex = 32;
            // 
            // LblCount0
            // 
            this.LblCount0.BackColor = System.Drawing.SystemColors.Control;
            this.LblCount0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblCount0.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblCount0.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblCount0.Location = new System.Drawing.Point(240, 16);
            this.LblCount0.Name = "LblCount0";
            this.LblCount0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblCount0.Size = new System.Drawing.Size(281, 33);
            this.LblCount0.TabIndex = 2;
            this.LblCount0.Text = "0";
            this.LblCount0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_1.Location = new System.Drawing.Point(16, 16);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(105, 17);
            this._Label1_1.TabIndex = 15;
            this._Label1_1.Text = "周期(0,1～65536mS)";
            // 
            // LblCount1
            // 
            this.LblCount1.BackColor = System.Drawing.SystemColors.Control;
            this.LblCount1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblCount1.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblCount1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblCount1.Location = new System.Drawing.Point(240, 16);
            this.LblCount1.Name = "LblCount1";
            this.LblCount1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblCount1.Size = new System.Drawing.Size(281, 33);
            this.LblCount1.TabIndex = 11;
            this.LblCount1.Text = "0";
            this.LblCount1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_0.Location = new System.Drawing.Point(16, 16);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(105, 17);
            this._Label1_0.TabIndex = 13;
            this._Label1_0.Text = "周期(0,1～65536mS)";
            // 
            // LblFifolen0
            // 
            this.LblFifolen0.BackColor = System.Drawing.SystemColors.Control;
            this.LblFifolen0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblFifolen0.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblFifolen0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblFifolen0.Location = new System.Drawing.Point(16, 80);
            this.LblFifolen0.Name = "LblFifolen0";
            this.LblFifolen0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblFifolen0.Size = new System.Drawing.Size(73, 25);
            this.LblFifolen0.TabIndex = 4;
            this.LblFifolen0.Text = "0";
            this.LblFifolen0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Timer0
            // 
            this.Timer0.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // _Label5_0
            // 
            this._Label5_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label5_0.Location = new System.Drawing.Point(16, 64);
            this._Label5_0.Name = "_Label5_0";
            this._Label5_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_0.Size = new System.Drawing.Size(113, 17);
            this._Label5_0.TabIndex = 3;
            this._Label5_0.Text = "FIFOバッファ使用率";
            // 
            // Logmode2_2
            // 
            this.Logmode2_2.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode2_2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode2_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode2_2.Location = new System.Drawing.Point(152, 104);
            this.Logmode2_2.Name = "Logmode2_2";
            this.Logmode2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode2_2.Size = new System.Drawing.Size(57, 21);
            this.Logmode2_2.TabIndex = 43;
            this.Logmode2_2.TabStop = true;
            this.Logmode2_2.Text = "差分";
            this.Logmode2_2.UseVisualStyleBackColor = false;
            // 
            // Logmode1_2
            // 
            this.Logmode1_2.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode1_2.Location = new System.Drawing.Point(152, 88);
            this.Logmode1_2.Name = "Logmode1_2";
            this.Logmode1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode1_2.Size = new System.Drawing.Size(49, 17);
            this.Logmode1_2.TabIndex = 42;
            this.Logmode1_2.TabStop = true;
            this.Logmode1_2.Text = "積算";
            this.Logmode1_2.UseVisualStyleBackColor = false;
            // 
            // MonBtn2
            // 
            this.MonBtn2.BackColor = System.Drawing.SystemColors.Control;
            this.MonBtn2.Cursor = System.Windows.Forms.Cursors.Default;
            this.MonBtn2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MonBtn2.Location = new System.Drawing.Point(144, 16);
            this.MonBtn2.Name = "MonBtn2";
            this.MonBtn2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.MonBtn2.Size = new System.Drawing.Size(89, 25);
            this.MonBtn2.TabIndex = 28;
            this.MonBtn2.Text = CS_MON_START;
            this.MonBtn2.UseVisualStyleBackColor = false;
            this.MonBtn2.Click += new System.EventHandler(this.MonCmd_Click);
            // 
            // TxtCycle2
            // 
            this.TxtCycle2.AcceptsReturn = true;
            this.TxtCycle2.BackColor = System.Drawing.SystemColors.Window;
            this.TxtCycle2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TxtCycle2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TxtCycle2.Location = new System.Drawing.Point(16, 32);
            this.TxtCycle2.MaxLength = 0;
            this.TxtCycle2.Name = "TxtCycle2";
            this.TxtCycle2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TxtCycle2.Size = new System.Drawing.Size(105, 19);
            this.TxtCycle2.TabIndex = 19;
            this.TxtCycle2.Text = "1";
            this.TxtCycle2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LogBtn2
            // 
            this.LogBtn2.BackColor = System.Drawing.SystemColors.Control;
            this.LogBtn2.Cursor = System.Windows.Forms.Cursors.Default;
            this.LogBtn2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LogBtn2.Location = new System.Drawing.Point(144, 56);
            this.LogBtn2.Name = "LogBtn2";
            this.LogBtn2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LogBtn2.Size = new System.Drawing.Size(89, 25);
            this.LogBtn2.TabIndex = 18;
            this.LogBtn2.Text = CS_LOG_START;
            this.LogBtn2.UseVisualStyleBackColor = false;
            this.LogBtn2.Click += new System.EventHandler(this.LogBtn_Click);
            // 
            // ListCnt2
            // 
            this.ListCnt2.BackColor = System.Drawing.SystemColors.Window;
            this.ListCnt2.Cursor = System.Windows.Forms.Cursors.Default;
            this.ListCnt2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ListCnt2.ItemHeight = 12;
            this.ListCnt2.Location = new System.Drawing.Point(240, 56);
            this.ListCnt2.Name = "ListCnt2";
            this.ListCnt2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ListCnt2.Size = new System.Drawing.Size(281, 64);
            this.ListCnt2.TabIndex = 17;
            // 
            // Logmode1_0
            // 
            this.Logmode1_0.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode1_0.Location = new System.Drawing.Point(152, 88);
            this.Logmode1_0.Name = "Logmode1_0";
            this.Logmode1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode1_0.Size = new System.Drawing.Size(49, 17);
            this.Logmode1_0.TabIndex = 38;
            this.Logmode1_0.TabStop = true;
            this.Logmode1_0.Text = "積算";
            this.Logmode1_0.UseVisualStyleBackColor = false;
            // 
            // EtcMessage2
            // 
            this.EtcMessage2.BackColor = System.Drawing.SystemColors.Control;
            this.EtcMessage2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EtcMessage2.Cursor = System.Windows.Forms.Cursors.Default;
            this.EtcMessage2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EtcMessage2.Location = new System.Drawing.Point(16, 120);
            this.EtcMessage2.Name = "EtcMessage2";
            this.EtcMessage2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EtcMessage2.Size = new System.Drawing.Size(113, 25);
            this.EtcMessage2.TabIndex = 37;
            // 
            // AllStop
            // 
            this.AllStop.BackColor = System.Drawing.SystemColors.Control;
            this.AllStop.Cursor = System.Windows.Forms.Cursors.Default;
            this.AllStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AllStop.Location = new System.Drawing.Point(556, 137);
            this.AllStop.Name = "AllStop";
            this.AllStop.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.AllStop.Size = new System.Drawing.Size(97, 33);
            this.AllStop.TabIndex = 51;
            this.AllStop.Text = "全Chログ停止";
            this.AllStop.UseVisualStyleBackColor = false;
            this.AllStop.Click += new System.EventHandler(this.AllStop_Click);
            // 
            // SaveFileName2
            // 
            this.SaveFileName2.BackColor = System.Drawing.SystemColors.Control;
            this.SaveFileName2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SaveFileName2.Cursor = System.Windows.Forms.Cursors.Default;
            this.SaveFileName2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SaveFileName2.Location = new System.Drawing.Point(240, 128);
            this.SaveFileName2.Name = "SaveFileName2";
            this.SaveFileName2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SaveFileName2.Size = new System.Drawing.Size(281, 17);
            this.SaveFileName2.TabIndex = 34;
            // 
            // AllStart
            // 
            this.AllStart.BackColor = System.Drawing.SystemColors.Control;
            this.AllStart.Cursor = System.Windows.Forms.Cursors.Default;
            this.AllStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AllStart.Location = new System.Drawing.Point(556, 97);
            this.AllStart.Name = "AllStart";
            this.AllStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.AllStart.Size = new System.Drawing.Size(97, 33);
            this.AllStart.TabIndex = 50;
            this.AllStart.Text = "全Chログ開始";
            this.AllStart.UseVisualStyleBackColor = false;
            this.AllStart.Click += new System.EventHandler(this.AllStart_Click);
            // 
            // FileNameBtn
            // 
            this.FileNameBtn.BackColor = System.Drawing.SystemColors.Control;
            this.FileNameBtn.Cursor = System.Windows.Forms.Cursors.Default;
            this.FileNameBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FileNameBtn.Location = new System.Drawing.Point(556, 17);
            this.FileNameBtn.Name = "FileNameBtn";
            this.FileNameBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FileNameBtn.Size = new System.Drawing.Size(113, 33);
            this.FileNameBtn.TabIndex = 49;
            this.FileNameBtn.Text = "保存ファイル指定";
            this.FileNameBtn.UseVisualStyleBackColor = false;
            this.FileNameBtn.Click += new System.EventHandler(this.FileNameBtn_Click);
            // 
            // _FrmCh_2
            // 
            this._FrmCh_2.BackColor = System.Drawing.SystemColors.Control;
            this._FrmCh_2.Controls.Add(this.Logmode2_2);
            this._FrmCh_2.Controls.Add(this.Logmode1_2);
            this._FrmCh_2.Controls.Add(this.MonBtn2);
            this._FrmCh_2.Controls.Add(this.TxtCycle2);
            this._FrmCh_2.Controls.Add(this.LogBtn2);
            this._FrmCh_2.Controls.Add(this.ListCnt2);
            this._FrmCh_2.Controls.Add(this.EtcMessage2);
            this._FrmCh_2.Controls.Add(this.SaveFileName2);
            this._FrmCh_2.Controls.Add(this._Label2_2);
            this._FrmCh_2.Controls.Add(this._Label1_2);
            this._FrmCh_2.Controls.Add(this._Label5_2);
            this._FrmCh_2.Controls.Add(this.LblFifolen2);
            this._FrmCh_2.Controls.Add(this._Label7_2);
            this._FrmCh_2.Controls.Add(this.LblCount2);
            this._FrmCh_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmCh_2.Location = new System.Drawing.Point(12, 345);
            this._FrmCh_2.Name = "_FrmCh_2";
            this._FrmCh_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._FrmCh_2.Size = new System.Drawing.Size(537, 161);
            this._FrmCh_2.TabIndex = 48;
            this._FrmCh_2.TabStop = false;
            this._FrmCh_2.Text = "Ch3";
            // 
            // _Label2_2
            // 
            this._Label2_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label2_2.Location = new System.Drawing.Point(144, 128);
            this._Label2_2.Name = "_Label2_2";
            this._Label2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_2.Size = new System.Drawing.Size(81, 17);
            this._Label2_2.TabIndex = 31;
            this._Label2_2.Text = "保存ファイル名";
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_2.Location = new System.Drawing.Point(16, 16);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(105, 17);
            this._Label1_2.TabIndex = 24;
            this._Label1_2.Text = "周期(0,1～65536mS)";
            // 
            // _Label5_2
            // 
            this._Label5_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label5_2.Location = new System.Drawing.Point(16, 64);
            this._Label5_2.Name = "_Label5_2";
            this._Label5_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_2.Size = new System.Drawing.Size(105, 17);
            this._Label5_2.TabIndex = 23;
            this._Label5_2.Text = "FIFOバッファ使用率";
            // 
            // LblFifolen2
            // 
            this.LblFifolen2.BackColor = System.Drawing.SystemColors.Control;
            this.LblFifolen2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblFifolen2.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblFifolen2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblFifolen2.Location = new System.Drawing.Point(16, 80);
            this.LblFifolen2.Name = "LblFifolen2";
            this.LblFifolen2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblFifolen2.Size = new System.Drawing.Size(73, 25);
            this.LblFifolen2.TabIndex = 22;
            this.LblFifolen2.Text = "0";
            this.LblFifolen2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label7_2
            // 
            this._Label7_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label7_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label7_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label7_2.Location = new System.Drawing.Point(352, 72);
            this._Label7_2.Name = "_Label7_2";
            this._Label7_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label7_2.Size = new System.Drawing.Size(73, 17);
            this._Label7_2.TabIndex = 21;
            this._Label7_2.Text = "カウントリスト";
            // 
            // LblCount2
            // 
            this.LblCount2.BackColor = System.Drawing.SystemColors.Control;
            this.LblCount2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblCount2.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblCount2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblCount2.Location = new System.Drawing.Point(240, 16);
            this.LblCount2.Name = "LblCount2";
            this.LblCount2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblCount2.Size = new System.Drawing.Size(281, 33);
            this.LblCount2.TabIndex = 20;
            this.LblCount2.Text = "0";
            this.LblCount2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label5_1
            // 
            this._Label5_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label5_1.Location = new System.Drawing.Point(16, 64);
            this._Label5_1.Name = "_Label5_1";
            this._Label5_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_1.Size = new System.Drawing.Size(113, 17);
            this._Label5_1.TabIndex = 10;
            this._Label5_1.Text = "FIFOバッファ使用率";
            // 
            // LblFifolen1
            // 
            this.LblFifolen1.BackColor = System.Drawing.SystemColors.Control;
            this.LblFifolen1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblFifolen1.Cursor = System.Windows.Forms.Cursors.Default;
            this.LblFifolen1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblFifolen1.Location = new System.Drawing.Point(16, 80);
            this.LblFifolen1.Name = "LblFifolen1";
            this.LblFifolen1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LblFifolen1.Size = new System.Drawing.Size(73, 25);
            this.LblFifolen1.TabIndex = 9;
            this.LblFifolen1.Text = "0";
            this.LblFifolen1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Timer1
            // 
            this.Timer1.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // _FrmCh_0
            // 
            this._FrmCh_0.BackColor = System.Drawing.SystemColors.Control;
            this._FrmCh_0.Controls.Add(this.Logmode2_0);
            this._FrmCh_0.Controls.Add(this.Logmode1_0);
            this._FrmCh_0.Controls.Add(this.MonBtn0);
            this._FrmCh_0.Controls.Add(this.TxtCycle0);
            this._FrmCh_0.Controls.Add(this.ListCnt0);
            this._FrmCh_0.Controls.Add(this.LogBtn0);
            this._FrmCh_0.Controls.Add(this.EtcMessage0);
            this._FrmCh_0.Controls.Add(this.SaveFileName0);
            this._FrmCh_0.Controls.Add(this._Label2_0);
            this._FrmCh_0.Controls.Add(this.LblCount0);
            this._FrmCh_0.Controls.Add(this._Label1_0);
            this._FrmCh_0.Controls.Add(this.LblFifolen0);
            this._FrmCh_0.Controls.Add(this._Label5_0);
            this._FrmCh_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmCh_0.Location = new System.Drawing.Point(12, 9);
            this._FrmCh_0.Name = "_FrmCh_0";
            this._FrmCh_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._FrmCh_0.Size = new System.Drawing.Size(537, 161);
            this._FrmCh_0.TabIndex = 46;
            this._FrmCh_0.TabStop = false;
            this._FrmCh_0.Text = "Ch1";
            // 
            // Logmode2_0
            // 
            this.Logmode2_0.BackColor = System.Drawing.SystemColors.Control;
            this.Logmode2_0.Cursor = System.Windows.Forms.Cursors.Default;
            this.Logmode2_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Logmode2_0.Location = new System.Drawing.Point(152, 104);
            this.Logmode2_0.Name = "Logmode2_0";
            this.Logmode2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Logmode2_0.Size = new System.Drawing.Size(57, 21);
            this.Logmode2_0.TabIndex = 39;
            this.Logmode2_0.TabStop = true;
            this.Logmode2_0.Text = "差分";
            this.Logmode2_0.UseVisualStyleBackColor = false;
            // 
            // _FrmCh_1
            // 
            this._FrmCh_1.BackColor = System.Drawing.SystemColors.Control;
            this._FrmCh_1.Controls.Add(this.Logmode2_1);
            this._FrmCh_1.Controls.Add(this.Logmode1_1);
            this._FrmCh_1.Controls.Add(this.MonBtn1);
            this._FrmCh_1.Controls.Add(this.TxtCycle1);
            this._FrmCh_1.Controls.Add(this.LogBtn1);
            this._FrmCh_1.Controls.Add(this.ListCnt1);
            this._FrmCh_1.Controls.Add(this.EtcMessage1);
            this._FrmCh_1.Controls.Add(this.SaveFileName1);
            this._FrmCh_1.Controls.Add(this._Label2_1);
            this._FrmCh_1.Controls.Add(this._Label1_1);
            this._FrmCh_1.Controls.Add(this.LblCount1);
            this._FrmCh_1.Controls.Add(this._Label5_1);
            this._FrmCh_1.Controls.Add(this.LblFifolen1);
            this._FrmCh_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmCh_1.Location = new System.Drawing.Point(12, 177);
            this._FrmCh_1.Name = "_FrmCh_1";
            this._FrmCh_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._FrmCh_1.Size = new System.Drawing.Size(537, 161);
            this._FrmCh_1.TabIndex = 47;
            this._FrmCh_1.TabStop = false;
            this._FrmCh_1.Text = "Ch2";
            // 
            // Timer2
            // 
            this.Timer2.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 515);
            this.Controls.Add(this.AllStop);
            this.Controls.Add(this.AllStart);
            this.Controls.Add(this.FileNameBtn);
            this.Controls.Add(this._FrmCh_2);
            this.Controls.Add(this._FrmCh_0);
            this.Controls.Add(this._FrmCh_1);
            this.Name = "Form1";
            this.Text = "TUSB-S03CN3 アプリケーション";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this._FrmCh_2.ResumeLayout(false);
            this._FrmCh_2.PerformLayout();
            this._FrmCh_0.ResumeLayout(false);
            this._FrmCh_0.PerformLayout();
            this._FrmCh_1.ResumeLayout(false);
            this._FrmCh_1.PerformLayout();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the three timers created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        public Form1()
		{
			InitializeComponent();
		}
        #endregion
        /// <summary>
        /// These arrays stay null until SettingInit runs, which happens only after the device opens
        /// successfully; Form1_FormClosed checks ArryLogBtn for null for this reason.
        /// </summary>
        private System.Windows.Forms.TextBox[] ArryTxtCycle;
        private System.Windows.Forms.Label[] ArryLblFifolen;
        private System.Windows.Forms.Label[] ArryEtcMessage;
        private System.Windows.Forms.Button[] ArryMonBtn;
        private System.Windows.Forms.Button[] ArryLogBtn;
        private System.Windows.Forms.RadioButton[] ArryLogmode1;
        private System.Windows.Forms.RadioButton[] ArryLogmode2;
        private System.Windows.Forms.Label[] ArryLblCount;
        private System.Windows.Forms.ListBox[] ArryListCnt;
        private System.Windows.Forms.Label[] ArrySaveFileName;
        private System.Windows.Forms.Timer[] ArryTimer;

        private void SettingInit()
        {
            ArryTxtCycle =  new System.Windows.Forms.TextBox[] { TxtCycle0, TxtCycle1, TxtCycle2 };
            ArryLblFifolen = new System.Windows.Forms.Label[] { LblFifolen0, LblFifolen1, LblFifolen2 };
            ArryEtcMessage = new System.Windows.Forms.Label[] { EtcMessage0, EtcMessage1, EtcMessage2 };
            ArryMonBtn = new System.Windows.Forms.Button[] { MonBtn0, MonBtn1, MonBtn2 };
            ArryLogBtn = new System.Windows.Forms.Button[] { LogBtn0, LogBtn1, LogBtn2 };
            ArryLogmode1 = new System.Windows.Forms.RadioButton[] { Logmode1_0, Logmode1_1, Logmode1_2 };
            ArryLogmode2 = new System.Windows.Forms.RadioButton[] { Logmode2_0, Logmode2_1, Logmode2_2 };
            ArryLblCount = new System.Windows.Forms.Label[] { LblCount0, LblCount1, LblCount2 };
            ArryListCnt = new System.Windows.Forms.ListBox[] { ListCnt0, ListCnt1, ListCnt2 };
            ArrySaveFileName = new System.Windows.Forms.Label[] { SaveFileName0, SaveFileName1, SaveFileName2 };
            ArryTimer = new System.Windows.Forms.Timer[] { Timer0, Timer1, Timer2 };

            // Tags are stored as boxed bytes; MonCmd_Click unboxes with a direct (byte) cast,
            // which works only because the boxed type is exactly byte.
            for (int i = 0; i < 3; i++)
            {
                ArryTxtCycle[i].Tag = (byte)i;
                ArryLblFifolen[i].Tag = (byte)i;
                ArryEtcMessage[i].Tag = (byte)i;
                ArryMonBtn[i].Tag = (byte)i;
                ArryLogBtn[i].Tag = (byte)i;
                ArryLogmode1[i].Tag = (byte)i;
                ArryLogmode2[i].Tag = (byte)i;
                ArryLblCount[i].Tag = (byte)i;
                ArryListCnt[i].Tag = (byte)i;
                ArrySaveFileName[i].Tag = (byte)i;
                ArryTimer[i].Tag = (byte)i;
                // Log buttons start disabled and become enabled only once FileNameBtn_Click has
                // set file names; every channel starts in accumulate mode and Wait.
                ArryLogBtn[i].Enabled = false;
                ArryLogmode1[i].Checked = true;
                CntMode[i] = CntModeVal.Wait;
            }

            // The all-channel buttons are also enabled by FileNameBtn_Click.
            this.AllStart.Enabled = false;
            this.AllStop.Enabled = false;

        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            short Ret;

            // The dialog result is not checked, so SelID is read however the dialog was closed.
            IDSelectForm idsel = new IDSelectForm();
            idsel.ShowDialog();
            DevId = idsel.SelID;
            Text += "[ID = " + DevId.ToString("d") + "]";

            try
            {
                // Any nonzero return closes the form before SettingInit runs, which leaves the
                // control arrays null.
                Ret = Tusbs03cn3.Tusbs03cn3_Device_Open(DevId);// デバイスを開く。
                if (Ret != 0)
                {
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    this.Close();
                    return;
                }

                SettingInit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Close();
                return;
            }


        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.ArryLogBtn != null)
            {
                for (byte i = 0; i < 3; i++)
                {
                    // The log button's text is the only record of which channels are logging.
                    // Those channels have their counters stopped and their files closed before the device is closed.
                    if (this.ArryLogBtn[i].Text == CS_LOG_STOP)
                    {
                        Tusbs03cn3.Tusbs03cn3_Counter_Stop(DevId, i);
                        file_w[i].Close();
                    }
                }
            }
            // Runs on every close, including when Form1_Load closed the form after a failed open.
            Tusbs03cn3.Tusbs03cn3_Device_Close(DevId);
        }

        /// <summary>
        /// A cycle of 0 starts the counter with mode 0 and no Cycle_Set call, giving Mon_FreeCount;
        /// any other cycle sets the period first and starts with mode 1. Each failure returns
        /// before the timer or captions change, so the button keeps its start caption.
        /// </summary>
        private void MonStart(byte ch, int cycle)
        {
            short Ret;
            if (cycle == 0)
            {
                Ret = Tusbs03cn3.Tusbs03cn3_Counter_Start(DevId, ch, 0); // フリーランモードでカウント開始。
                if (Ret != 0)
                {
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    return;
                }
                this.ArryTimer[ch].Enabled = true;
                CntMode[ch] = CntModeVal.Mon_FreeCount;
            }
            else
            {
                Ret = Tusbs03cn3.Tusbs03cn3_Cycle_Set(DevId, ch, cycle);// 周期設定
                if (Ret != 0)
                {
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    return;
                }
                Ret = Tusbs03cn3.Tusbs03cn3_Counter_Start(DevId, ch, 1); // 周期カウント開始
                if (Ret != 0)
                {
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    return;
                }
                this.ArryTimer[ch].Enabled = true;
                CntMode[ch] = CntModeVal.Mon_CycleCount;
            }
            this.ArryMonBtn[ch].Text = CS_MON_STOP;
            this.ArryTxtCycle[ch].Enabled = false;
            this.ArryEtcMessage[ch].Text = CS_MES_ONCOUNT;

        }

        /// <summary>
        /// The timer and mode are reset before the stop call, so the channel returns to idle and
        /// its UI resets even when the stop call reports an error.
        /// </summary>
        private void MonStop(byte ch)
        {
            this.ArryTimer[ch].Enabled = false;
            CntMode[ch] = CntModeVal.Wait;
            short Ret;

            Ret = Tusbs03cn3.Tusbs03cn3_Counter_Stop(DevId, ch); // カウンタ停止
            if (Ret != 0)
            {
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
            }

            this.ArryMonBtn[ch].Text = CS_MON_START;
            this.ArryTxtCycle[ch].Enabled = true;
            this.ArryEtcMessage[ch].Text = CS_MES_COMPCOUNT;
        }

        /// <summary>
        /// The cycle text is checked before branching, so a stop click also goes through
        /// validation; the box is disabled while counting, so it still holds the value used at
        /// start.
        /// </summary>
        private void MonCmd_Click(object sender, System.EventArgs e)
        {

            Button WkBtn = (Button)sender;
            // A direct unboxing cast that depends on SettingInit having stored a byte in Tag.
            byte ch = (byte)WkBtn.Tag;
            int cycle;

            if (Int32.TryParse(ArryTxtCycle[ch].Text, out cycle))
            {
                // Accepts 0 to 65536 inclusive; for example, "70000" and "-1" are rejected, and
                // "0" selects free-run counting in MonStart.
                if (cycle < 0 || cycle > 65536)
                {
                    MessageBox.Show(CS_ERR_CYCLE);
                    return;
                }
            }
            else
            {
                MessageBox.Show(CS_ERR_CYCLE);
                return;
            }

            if (WkBtn.Text == CS_MON_START)
            {
                MonStart(ch, cycle);
            }
            else
            {
                MonStop(ch);
            }

        }

        /// <summary>
        /// Stops any monitoring on the channel first, detected through its monitor button caption.
        /// It then clears the list and starts the counter with mode 2. Unlike MonStart, a cycle of
        /// 0 is passed straight to Cycle_Set.
        /// </summary>
        private void LogStart(byte ch, int cycle)
        {
            short Ret;

            if (this.ArryMonBtn[ch].Text == CS_MON_STOP)
            {
                MonStop(ch);
            }
            this.ArryListCnt[ch].Items.Clear();
            Ret = Tusbs03cn3.Tusbs03cn3_Cycle_Set(DevId, ch, cycle); // 周期
            if (Ret != 0)
            {
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                return;
            }

            Ret = Tusbs03cn3.Tusbs03cn3_Counter_Start(DevId, ch, 2); // 周期カウント開始。ロガーモード。
            if (Ret != 0)
            {
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                return;
            }
            this.ArryTimer[ch].Enabled = true;
            // The counter is bumped before the file opens, so a failed open still uses up a
            // number. For example, dialog path C:\log\run gives base C:\log\run_CH1, and the first
            // log becomes C:\log\run_CH1_001.dat.
            SaveFileCounter[ch]++;
            string str = SaveFileNameBase[ch] + "_" + SaveFileCounter[ch].ToString("000") + ".dat";
            try
            {
                // With append set to false, an existing file of the same name is overwritten.
                file_w[ch] = new StreamWriter(str, false, Encoding.Default);
            }
            catch (Exception ex)
            {
                // A file that cannot be opened leaves the channel idle, so its timer and counter stop.
                this.ArryTimer[ch].Enabled = false;
                Tusbs03cn3.Tusbs03cn3_Counter_Stop(DevId, ch);
                MessageBox.Show(ex.Message);
                return;
            }

            // The header is three lines: timestamp, cycle text and counting mode. The mode line
            // reflects the radio button at start, but Tim_Logger rereads the radio button for
            // every sample.
            file_w[ch].WriteLine(DateTime.Now.ToString("MMM-dd yyyy hh:mm:ss tt"));
            file_w[ch].WriteLine("周期[ms] = " + ArryTxtCycle[ch].Text);
            if (this.ArryLogmode1[ch].Checked == true)
            {
                file_w[ch].WriteLine("計数モード = 積分");
            }
            else
            {
                file_w[ch].WriteLine("計数モード = 差分");
            }

            // The label shows only the file name without its directory, built from SaveFileTitle.
            this.ArrySaveFileName[ch].Text = SaveFileTitle[ch] + "_" + SaveFileCounter[ch].ToString("000") + ".dat";
            CntMode[ch] = CntModeVal.Logger;
            this.ArryLogBtn[ch].Text = CS_LOG_STOP;
            this.ArryTxtCycle[ch].Enabled = false;
            this.ArryMonBtn[ch].Enabled = false;
            // The file name cannot change while any channel logs; LogStop re-enables it only when
            // all three log buttons show the start caption again.
            this.FileNameBtn.Enabled = false;
            // Clears any overflow highlight left by Tim_Logger from a previous run.
            this.ArryLblFifolen[ch].BackColor = System.Drawing.SystemColors.Control;
            this.ArryEtcMessage[ch].Text = CS_MES_ONLOGGING;
            // A zero start makes the first difference-mode sample equal to its raw count.
            PreCount[ch] = 0;

        }

        /// <summary>
        /// Follows the same order as MonStop, and the file is closed whether or not the stop call
        /// succeeds; file_w[ch] must have been opened by LogStart.
        /// </summary>
        private void LogStop(byte ch)
        {
            this.ArryTimer[ch].Enabled = false;
            short Ret;
            Ret = Tusbs03cn3.Tusbs03cn3_Counter_Stop(DevId, ch); // カウンタ停止
            if (Ret != 0)
            {
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
            }
            file_w[ch].Close();
            this.ArryLogBtn[ch].Text = CS_LOG_START;
            this.ArryTxtCycle[ch].Enabled = true;
            this.ArryMonBtn[ch].Enabled = true;
            // Uses non-short-circuit &, so all three captions are read; the result is the same as
            // with &&.
            if ((this.ArryLogBtn[0].Text == CS_LOG_START) & (this.ArryLogBtn[1].Text == CS_LOG_START) & (this.ArryLogBtn[2].Text == CS_LOG_START))
            {
                FileNameBtn.Enabled = true;
            }
            this.ArryEtcMessage[ch].Text = CS_MES_COMPLOGGING;
        }

        private void LogBtn_Click(object sender, System.EventArgs e)
        {
            Button WkBtn = (Button)sender;
            // Convert.ToByte accepts the boxed byte from SettingInit.
            byte ch = System.Convert.ToByte(WkBtn.Tag);
            int cycle;

            if (Int32.TryParse(ArryTxtCycle[ch].Text, out cycle))
            {
                // Uses the same 0 to 65536 range as the monitor button.
                if (cycle < 0 || cycle > 65536)
                {
                    MessageBox.Show(CS_ERR_CYCLE);
                    return;
                }
            }
            else
            {
                MessageBox.Show(CS_ERR_CYCLE);
                return;
            }

            if (WkBtn.Text == CS_LOG_START)
            {
                LogStart(ch, cycle);
            }
            else
            {
                LogStop(ch);
            }

        }

        /// <summary>
        /// Returns the part after the last backslash; for example, "C:\log\run" gives "run", and a
        /// string with no backslash is returned whole.
        /// </summary>
        private string GetFileName(string filestr)
        {
            string[] spw;
            int iwk;
            spw = filestr.Split('\\');
            iwk = spw.Length - 1; // 配列の要素数からパスなしのファイル名部分を抽出
            if (iwk >= 0)
            {
                return spw[iwk];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// All three channels derive names from the one chosen path, with suffixes _CH1 to _CH3.
        /// Counters reset to 0, so the next log of each channel is numbered 001. Cancelling leaves
        /// everything unchanged.
        /// </summary>
        private void FileNameBtn_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < 3; i++)
                {
                    SaveFileNameBase[i] = saveFileDialog1.FileName + "_CH" + (i + 1).ToString();
                    SaveFileTitle[i] = GetFileName(saveFileDialog1.FileName) + "_CH" + (i + 1).ToString();
                    SaveFileCounter[i] = 0;
                    this.ArryLogBtn[i].Enabled = true;
                }
                AllStart.Enabled = true;
                AllStop.Enabled = true;
            }
        }

        /// <summary>
        /// Channels are handled in order, and a validation failure returns at once. If channel 2's
        /// cycle text is "abc", channel 1 starts, the error shows, and channel 3 is left untouched.
        /// </summary>
        private void AllStart_Click(object sender, System.EventArgs e)
        {
            int cycle;

            for (byte i = 0; i < 3; i++)
            {
                if (this.ArryLogBtn[i].Text == CS_LOG_START)
                {
                    if (Int32.TryParse(ArryTxtCycle[i].Text, out cycle))
                    {
                        if (cycle < 0 || cycle > 65536)
                        {
                            MessageBox.Show(CS_ERR_CYCLE);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(CS_ERR_CYCLE);
                        return;
                    }

                    LogStart(i, cycle);
                }
            }

        }

        /// <summary>
        /// Stops only the channels whose log button shows the stop caption.
        /// </summary>
        private void AllStop_Click(object sender, System.EventArgs e)
        {
            for (byte i = 0; i < 3; i++)
            {
                if (this.ArryLogBtn[i].Text == CS_LOG_STOP)
                {

                    LogStop(i);
                }
            }

        }

        /// <summary>
        /// The two reads are combined with Cnt1 as the upper part: Cnt1 = 2 and Cnt2 = 5 give 2 *
        /// 65536 + 5 = 131077. A read error disables the timer but leaves CntMode and the button
        /// caption unchanged.
        /// </summary>
        private void Tim_FreeCount(byte ch)
        {
            short Ret;
            int Cnt1, Cnt2;

            Ret = Tusbs03cn3.Tusbs03cn3_Counter_Read(DevId, ch, out Cnt1, out Cnt2);// カウント数を読み出し。
            if (Ret != 0)
            {
                this.ArryTimer[ch].Enabled = false;
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                return;
            }
            // The arithmetic is done in decimal, so the multiplication cannot overflow int.
            this.ArryLblCount[ch].Text = ((decimal)Cnt2 + (decimal)Cnt1 * 65536).ToString();
        }

        private void Tim_CycleCount(byte ch)
        {
            short Ret;
            int Cnt1, Cnt2;
            byte Sts;
            // The count is read and shown only when the status byte is nonzero; otherwise the
            // displayed value stays as it was.
            Ret = Tusbs03cn3.Tusbs03cn3_Status_Read(DevId, ch, out Sts); // 計数器ステータスを読み出し。
            if (Ret != 0)
            {
                this.ArryTimer[ch].Enabled = false;
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                return;
            }
            if (Sts != 0)
            {
                Ret = Tusbs03cn3.Tusbs03cn3_Counter_Read(DevId, ch, out Cnt1, out Cnt2); // カウント数を読み出し。
                if (Ret != 0)
                {
                    this.ArryTimer[ch].Enabled = false;
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    return;
                }
                this.ArryLblCount[ch].Text = ((decimal)Cnt2 + (decimal)Cnt1 * 65536).ToString();
            }
        }

        /// <summary>
        /// Drains up to 512 buffered samples per tick. Cnt is passed by ref to Fifo_Read, and the
        /// loop uses the value it holds after the read.
        /// </summary>
        private void Tim_Logger(byte ch)
        {
            short Ret;
            short Cnt;
            int[] Cnt1 = new int[512];
            int[] Cnt2 = new int[512];

            Ret = Tusbs03cn3.Tusbs03cn3_Fifo_Cnt(DevId, ch, out Cnt);// FIFOカウント数を読み出し。
            if (Ret != 0)
            {
                this.ArryTimer[ch].Enabled = false;
                MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                return;
            }
            // A reading of 512 or more marks overflow with a colour and a message; LogStart resets
            // the colour.
            if (Cnt >= 512)
            {
                this.ArryLblFifolen[ch].BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
                this.ArryEtcMessage[ch].Text = "FIFOオーバーフロー";
            }
            // Shows the fill level as a percentage of 512: 256 gives 50% and 512 gives 100%.
            this.ArryLblFifolen[ch].Text = (Cnt / 5.12).ToString() + "%";
            if (Cnt != 0)
            {
                Ret = Tusbs03cn3.Tusbs03cn3_Fifo_Read(DevId, ch, ref Cnt, Cnt1, Cnt2);
                // FIFOバッファを読み出し。
                if (Ret != 0)
                {
                    this.ArryTimer[ch].Enabled = false;
                    MessageBox.Show(Tusbs03cn3.GetErrMessage(Ret));
                    return;
                }

                for (int i = 0; i < Cnt; i++)
                {
                    decimal temp_cnt, outwk;
                    string outstr;
                    // Combines the pair the same way as Tim_FreeCount, so each sample ranges up to
                    // 4294967295 when both parts stay below 65536.
                    temp_cnt = (decimal)Cnt2[i] + (decimal)Cnt1[i] * 65536;
                    if (this.ArryLogmode1[ch].Checked == true)
                    {
                        outstr = temp_cnt.ToString();
                    }
                    else
                    {
                        // Handles wrap-around by adding 2^32. With a previous count of 4294967290
                        // and a new count of 5, the result is 4294967296 + 5 - 4294967290 = 11.
                        if (temp_cnt < PreCount[ch])
                        {
                            outwk = 4294967296 + temp_cnt - PreCount[ch];
                        }
                        else
                        {
                            outwk = temp_cnt - PreCount[ch];
                        }
                        outstr = outwk.ToString();
                    }
                    // The previous count is updated in both modes, so switching to difference
                    // mid-log computes against the last sample.
                    PreCount[ch] = temp_cnt;
                    // The index prefix is the item count before the add, so the first entry is
                    // [00000].
                    this.ArryListCnt[ch].Items.Add("[" + ArryListCnt[ch].Items.Count.ToString("00000") + "]   " + outstr);
                    file_w[ch].WriteLine(outstr);

                    // At 32767 entries, logging stops and the method returns, so samples later in
                    // this batch are not written. The message set here replaces the one LogStop
                    // just wrote.
                    if (this.ArryListCnt[ch].Items.Count >= 32767)
                    {
                        LogStop(ch);
                        this.ArryEtcMessage[ch].Text = "取込数制限で停止";
                        this.ArryListCnt[ch].TopIndex = 32767 - 1;
                        return;
                    }
                }
                // Scrolls the list so that the newest entry is visible.
                if (this.ArryListCnt[ch].Items.Count != 0)
                    this.ArryListCnt[ch].TopIndex = this.ArryListCnt[ch].Items.Count - 1;
            }
        }
        #region Timer_Tick
        /// <summary>
        /// All three timers share this handler, and the channel comes from the timer's Tag. The
        /// mode set by the start and stop routines decides which poll runs.
        /// </summary>
        private void Timer_Tick(Object sender, EventArgs e)
        {
            Timer WkTim = (Timer)sender;
            byte ch = System.Convert.ToByte(WkTim.Tag);

            switch (CntMode[ch])
            {
                case CntModeVal.Wait:
                    // Idle channels turn their own timer off, so a stray tick does nothing
                    // further.
                    this.ArryTimer[ch].Enabled = false;
                    break;
                case CntModeVal.Mon_FreeCount:
                    Tim_FreeCount(ch);
                    break;
                case CntModeVal.Mon_CycleCount:
                    Tim_CycleCount(ch);
                    break;
                case CntModeVal.Logger:
                    Tim_Logger(ch);
                    break;
            }
        }
        #endregion
        #region インスタンス変数
        /// <summary>
        /// components is created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.RadioButton Logmode2_1;
        public System.Windows.Forms.RadioButton Logmode1_1;
        public System.Windows.Forms.Button MonBtn1;
        public System.Windows.Forms.TextBox TxtCycle1;
        public System.Windows.Forms.Button MonBtn0;
        public System.Windows.Forms.Button LogBtn1;
        public System.Windows.Forms.ListBox ListCnt1;
        public System.Windows.Forms.Label EtcMessage1;
        public System.Windows.Forms.Label _Label2_0;
        public System.Windows.Forms.Label SaveFileName1;
        public System.Windows.Forms.TextBox TxtCycle0;
        public System.Windows.Forms.ListBox ListCnt0;
        public System.Windows.Forms.Button LogBtn0;
        public System.Windows.Forms.Label EtcMessage0;
        public System.Windows.Forms.Label _Label2_1;
        public System.Windows.Forms.Label SaveFileName0;
        public System.Windows.Forms.Label LblCount0;
        public System.Windows.Forms.Label _Label1_1;
        public System.Windows.Forms.Label LblCount1;
        public System.Windows.Forms.Label _Label1_0;
        public System.Windows.Forms.Label LblFifolen0;
        public System.Windows.Forms.Timer Timer0;
        public System.Windows.Forms.Label _Label5_0;
        public System.Windows.Forms.RadioButton Logmode2_2;
        public System.Windows.Forms.RadioButton Logmode1_2;
        public System.Windows.Forms.Button MonBtn2;
        public System.Windows.Forms.TextBox TxtCycle2;
        public System.Windows.Forms.Button LogBtn2;
        public System.Windows.Forms.ListBox ListCnt2;
        public System.Windows.Forms.RadioButton Logmode1_0;
        public System.Windows.Forms.Label EtcMessage2;
        public System.Windows.Forms.Button AllStop;
        public System.Windows.Forms.Label SaveFileName2;
        public System.Windows.Forms.Button AllStart;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        public System.Windows.Forms.Button FileNameBtn;
        public System.Windows.Forms.GroupBox _FrmCh_2;
        public System.Windows.Forms.Label _Label2_2;
        public System.Windows.Forms.Label _Label1_2;
        public System.Windows.Forms.Label _Label5_2;
        public System.Windows.Forms.Label LblFifolen2;
        public System.Windows.Forms.Label _Label7_2;
        public System.Windows.Forms.Label LblCount2;
        public System.Windows.Forms.Label _Label5_1;
        public System.Windows.Forms.Label LblFifolen1;
        public System.Windows.Forms.Timer Timer1;
        public System.Windows.Forms.GroupBox _FrmCh_0;
        public System.Windows.Forms.RadioButton Logmode2_0;
        public System.Windows.Forms.GroupBox _FrmCh_1;
        public System.Windows.Forms.Timer Timer2;
        #endregion
    }
}
