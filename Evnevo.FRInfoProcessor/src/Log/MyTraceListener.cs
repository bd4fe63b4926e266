/*
 * Trace listener that writes text to a UTF-8 log file and also passes each WriteLine message to
 * CLogFacade for the external log module. EnsureTextWriter opens the file lazily on the first
 * write. It also rotates the file to a ".old" copy once it passes 10 MiB, and picks a randomised
 * name if the target file is held open elsewhere. All stream access is serialised on _lockObj,
 * which is why IsThreadSafe reports true and TraceSource adds no lock of its own.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
namespace Evnevo.FRInfoProcessor.Log {
    /// <summary>
    /// ファイルと外部のログ出力モジュールにトレースを出力するリスナー。
    /// </summary>
    public class MyTraceListener : TraceListener {
        #region Private Field

        /// <summary>
        /// Null until the first write, and null again after Close or rotation; EnsureTextWriter
        /// reopens it.
        /// </summary>
        private StreamWriter _stream;
        /// <summary>
        /// Underlying stream of _stream; its Length decides when the file is rotated.
        /// </summary>
        private Stream _baseStream;

        private string _filePath;
        private bool _autoFlush;
        
        private bool _disposed;

        private readonly object _lockObj = new object();

        /// <summary>
        /// 10 MiB (10 × 1024 × 1024 bytes). A file longer than this is rotated before the next
        /// write.
        /// </summary>
        private readonly long _maxSize = 10485760L;

        private readonly int _bufferSize = 1024 * 4;

        #endregion Private Field

        #region Constructors

        public MyTraceListener(string fileName) {
            if (Path.IsPathRooted(fileName)) {
                _filePath = fileName;
            } else {
                // Relative names resolve against the directory of the executing assembly, not the
                // current working directory.
                var directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                _filePath = Path.Combine(directory, fileName);
            }
        }

        #endregion Constructors
        
        #region Public Property
        public string FilePath {
            get { return _filePath; }
        }
        public override bool IsThreadSafe {
            get { return true; }
        }
        public bool AutoFlush {
            get {
                return _autoFlush;
            }
            set {
                lock (_lockObj) {
                    if (_stream != null) {
                        // Applied to an already open writer as well; a writer opened later copies
                        // the stored value.
                        _stream.AutoFlush = value;
                    }

                    _autoFlush = value;
                }
            }
        }

        #endregion Public Property

        #region TraceListener Method

        public override void Write(string message) {
            lock (_lockObj) {
                if (EnsureTextWriter()) {
                    if (NeedIndent) {
                        WriteIndent();
                    }
                    
                    _stream.Write(message);
                }
            }
        }

        public override void WriteLine(string message) {
            // Write takes the lock itself. The forward to CLogFacade runs after that lock is
            // released, so the external call does not hold up other writers.
            Write($"{message + Environment.NewLine}");
            NeedIndent = true;
            CLogFacade.Inst.AddTraceLog(message);
        }

        public override void Close() {
            lock (_lockObj) {
                _stream?.Close();

                _stream = null;
                _baseStream = null;
            }
        }

        public override void Flush() {
            lock (_lockObj) {
                _stream?.Flush();
            }
        }

        protected override void Dispose(bool disposing) {
            if (!_disposed) {
                if (disposing) {
                    _stream?.Dispose();

                    _stream = null;
                    _baseStream = null;
                }

                _disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion TraceListener Method

        #region Private Method
        private bool EnsureTextWriter() {
            if (string.IsNullOrEmpty(FilePath)) {
                return false;
            }

            // Rotation: close the writer, delete any previous .old file and rename the current
            // file to .old, so at most one older file is kept. The block below then opens a fresh
            // file.
            if (_stream != null && _baseStream.Length > _maxSize) {
                Close();

                File.Delete(_filePath + ".old");
                File.Move(_filePath, _filePath + ".old");
            }

            if (_stream == null) {
                CreateDirectoryIfNotExists(Path.GetDirectoryName(_filePath));
                // If the file exists but cannot be opened exclusively, a new name is used:
                // trace.log becomes "trace_" plus a random file name plus ".log". _filePath keeps
                // the new name for later writes and rotation.
                if (File.Exists(_filePath) && CanOpen(_filePath) == false) {
                    _filePath = Path.Combine(Path.GetDirectoryName(_filePath), Path.GetFileNameWithoutExtension(_filePath) + "_" + Path.GetRandomFileName() + Path.GetExtension(_filePath));
                }
                // append is false, so any existing file at this path is overwritten from the
                // start.
                var stream = new StreamWriter(_filePath, false, Encoding.UTF8, _bufferSize);
                stream.AutoFlush = AutoFlush;
                _stream = stream;
                _baseStream = stream.BaseStream;
            }

            return true;
        }

        private bool CreateDirectoryIfNotExists(string dirpath) {
            if (Directory.Exists(dirpath) == false) {
                Directory.CreateDirectory(dirpath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opening with FileShare.None fails while any other handle is open on the file. The probe
        /// handle is closed at once.
        /// </summary>
        private bool CanOpen(string path) {
            FileStream fileStream = null;
            try {
                fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            } catch {
                return false;
            } finally {
                if (fileStream != null) {
                    fileStream.Close();
                }
            }

            return true;
        }
        #endregion Private Method
    }
}
