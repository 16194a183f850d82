using System;

namespace Ixrinex.Gps {

    /// <summary>
    /// SerialPortのイベントハンドラ格納クラス
    /// </summary>
    public class SerialPortEventArgs : EventArgs {
        /// <summary>
        /// 受信データ
        /// </summary>
        public string Data;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SerialPortEventArgs(string data) {
            // Stores the reference as given with no null check or copy; Data is a public field, so
            // any listener can overwrite it.
            Data = data;
        }

    }

    /// <summary>
    /// SerialPortのイベントハンドラ
    /// </summary>
    public delegate void SerialPortEventHandler(object sender, SerialPortEventArgs e);
}
