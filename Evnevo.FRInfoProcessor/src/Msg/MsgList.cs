/*
 * Fixed table of message settings, built once in the static constructor and searched by name. Each
 * entry's name comes from nameof on the matching MsgResources property. The same string therefore
 * works both here and as the ResourceManager.GetString key in MsgFacade.DispMsg. Normal messages
 * use codes 4001 to 4004 with display type 0. Error messages use codes 4500 to 4508 with display
 * type -1 and an exclamation icon.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Evnevo.FRInfoProcessor.Msg {
    internal static class MsgList {
        private static List<MsgInfo> _list { get; }
        /// <summary>
        /// Read-only view that wraps _list itself rather than a copy, so it exposes the same
        /// entries that Get searches.
        /// </summary>
        public static ReadOnlyCollection<MsgInfo> _collection { get; private set; }
        /// <summary>
        /// Linear search that returns the first entry whose Name equals name exactly (ordinal,
        /// case-sensitive). It returns null when nothing matches, including for a null name.
        /// </summary>
        public static MsgInfo Get(string name) {
            foreach (var msg in _list) {
                if (msg.Name.Equals(name)) return msg;
            }
            return null;
        }
        /// <summary>
        /// メッセージ情報の一覧を初期化する。
        /// </summary>
        static MsgList() {
            // Entry order matters only if two entries share a name, since Get returns the first
            // match.
            _list = new List<MsgInfo>() {
                new MsgInfo(name: nameof(MsgResources.NMLMSG_FRIP_SOKYUFOUND)              , code: 4001, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONINFORMATION)    , linkyn: false, iddisptype: 0),
                new MsgInfo(name: nameof(MsgResources.NMLMSG_FRIP_OUTXBRLOK)               , code: 4002, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONINFORMATION)    , linkyn: false, iddisptype: 0),
                new MsgInfo(name: nameof(MsgResources.NMLMSG_FRIP_CREATEFOLDER)            , code: 4003, style: (int)(MsgStyle.MB_OKCANCEL | MsgStyle.MB_ICONQUESTION) , linkyn: false, iddisptype: 0),
                new MsgInfo(name: nameof(MsgResources.NMLMSG_FRIP_SAMEFILE_EXIST)          , code: 4004, style: (int)(MsgStyle.MB_OKCANCEL | MsgStyle.MB_ICONQUESTION) , linkyn: false, iddisptype: 0),

                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_NOTKSKAMOKULINKED)       , code: 4500, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_LOADERR)                 , code: 4501, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_OUTXBRLERR)              , code: 4502, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_NOSEL)                   , code: 4503, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_OUTPATHNULL)             , code: 4504, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_PATHSTRING)              , code: 4505, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_FOLDERPATH_OVER)         , code: 4506, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_CREATEFOLDERERR)         , code: 4507, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
                new MsgInfo(name: nameof(MsgResources.ERRMSG_FRIP_BADCARACTER)             , code: 4508, style: (int)(MsgStyle.MB_OK | MsgStyle.MB_ICONEXCLAMATION)    , linkyn: false, iddisptype: -1),
            };
            // Wraps the finished list once; the list is not modified after this point.
            _collection = new ReadOnlyCollection<MsgInfo>(_list);
        }
    }
}
