/*
 * Checks MsgFacade.DispMsg against the text, buttons, icon and default button captured from real
 * message boxes. It also checks that every message and resource name resolves to non-empty text.
 */
using System;
using System.Linq;
using System.Reflection;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Msg;
using Xunit;

namespace Evnevo.Tests
{
    public class MsgFacadeTests
    {
        [Fact]
        public void DispMsg_ShowsEachMessageInItsStyle()
        {
            EnvFacade.Inst.InitialLoad("TMsg");
            var driver = new DialogDriver().Box("Cancel").Box("OK").Box("OK").Start();
            // The box is answered with Cancel, so the returned 2 is DialogResult.Cancel.
            int question = MsgFacade.DispMsg(IntPtr.Zero, "NMLMSG_FRIP_SAMEFILE_EXIST");
            // The extra argument fills the placeholder at the start of the warning text.
            MsgFacade.DispMsg(IntPtr.Zero, "ERRMSG_FRIP_BADCARACTER", "事業所名");
            MsgFacade.DispMsg(IntPtr.Zero, "ERRMSG_FRIP_UNKNOWN");
            driver.Dispose();

            Assert.Equal(2, question);
            Assert.Equal(new[]
            {
                "出力先に同じ名前のファイルが存在します。\n上書きしてよろしいですか？|OKCancel|Question|Button1",
                "事業所名に使用できない文字が含まれています。|OK|Warning|Button1",
                "エラーが発生しました。(4000)|OK|Error|Button1",
            }, driver.Messages);
        }

        [Fact]
        public void EveryResourceNameResolves()
        {
            // MsgList._collection is read directly, and each Name must be a key in MsgResources.
            foreach (MsgInfo info in MsgList._collection)
            {
                Assert.False(string.IsNullOrEmpty(MsgResources.ResourceManager.GetString(info.Name)), info.Name);
            }
            foreach (string cls in new[] { "Log.LogResources", "Data.DataResources", "Proc.ProcResouces" })
            {
                Type type = typeof(MsgList).Assembly.GetType("Evnevo.FRInfoProcessor." + cls);
                // The resource classes expose their strings as static non-public properties.
                // Reflecting over all of them catches any key whose text is empty or missing.
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)))
                {
                    Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), cls + "." + p.Name);
                }
            }
        }
    }
}
