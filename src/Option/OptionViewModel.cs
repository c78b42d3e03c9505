/*
 * Loads the option settings from the XML file when constructed and writes them back on Save,
 * holding them as plain properties between the two calls. Initialize and Save each open their own
 * SeekableXmlParser on the shared XML and log files and touch the same six attributes under the
 * option/picure-list/search and option/slide-show/picture-display nodes, in the same order. A
 * failed attribute read or write is logged and shown in a dialog, and the method moves on to the
 * next attribute. An ExceptionInformation thrown by the parser is also logged, shown and
 * swallowed. The two list settings are stored as ';'-terminated strings and split back into arrays
 * on reading.
 */
using System;
using System.Text;
using System.Windows;

using KM_Factory.Xml;
using KM_Factory.Exception;

using KM_PictureViewer.Common;

namespace KM_PictureViewer.Option
{
    //----------------------------------------------------------------------
    // OptionViewModel.cs
    //
    // 概要
    // オプションダイアログのモデル
    //
    // [メソッド]
    // + void Initialize() : 初期化処理。XML を読み込む
    // + void Save()       : 終了処理。XML に書く込む
    // - void WriteErrorLog(KM_Factory.Exception.ExceptionInformation ei) : エラーをログファイルに書き込む
    // - void ShowErrorDialog(KM_Factory.Exception.ExceptionInformation ei) : エラーダイアログを表示する
    //----------------------------------------------------------------------
    public class OptionViewModel
    {
        // フォルダの検索オプションの値。
        // サブフォルダの検索自 : "true", サブフォルダの検索なし : "false"
        private string subFolder = string.Empty;
        /// <summary>
        /// Save writes whatever string is held here back as the sub-folder attribute unchanged.
        /// </summary>
        public string SubFolder
        {
            get
            {
                return this.subFolder;
            }
            set
            {
                this.subFolder = value;
            }
        }

        /// <summary>
        /// Starts as an empty array rather than null, so the join loop in Save can run even when
        /// Initialize never assigned this field.
        /// </summary>
        private string[] extensions = new string[0];
        /// <summary>
        /// Stays empty, as for an empty attribute, when Initialize fails before reading it.
        /// </summary>
        public string[] Extensions
        {
            get
            {
                return this.extensions;
            }
            set
            {
                this.extensions = value;
            }
        }

        /// <summary>
        /// Default of four slide-show constants, without the random one; Initialize overwrites it
        /// only when the how attribute reads back non-empty.
        /// </summary>
        private string[] howDisplay = new string[] { ConstantValue.SLIDE_SHOW_FLOW, ConstantValue.SLIDE_SHOW_PAN, ConstantValue.SLIDE_SHOW_ZOOM, ConstantValue.SLIDE_SHOW_SLIDE };
        public string[] HowDisplay
        {
            get
            {
                return this.howDisplay;
            }
            set
            {
                this.howDisplay = value;
            }
        }

        /// <summary>
        /// A combo-box index, not a count; it is read and written as an integer attribute with no
        /// range check in this class.
        /// </summary>
        private int maxCountIndex;
        public int MaxCountIndex
        {
            get
            {
                return this.maxCountIndex;
            }
            set
            {
                this.maxCountIndex = value;
            }
        }

        /// <summary>
        /// Also a combo-box index, read and written through the same integer attribute path as
        /// MaxCountIndex.
        /// </summary>
        private int timeIndex;
        public int TimeIndex
        {
            get
            {
                return this.timeIndex;
            }
            set
            {
                this.timeIndex = value;
            }
        }

        /// <summary>
        /// Read and written as an integer attribute; no range is applied to the degrees here.
        /// </summary>
        private int angle;
        public int Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        //----------------------------------------------------------------------
        // オプションビューモデルのコンストラクタ
        //----------------------------------------------------------------------
        public OptionViewModel()
        {
            // 初期化処理
            this.Initialize();
        }

