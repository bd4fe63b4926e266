/*
 * Builds an FRIPBaseInfo from Name=Value command-line arguments, copies it into unmanaged memory
 * inside a MSG, and hands that to a started CTask, then waits for Enter before ending the task.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Evnevo.FRInfoProcessor;

namespace Evnevo.EV1
{
    /// <summary>
    /// 起動処理
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 引数（項目名=値）から基本情報を作り、CTask のキューに積んで処理させる。
        /// Enter で終了する。
        /// </summary>
        static void Main(string[] args)
        {
            // Held as object so every FieldInfo.SetValue call changes this one instance, even if
            // FRIPBaseInfo is a value type.
            object info = new FRIPBaseInfo();
            foreach (string arg in args)
            {
                int pos = arg.IndexOf('=');
                // If the argument has no '=' or starts with one, no field is looked up, so the run
                // stops at the first such argument. Field names must match exactly, for example
                // PeriodNum=10.
                FieldInfo field = 0 < pos ? typeof(FRIPBaseInfo).GetField(arg.Substring(0, pos)) : null;
                if (field == null)
                {
                    Console.WriteLine($"不明な引数です: {arg}");
                    return;
                }
                field.SetValue(info, Convert.ChangeType(arg.Substring(pos + 1), field.FieldType));
            }

            MSG msg = new MSG();
            msg.data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FRIPBaseInfo)));
            Marshal.StructureToPtr(info, msg.data, false);

            CTask task = new CTask();
            task.Start();
            task.AddTask(msg);

            // End は次のループ確認で止まるだけで、キューに残ったものは捨てられるので処理後に呼ぶ
            Console.ReadLine();
            task.End();
        }
    }
}
