/*
 * Message box style values: button sets take the low values, icons take multiples of 16, and
 * default-button choices take multiples of 256, so one value from each group can be summed into
 * one style.
 */
namespace Evnevo.FRInfoProcessor.Msg
{
    /// <summary> メッセージボックスのスタイル </summary>
    internal enum MsgStyle
    {
        MB_OK = 0,
        MB_OKCANCEL = 1,
        MB_ABORTRETRYIGNORE = 2,
        MB_YESNOCANCEL = 3,
        MB_YESNO = 4,
        MB_RETRYCANCEL = 5,
        MB_CANCELTRYCONTINUE = 6,
        MB_ICONERROR = 16,
        MB_ICONQUESTION = 32,
        MB_ICONEXCLAMATION = 48,
        MB_ICONINFORMATION = 64,
        MB_DEFBUTTON2 = 256,
        MB_DEFBUTTON3 = 512,
        MB_DEFBUTTON4 = 768,
    }
}