        //----------------------------------------------------------------------
        // OptionViewModel.Initialize()
        // 初期化処理。XML を読み込む
        //----------------------------------------------------------------------
        public void Initialize()
        {
            // The parser is opened for this call only and disposed by the using block. The six
            // reads below do not depend on each other, so a failed attribute is reported and the
            // rest are still read.
            try
            {
                using (SeekableXmlParser seekableXmlParser = new SeekableXmlParser(
                        ConstantValue.XML_FILE, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
                {
                    // Scratch buffer for the two string attributes that need splitting; the
                    // sub-folder value goes straight into its field through out.
                    string node = string.Empty;

                    // サブフォルダの検索オプションの取得
                    if (false == seekableXmlParser.GetNodeAttributeString(
                            "option/picure-list/search", "sub-folder", out this.subFolder))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_001", "サブフォルダを検索するかどうかの値を取得失敗");
                        // Reported but not fatal: the field keeps whatever the parser assigned to
                        // it through the out argument.
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    // 検索する拡張子のオプションの取得
                    node = string.Empty;
                    if (false == seekableXmlParser.GetNodeAttributeString(
                            "option/picure-list/search", "extensions", out node))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_002", "検索するファイルの拡張子を取得失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }
                    // Splits on ';' and drops empty pieces, so the trailing separator that Save
                    // writes is ignored: "a;b;" gives two entries and "" gives an empty array.
                    this.extensions = node.Split(
                            new string[] { ";" }, 
                            StringSplitOptions.RemoveEmptyEntries);

                    // スライドショー表示のオプションの取得
                    if (false == seekableXmlParser.GetNodeAttributeString(
                            "option/slide-show/picture-display", "how", out node))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_003", "スライドショーの表示方法を取得失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }
                    // Unlike the extensions, which become an empty array for an empty attribute,
                    // this list is replaced only by a non-empty value: "" keeps the four-entry
                    // default and "a;b;" becomes two entries.
                    if (string.Empty != node)
                    {
                        this.howDisplay = node.Split(
                            new string[] { ";" },
                            StringSplitOptions.RemoveEmptyEntries);
                    }

                    // The integer attributes go straight into the backing fields through out, so
                    // the property setters do not run during loading.
                    if (false == seekableXmlParser.GetNodeAttributeInt(
                            "option/slide-show/picture-display", "max-count-index", out this.maxCountIndex))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_004", "スライドショーに表示する画像の最大数を取得失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    if (false == seekableXmlParser.GetNodeAttributeInt(
                            "option/slide-show/picture-display", "time-index", out this.timeIndex))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_005", "スライドショーの画像の表示時間を取得失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    if (false == seekableXmlParser.GetNodeAttributeInt(
                            "option/slide-show/picture-display", "angle", out this.angle))
                    {
                        // XML のアトリビュートの取得に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_006", "スライドショーの画像の傾き（度）を取得を取得失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }
                }
            }
            catch (ExceptionInformation ei)
            {
                // エラーを表示して例外を捨てる
                this.WriteErrorLog(ei);
                // Reached when the parser throws ExceptionInformation. Reads after the throwing
                // one are skipped and those fields keep their earlier values, but the constructor
                // still completes.
                this.ShowErrorDialog(ei);
            }
        }

        //----------------------------------------------------------------------
        // OptionViewModel.Save()
        // 終了処理。XML に書く込む
        //----------------------------------------------------------------------
        public void Save()
        {
            // Writes the six attributes in the same order Initialize reads them, then saves the
            // file once at the end. A failed attribute write is reported and the remaining
            // attributes are still written before that save.
            try
            {
                using (SeekableXmlParser seekableXmlParser = new SeekableXmlParser(
                        ConstantValue.XML_FILE, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
                {
                    // サブフォルダの検索オプションをXMLに保存
                    if (false == seekableXmlParser.SetNodeAttributeString(
                            "option/picure-list/search", "sub-folder", this.subFolder))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_101", "サブフォルダを検索するかどうかの値を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    // 検索する拡張子のオプションをXMLに保存
                    var sb = new StringBuilder();
                    // Joins with a ';' after every entry: two entries "a" and "b" become "a;b;",
                    // and an empty array becomes "". Initialize's split turns either one back into
                    // the same array.
                    foreach (string s in this.extensions)
                    {
                        sb.Append(s);
                        sb.Append(";");
                    }
                    if (false == seekableXmlParser.SetNodeAttributeString(
                            "option/picure-list/search", "extensions", sb.ToString()))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_102", "検索するファイルの拡張子を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    // スライドショー表示のオプションをXMLに保存
                    var sb2 = new StringBuilder();
                    // Same join as for the extensions. An empty array writes "", which the next
                    // Initialize treats as no list and replaces with the four-entry default.
                    foreach (string s in this.howDisplay)
                    {
                        sb2.Append(s);
                        sb2.Append(";");
                    }
                    if (false == seekableXmlParser.SetNodeAttributeString(
                            "option/slide-show/picture-display", "how", sb2.ToString()))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_103", "スライドショーの表示方法を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    if (false == seekableXmlParser.SetNodeAttributeInt(
                            "option/slide-show/picture-display", "max-count-index", this.maxCountIndex))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_104", "スライドショーに表示する画像の最大数を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    if (false == seekableXmlParser.SetNodeAttributeInt(
                            "option/slide-show/picture-display", "time-index", this.timeIndex))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_105", "スライドショーの画像の表示時間を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    if (false == seekableXmlParser.SetNodeAttributeInt(
                            "option/slide-show/picture-display", "angle", this.angle))
                    {
                        // XML のアトリビュートの変更に失敗
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogModel_105", "スライドショーの画像の表示時間を保存失敗");
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                    }

                    // XML ファイルへの保存
                    seekableXmlParser.Save();
                }
            }
            catch (ExceptionInformation ei)
            {
                // エラーを表示して例外を捨てる
                this.WriteErrorLog(ei);
                // An ExceptionInformation from opening, writing or saving ends the method here. If
                // it is thrown before the final parser Save call, attributes after the failure are
                // not written and the file is not saved.
                this.ShowErrorDialog(ei);
            }
        }

        //----------------------------------------------------------------------
        // OptionViewModel.WriteErrorLog(ExceptionInformation error)
        // エラーをログファイルに書き込む
        //----------------------------------------------------------------------
        private void WriteErrorLog(ExceptionInformation ei)
        {
            // A new writer is created for each error with the shared log file and append flag, and
            // it is disposed as soon as the entry has been written.
            using (ExceptionLogWriter errorLogger = new ExceptionLogWriter(
                    ei, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
            {
                errorLogger.Write();
            }
        }

        //----------------------------------------------------------------------
        // OptionViewModel.ShowErrorDialog(ExceptionInformation error)
        // エラーダイアログを表示する
        //----------------------------------------------------------------------
        private void ShowErrorDialog(ExceptionInformation ei)
        {
            // A new dialog is created for each error, so several failed attributes in one
            // Initialize or Save call open several dialogs, one after another.
            ExceptionDialog messageDialog = new ExceptionDialog(ei);
            messageDialog.Show();
        }
    }
}
