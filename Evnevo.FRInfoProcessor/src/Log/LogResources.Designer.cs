namespace Evnevo.FRInfoProcessor.Log {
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
    internal class LogResources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LogResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evnevo.FRInfoProcessor.Log.LogResources", typeof(LogResources).Assembly);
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
        ///   企業情報を受け付けました。(製品:{0} 会社名:{1}) に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string BaseInfoAccept {
            get {
                return ResourceManager.GetString("BaseInfoAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   モジュール初期化 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ModuleInit {
            get {
                return ResourceManager.GetString("ModuleInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}が完了しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationCompleted {
            get {
                return ResourceManager.GetString("OperationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   例外が発生しました。{0} に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationCompletedWithError {
            get {
                return ResourceManager.GetString("OperationCompletedWithError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} が失敗しました。(結果コード:{1}) に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationFailed {
            get {
                return ResourceManager.GetString("OperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} が失敗しました。(結果コード:{1}) {2} に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationFailedMsg {
            get {
                return ResourceManager.GetString("OperationFailedMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FRInfoProcessor 初期化完了 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Trace1 {
            get {
                return ResourceManager.GetString("Trace1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FRInfoProcessor ダイアログ表示開始 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Trace2 {
            get {
                return ResourceManager.GetString("Trace2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FRInfoProcessor ダイアログ表示終了 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Trace3 {
            get {
                return ResourceManager.GetString("Trace3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力ボタン押下 (貸借対照表:{0} 損益計算書:{1} 製造原価報告書:{2} 株主資本等変動計算書:{3}) に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Trace4 {
            get {
                return ResourceManager.GetString("Trace4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力対象の選択をキャンセル に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Trace5 {
            get {
                return ResourceManager.GetString("Trace5", resourceCulture);
            }
        }
    }
}
