/*
 * Runs a queue of renames inside one folder on a background task, while the window shows progress,
 * a running log and error prompts. The constructor switches the process working directory to that
 * folder, because RenameWork builds relative paths. Window_Loaded starts Rename, which drains the
 * queue through RenameWork and then writes the log to a file via LogSaver. The shared InProgress
 * field links the UI thread and the worker: closing the window sets Pause while asking, then Stop
 * or back to Proper, and the worker loop sleeps or exits to match. Folder-versus-file differences
 * come from RenameFactorPack's delegates, and the worker reaches the UI only through the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRIVAVIK.Parameters;
using BRIVAVIK.Parameters.Kind;

namespace BRIVAVIK
{
    /// <summary>
    /// RenameWindow.xaml の相互作用ロジック
    /// </summary>

    internal partial class RenameWindow : Window
    {
        /// <summary>
        /// Proper is the first member, so InProgress starts as Proper; Complete is set only once
        /// the queue drains, and after that closing no longer asks.
        /// </summary>
        private enum ProgressStatus { Proper, Pause, Stop, Complete }
        /// <summary>
        /// Markers placed between the parts of each log entry, which for example reads "a.txt =&gt;
        /// b.txt ... 済".
        /// </summary>
        private const string prefixWarn = "/// ";
        private const string conjTask = " => ";
        private const string conjFlow = " -> ";
        private const string conjProper = " ... ";
        private const string conjError = " *** ";
        private const string conjIs = " = ";
        private const byte LineLength = 64;
        private ProgressStatus InProgress;
        /// <summary>
        /// Shared with the worker task, which dequeues and may re-enqueue, while LogWriter reads
        /// Count on the UI thread.
        /// </summary>
        private readonly Queue<RenamePack> Operates;
        private readonly RenameFactorPack RenameAid;

        /// <summary>
        /// SetCurrentDirectory changes the working directory for the whole process, and
        /// RenameWork's relative paths and Exists checks depend on it staying put until the run
        /// ends.
        /// </summary>
        internal RenameWindow(string directoryPath, Kinds kind, Queue<RenamePack> tasks)
        {
            InitializeComponent();
            // 指定されたフォルダに移動
            Directory.SetCurrentDirectory(directoryPath);
            // 操作対象の一覧を取得
            Operates = tasks;
            // 操作中の表示欄を初期化
            Inventory.Text = $"残り：{Operates.Count}";
            // 操作状況確認用の進捗バーの目盛数を設定
            Progress.Maximum = Operates.Count;
            // 操作でフォルダとファイルで区別が必要な要素を設定
            RenameAid = new(kind);
        }

        /// <summary>
        /// 改名ウィンドウが読み込まれたとき：登録された内容に従って、ファイル名の変更を行う。
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ファイル名の変更を行う
            _ = Rename();
        }

        /// <summary>
        /// 改名ウィンドウが閉じられるとき：通常の状態のとき、改名作業の中断の是非を問う。
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // 通常時
            if (InProgress == ProgressStatus.Proper)
            {
                // Pausing first makes the worker loop sleep instead of dequeuing while the
                // question is on screen.
                InProgress = ProgressStatus.Pause;
                if (MessageBox.Show("改名作業を中断しますか？", Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    InProgress = ProgressStatus.Stop;
                }
                else
                {
                    // A run that ended while the dialog was open keeps its state.
                    if (InProgress == ProgressStatus.Pause)
                    {
                        InProgress = ProgressStatus.Proper;
                    }
                    // Cancelling keeps the window open; when InProgress is not Proper (complete,
                    // stopped or already paused), this handler lets the close go ahead without
                    // asking.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 登録された内容に従って、ファイル名の変更を行う。
        /// </summary>
        private async Task Rename()
        {
            // 始点
            DateTime time = DateTime.Now;

            // 足跡領域に記録する
            Log.Text = $"[[[ {ASF_WPF.My.Application.Info.Title} ]]] Ver.{ASF_WPF.My.Application.Info.Version}{Environment.NewLine}";
            Log.AppendText(SeparateLine('=', LineLength));
            Log.AppendText($"場所{conjIs}{Directory.GetCurrentDirectory()}{Environment.NewLine}");
            Log.AppendText($"種別{conjIs}{RenameAid.KindsName}{Environment.NewLine}");
            Log.AppendText($"日時{conjIs}{time}{Environment.NewLine}{SeparateLine('-', LineLength)}");

            // 「改名」動作をタスク化
            await Task.Run(() =>
            {
                // 停止要求があるかリストが空になるまで繰り返す
                while (InProgress != ProgressStatus.Stop && Operates.Count != 0)
                {
                    // 動作状態を確認しながら動作・待機を切替
                    switch (InProgress)
                    {
                        // 通常時：キューの先頭を取得しファイル名の変更を実施
                        case ProgressStatus.Proper:
                            // Dequeue runs on the worker thread; RenameWork may add items back, so
                            // the loop can run more times than the initial count.
                            RenameWork(Operates.Dequeue());
                            break;

                        // 停止時：待機
                        case ProgressStatus.Pause:
                            // Polls every 500 ms until the close dialog sets Proper again or sets
                            // Stop.
                            Thread.Sleep(500);
                            break;
                    }
                }
            });

            // 改名作業終了後の後始末
            switch (InProgress)
            {
                // すべての操作を完遂
                case ProgressStatus.Proper:
                case ProgressStatus.Pause:
                    // Proper or Pause here means the loop ended because the queue was empty, not
                    // because of a stop request.
                    Log.AppendText("完了");
                    // Complete makes Window_Closing skip the interruption question.
                    InProgress = ProgressStatus.Complete;
                    break;

                // 改名作業の中断
                case ProgressStatus.Stop:
                    Log.AppendText("中断");
                    break;
            }

            // 終点
            Log.AppendText($"{Environment.NewLine}{SeparateLine('=', LineLength)}");
            // LogSaver runs after the closing rule and the 完了 or 中断 line are appended, so the
            // saved file contains them but not this 足跡 line.
            Log.AppendText($"足跡{conjIs}{LogSaver(time)}");
        }


        /// <summary>
        /// ファイル名変更を行う
        /// </summary>
        private void RenameWork(RenamePack unit)
        {
            // 相対パスで取得
            string beforePath = $@".\{unit.NowName}";
            // Both paths are relative to the working directory set in the constructor; afterPath
            // may be replaced below by a temporary name.
            string afterPath = $@".\{unit.NewName}";

            // retry becomes true only when the user chooses to re-run after an exception; each
            // pass logs the item again from the start.
            bool retry;
            do
            {
                // 状態を戻す
                retry = false;

                // 改名対象を記録
                LogWriter(unit.NowName ?? "", false);

                // 改名をする対象を再確認して実施
                if (RenameAid.Exists(beforePath))
                {
                    LogWriter(conjTask + unit.NewName, false);

                    // もし同じ名前があったらよける
                    if (RenameAid.Exists(afterPath))
                    {
                        LogWriter(" -> 名前衝突", false);

                        // 名前回避を試している途中ではないとき
                        if (!unit.Avoided)
                        {
                            LogWriter(" -> 仮名選定", false);

                            // ランダムなファイル名を出力
                            string workName;
                            // For folders GetExtension yields null, which interpolates as empty,
                            // so the temporary name is a bare braced GUID; for files the original
                            // extension is kept, such as a braced GUID plus ".txt".
                            string workExtension = RenameAid.GetExtension(unit.NowName);
                            do
                            {
                                // On a stop request the target falls back to the current name,
                                // which exists, but the loop condition ends on Stop first.
                                workName = InProgress == ProgressStatus.Stop ? unit.NowName ?? "" : $"{Guid.NewGuid():B}{workExtension}";
                                afterPath = $@".\{workName}";
                            }
                            // 停止要求で元に戻すか、衝突しなくなるまで繰り返す
                            while (InProgress != ProgressStatus.Stop && RenameAid.Exists(afterPath));

                            // 停止要求がないならその名前でキューに追加
                            if (InProgress != ProgressStatus.Stop)
                            {
                                // Example: a.txt to b.txt while b.txt exists moves a.txt to the
                                // temporary name now, and a pack from that name to b.txt with
                                // Avoided set goes to the back of the queue.
                                Operates.Enqueue(new(workName, unit.NewName) { Avoided = true });
                                unit.NewName = workName;
                                // Passing prolonged as true makes LogWriter raise Progress.Maximum
                                // by one for the item just enqueued.
                                LogWriter($"{conjIs}{workName}", true);
                            }
                            // 停止要求があるならメソッドの内容を終了
                            else
                            {
                                LogWriter($"{conjError}中止{Environment.NewLine}", false);
                                return;
                            }
                        }

                        // すでに試していたならメソッドの内容を終了
                        else
                        {
                            // A pack that was already moved aside once gives up here, leaving the
                            // item under its temporary name.
                            LogWriter($"{conjError}不可避{Environment.NewLine}", false);
                            return;
                        }
                    }

                    // 改名
                    try
                    {
                        // For files, File.Move without overwrite throws if the target appeared
                        // after the Exists check, which lands in the catch below.
                        RenameAid.Move(beforePath, afterPath);
                        LogWriter(conjProper + "済" + Environment.NewLine, false);
                    }
                    // メソッドが実行できないとき
                    catch (Exception error)
                    {
                        LogWriter(conjError + "エラー", false);
                        // MessageBoxShow blocks this worker thread until the user answers on the
                        // UI thread.
                        switch (MessageBoxShow($"下記の例外が発生しました。当該の改名を再実行しますか？" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"{error.Message}",
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Error))
                        {
                            // 「いいえ」改名作業を中断
                            case MessageBoxResult.No:
                                if (MessageBoxShow("改名作業を中断します。", MessageBoxButton.OK, MessageBoxImage.Warning) == MessageBoxResult.OK)
                                {
                                    // The outer loop in Rename sees Stop before the next dequeue.
                                    InProgress = ProgressStatus.Stop;
                                }
                                break;

                            // 「はい」再実行
                            case MessageBoxResult.Yes:
                                LogWriter(conjFlow + "再実行", false);
                                // Repeats the whole pass, including the existence and collision
                                // checks, with the current afterPath.
                                retry = true;
                                break;

                            // 「キャンセル」破棄
                            default:
                                // Cancel, which is also what closing the box returns, skips only
                                // this item and the run goes on.
                                LogWriter(conjFlow + "破棄", false);
                                break;
                        }
                        LogWriter(Environment.NewLine + prefixWarn + error.Message + Environment.NewLine, false);
                    }
                }
                else
                {
                    // A source that is missing at this point is logged and skipped without a
                    // prompt.
                    LogWriter($"{conjError}不在{Environment.NewLine}", false);
                }

            } while (retry);
        }

        /// <summary>
        /// 罫線を生成
        /// </summary>
        /// <param name="character">描く文字</param>
        /// <param name="length">文字数</param>
        /// <returns>
        /// 改行した文字列
        /// </returns>
        private static string SeparateLine(char character, byte length)
        {
            return new string(character, length) + Environment.NewLine;
        }


        private void LogWriter(string text, bool prolonged)
        {
            // Invoke runs synchronously on the UI thread, so the worker waits until the text and
            // the progress bar are updated.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Inventory.Text = $"残り：{Operates.Count}";
                // 補正
                if (prolonged)
                {
                    Progress.Maximum++;
                }
                // Value counts items already taken from the queue. Example: with 5 items, after
                // the first is dequeued Maximum is 5, Count 4 and Value 1; if that item is moved
                // aside, Count returns to 5 and Maximum to 6, so Value stays 1.
                Progress.Value = Progress.Maximum - Operates.Count;
                Log.AppendText(text);
            });
        }


        /// <summary>
        /// メッセージボックスを出す。進捗管理窓と子ウィンドウとに配慮する。
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="button">ボタン</param>
        /// <param name="icon">アイコン</param>
        /// <returns>選択肢</returns>
        private MessageBoxResult MessageBoxShow(string text, MessageBoxButton button, MessageBoxImage icon)
        {
            // Starts as the default result and is overwritten inside the synchronous Invoke before
            // it is returned.
            MessageBoxResult result = new();
            Application.Current.Dispatcher.Invoke(() =>
            {
                result = MessageBox.Show(text, Title, button, icon);
            });
            return result;
        }


        /// <summary>
        /// 操作の足跡を保存する
        /// </summary>
        /// <param name="time">開始時刻</param>
        private string LogSaver(DateTime time)
        {
            string situation = "";

            // 保存フォルダの準備
            string logDirectory = MainWindow.LogDirectory;
            // situation names the step being tried, so the error box can say which step failed.
            try
            {
                if (!Directory.Exists(logDirectory))
                {
                    situation = "足跡の保存フォルダを作成";
                    // The cast below needs Owner to be the MainWindow; any exception from it is
                    // caught and reported as a folder-creation failure.
                    Directory.CreateDirectory(logDirectory);

                    // MainWindowの開くボタンが有効になる
                    ((MainWindow)Owner).OpenLogDirectory.IsEnabled = true;
                }

                // 足跡を保存
                situation = "足跡を保存";
                // The name comes from the run's start time in the pattern yyyy-MM-dd_HH-mm-ss.txt;
                // File.AppendText appends when a log with the same second-resolution name already
                // exists.
                logDirectory = Path.Combine(logDirectory, $"{time:yyyy-MM-dd_HH-mm-ss}.txt");
                using StreamWriter writer = File.AppendText(logDirectory);
                writer.Write(Log.Text);
                return logDirectory;
            }
            catch (Exception error)
            {
                // 例外の種別を表示
                MessageBox.Show($"{situation}できませんでした。{Environment.NewLine}{Environment.NewLine}{error.Message}", Title, MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the returned text is the folder or file path reached so far, with "
                // *** エラー" added for the log's 足跡 line.
                return logDirectory + conjError + "エラー";
            }
        }
    }


    /// <summary>
    ///　フォルダとファイルで操作の違いに対応用
    /// </summary>
    internal class RenameFactorPack
    {
        /// <summary>
        /// Delegate shapes that match the Exists, GetExtension and Move methods, so RenameWork can
        /// call either the folder or the file family through one object.
        /// </summary>
        public delegate bool ExistsDelegate(string path);
        public delegate string GetExtensionDelegate(string path);
        public delegate void MoveDelegate(string sourceName, string destName);

        public string KindsName;
        public ExistsDelegate Exists;
        public GetExtensionDelegate GetExtension;
        public MoveDelegate Move;


        public RenameFactorPack(Kinds kind)
        {
            KindsName = ItemKind.ToName(kind);
            switch (kind)
            {
                case Kinds.Directory:
                    Exists = Directory.Exists;
                    // Folders get a null extension, so their temporary names have no suffix.
                    GetExtension = path => null!;
                    Move = Directory.Move;
                    break;

                case Kinds.File:
                // Any kind other than Directory is handled as a file.
                default:
                    Exists = File.Exists;
                    GetExtension = Path.GetExtension!;
                    Move = File.Move;
                    break;
            }
        }
    }
}
