/*
 * Loads the appSettings of a named .config file found beside the executing assembly and turns
 * known keys into properties. Load locates and opens the file through GetConfig, then lower-cases
 * every key and passes each pair to ParseConfig, which recognises only outlog, for OutLog. A
 * _loaded flag makes later calls do nothing unless force is set.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Evnevo.FRInfoProcessor.Env
{
    /// <summary>
    /// FRInfoProcessor.config ファイルの情報を読み込む
    /// </summary>
    internal class ModuleConfig
    {
        #region 内部変数

        /// <summary>
        /// 読み込みを実施済みか
        /// </summary>
        private bool _loaded;

        #endregion

        #region privateメソッド

        /// <summary>
        /// 対象の Configuration オジェクトを取得します。
        /// appName.config 等の外部ファイルから取得します
        /// </summary>
        /// <param name="assembly">アセンブリオブジェクト</param>
        /// <param name="fileName">.config ファイル名</param>
        /// <returns>Configuration オブジェクト（ファイルが存在しないときは null）</returns>
        private Configuration GetConfig(Assembly assembly, string fileName)
        {
            // The path is built from the assembly's own directory, not from the working directory.
            var location = Path.Combine(Path.GetDirectoryName(assembly.Location), fileName);

            // AppName.config 等のファイルが存在しなかったら終わり
            if (!File.Exists(location))
            {
                return null;
            }

            // .config ファイルから読み込む
            var configMap = new ExeConfigurationFileMap
            {
                ExeConfigFilename = location
            };

            return ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// .configの情報をパースして設定する
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        protected void ParseConfig(string key, string value)
        {
            // Keys arrive lower-cased from Load, so OutLog, OUTLOG and outlog all match; any other
            // key is ignored.
            switch (key)
            {
                case "outlog":
                    {
                        // bool.Parse accepts only true or false, ignoring case and surrounding
                        // whitespace. Any other value throws a FormatException out of Load.
                        this.OutLog = bool.Parse(value);
                        break;
                    }
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ログ出力有無
        /// </summary>
        public bool OutLog { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ModuleConfig()
        {
            // Without a file or an outlog key, OutLog stays false.
            this.OutLog = false;
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// Assemblyの情報を読み込む
        /// </summary>
        /// <param name="fileName">.config ファイル名</param>
        /// <param name="force">強制的に再読み込みする</param>
        public void Load(string fileName, bool force = false)
        {
            if (!_loaded || force)
            {
                var configuration = GetConfig(Assembly.GetExecutingAssembly(), fileName);
                if (configuration != null)
                {
                    var appSection = configuration.AppSettings;
                    if (appSection != null)
                    {
                        foreach (var key in appSection.Settings.AllKeys)
                        {
                            ParseConfig(key.ToLowerInvariant(), appSection.Settings[key].Value);
                        }
                    }
                }
            }

            // The flag is set even when the file is missing, so a later call without force will
            // not look for the file again.
            _loaded = true;
        }

        #endregion
    }
}
