/*
 * Binds, through P/Invoke with the cdecl convention, the functions of the native TUSBSCN3.DLL that
 * open and close a device by its Int16 id and, per byte channel, set a cycle, start and stop a
 * counter, and read status, the counter value as high and low ints, and buffered FIFO data into
 * caller-supplied arrays. Every binding except the close returns an Int16 code, which
 * GetErrMessage maps to a Japanese message.
 */
using System;
using System.Runtime.InteropServices;

class Tusbs03cn3
{
	// デバイスのオープン
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Device_Open(Int16 id);

	// デバイスのクローズ
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static void Tusbs03cn3_Device_Close(Int16 id);
		
	// サイクルのセット
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Cycle_Set(Int16 id, byte ch, int Time);		
				
	// スタート
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Counter_Start(Int16 id, byte ch, byte Mode);		
				
	// ストップ
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Counter_Stop(Int16 id, byte ch);		
				
	// TS03CNステータス読み込み
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Status_Read(Int16 id, byte ch, out byte UpdateChk);		

	// TS03CNカウンタ値読み込み
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Counter_Read(Int16 id, byte ch, out int DataH, out int DataL);		

	// TS03CNの内蔵のデータ数を得る
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Fifo_Cnt(Int16 id, byte ch, out Int16 Cnt);
	
	// TS03CNの内蔵のデータを読み込む
	[DllImport("TUSBSCN3.DLL", CallingConvention=CallingConvention.Cdecl)]
	public extern static Int16 Tusbs03cn3_Fifo_Read(Int16 id, byte ch, ref Int16 Leng
													, [Out]int[] DataH, [Out]int[] DataL);
	/*
	 * RetCodeのエラーメッセージを返す
	 */
	public static string GetErrMessage(Int16 retcode)
	{
		// Codes 0 through 9 each have their own message, with 0 meaning success; for example a
		// return of 9 yields the USB communication error text.
		switch(retcode)
		{
			case 0 :  return "正常終了しました";
			case 1 :  return "ID番号が不正です";
			case 2 :  return "ドライバがインストールされていません";
			case 3 :  return "すでにデバイスはオープンされています";
			case 4 :  return "接続されている台数が多すぎます";
			case 5 :  return "オープンできませんでした";
			case 6 :  return "デバイスがみつかりません";
			case 7 :  return "オープンされていません";
			case 8 :  return "パラメータエラー";
			case 9 :  return "USB通信エラーです";
			// Any other value, such as 10 or a negative code, falls through to the unknown-error
			// message.
			default:  return "不明なエラーです";
		}
	}


}
