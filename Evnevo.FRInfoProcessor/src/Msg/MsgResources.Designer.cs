namespace Evnevo.FRInfoProcessor.Msg {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MsgResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MsgResources() {
        }

        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evnevo.FRInfoProcessor.Msg.MsgResources", typeof(MsgResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_BADCARACTER {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_BADCARACTER", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_CREATEFOLDERERR {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_CREATEFOLDERERR", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_FOLDERPATH_OVER {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_FOLDERPATH_OVER", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_LOADERR {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_LOADERR", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_NOSEL {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_NOSEL", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_OUTXBRLERR {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_OUTXBRLERR", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_NOTKSKAMOKULINKED {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_NOTKSKAMOKULINKED", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_OUTPATHNULL {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_OUTPATHNULL", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERRMSG_FRIP_PATHSTRING {
            get {
                return ResourceManager.GetString("ERRMSG_FRIP_PATHSTRING", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string NMLMSG_FRIP_CREATEFOLDER {
            get {
                return ResourceManager.GetString("NMLMSG_FRIP_CREATEFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string NMLMSG_FRIP_OUTXBRLOK {
            get {
                return ResourceManager.GetString("NMLMSG_FRIP_OUTXBRLOK", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string NMLMSG_FRIP_SAMEFILE_EXIST {
            get {
                return ResourceManager.GetString("NMLMSG_FRIP_SAMEFILE_EXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string NMLMSG_FRIP_SOKYUFOUND {
            get {
                return ResourceManager.GetString("NMLMSG_FRIP_SOKYUFOUND", resourceCulture);
            }
        }
    }
}
