/*
 * Starts the Windows Forms application: it hooks assembly resolution to a dll subfolder, sets the
 * UI culture to en-US and runs Form1 on the STA main thread.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace RENMEMEX
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {

            // 直接从 dll 目录加载依赖程序集
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // The handler runs only after normal probing fails. A request for an assembly
                // named Foo, with any version or culture, is tried as BaseDirectory\dll\Foo.dll.
                // Returning null lets the load fail as it would without the hook.
                var assemblyName = new AssemblyName(args.Name).Name;
                var dllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                          "dll", $"{assemblyName}.dll");

                if (File.Exists(dllPath))
                {
                    return Assembly.LoadFrom(dllPath);
                }

                return null;
            };

            // 设置当前线程的 UI 文化
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());

        }
    }
}
