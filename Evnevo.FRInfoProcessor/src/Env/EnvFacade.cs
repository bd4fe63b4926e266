/*
 * Process-wide singleton that holds the internal environment and the module configuration.
 * InitialLoad must be called before InterEnv or ModConf are read, since both stay null until then.
 * Calling InitialLoad again replaces both with new instances.
 */
namespace Evnevo.FRInfoProcessor.Env
{
    /// <summary>
    /// 環境定義Facade
    /// </summary>
    internal class EnvFacade
    {
        /// <summary>
        /// スレッド排他ロック用ハンドル
        /// </summary>
        private static readonly object _lockHandle = new object();

        /// <summary>
        /// インスタンス
        /// </summary>
        private static volatile EnvFacade _instance;

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private EnvFacade() { }


        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static EnvFacade Inst
        {
            get
            {
                // Double-checked locking: the first test skips the lock once the instance exists,
                // and the test inside the lock stops two threads that both saw null from each
                // creating an instance. Volatile makes the published instance visible to other
                // threads.
                if (_instance == null)
                {
                    lock (_lockHandle)
                    {
                        if (_instance == null)
                        {
                            _instance = new EnvFacade();
                        }
                    }
                }

                return _instance;
            }
        }


        /// <summary>
        /// 内部環境定義
        /// </summary>
        public InternalEnv InterEnv { get; private set; }

        /// <summary>
        /// モジュールコンフィグ定義
        /// </summary>
        public ModuleConfig ModConf { get; private set; }

        /// <summary>
        /// 初期読込
        /// </summary>
        /// <param name="productSymbol">実行プロダクト</param>
        public void InitialLoad(string productSymbol)
        {
            // インスタンス準備
            this.InterEnv = new InternalEnv();

            // Replace changes every occurrence, so "AccMesPro" becomes "AccMedPro". SetupSerial
            // then uses this rewritten symbol as its registry key.
            this.InterEnv.ProductSymbol = productSymbol.Contains("AccMes")
                ? productSymbol.Replace("AccMes", "AccMed") : productSymbol;

            // シリアルを取得
            this.InterEnv.SetupSerial(this.InterEnv.ProductSymbol);

            this.ModConf = new ModuleConfig();
            this.ModConf.Load("FRInfoProcessor.config");
        }
    }
}
