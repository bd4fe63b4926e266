/*
 * Settings for one message: its lookup name, message code, MB_* Style bits for buttons, icon and
 * default button, and the LinkYN and IdDispType values passed to LinkMsg.
 */
namespace Evnevo.FRInfoProcessor.Msg {
    internal class MsgInfo {
        public string Name { get; set; }
        public int Code { get; set; }
        public int Style { get; set; }
        public bool LinkYN { get; set; }
        public int IdDispType { get; set; }
        public MsgInfo(string name, int code, int style, bool linkyn, int iddisptype) {
            Name = name;
            Code = code;
            Style = style;
            LinkYN = linkyn;
            IdDispType = iddisptype;
        }
    }
}
