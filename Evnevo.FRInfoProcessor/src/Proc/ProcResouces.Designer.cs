namespace Evnevo.FRInfoProcessor.Proc {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスが
    // ResGen または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProcResouces {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProcResouces() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evnevo.FRInfoProcessor.Proc.ProcResouces", typeof(ProcResouces).Assembly);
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
        ///   idフォーマットの拡張科目プリフィックス の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExtPrefix {
            get {
                return ResourceManager.GetString("ExtPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   拡張科目プリフィックス の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExtXmlPrefix {
            get {
                return ResourceManager.GetString("ExtXmlPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   国内仕様書ラベルリンクベースファイル最終 の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string LblFNLast {
            get {
                return ResourceManager.GetString("LblFNLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   国内仕様書プレゼンテーションファイル最終 の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string PreFNLast {
            get {
                return ResourceManager.GetString("PreFNLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インスタンスファイル最終 の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string XbrlFNLast {
            get {
                return ResourceManager.GetString("XbrlFNLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   XBRL拡張分スキーマファイル最終 の型286 のローカライズされた文字列を検索します。
        /// </summary>
        internal static string XsdFNLast {
            get {
                return ResourceManager.GetString("XsdFNLast", resourceCulture);
            }
        }
    }
}
