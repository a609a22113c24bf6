// DIGA 録画機と EPG サイトの代替サーバーの起動: DigaStub.exe <port> [dataFile]
// Enter / EOF / Ctrl+C で終了する。標準入力が端末でない (バックグラウンド起動など) ときは終了させられるまで動き続ける。
using System;
using System.IO;
using System.Threading;

namespace DigaStub
{
    /// <summary>
    /// Runs DigaServer on the given port until the quit event is set; a bad port returns 1.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("使い方: DigaStub.exe <port> [dataFile]");
                return 1;
            }
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "diga.xml");
            using (DigaServer.Start(port, file))
            {
                Console.WriteLine("http://127.0.0.1:{0}/", port);
                var quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                if (!Console.IsInputRedirected)
                    new Thread(() => { Console.ReadLine(); quit.Set(); }) { IsBackground = true }.Start();
                quit.WaitOne();
            }
            return 0;
        }
    }
}
