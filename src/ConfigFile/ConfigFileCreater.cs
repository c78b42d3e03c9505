/*
 * Writes a default settings XML file for the picture viewer. Create opens ConstantValue.XML_FILE,
 * starts an indented UTF-8 document with an "option" root element, and passes the same writer to
 * five helpers that each add one section in a fixed order. The helpers must run between the root's
 * start and end calls so that their elements nest as children of "option". Create and every helper
 * catch any exception, wrap it in an ExceptionInformation with its own error code, and pass it to
 * WriteErrorLog. A failing section is logged, and Create then goes on to the next section.
 */
using KM_Factory.Exception;
using KM_Factory.Util;
using KM_PictureViewer.Common;
using KM_Factory.ButtonUIOpenIcon;
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace KM_PictureViewer.ConfigFile
{
    /// <summary>
    /// アプリケーション設定ファイルを作成するクラス
    /// </summary>
    public class ConfigFileCreater
    {
        #region メソッド

        /// <summary>
        /// ファイル生成
        /// </summary>
        public void Create()
        {
            // An exception from opening the file, from the writer, or from closing the root
            // reaches the catch below; exceptions inside a section are handled by that section's
            // helper.
            try
            {
                //  アプリケーション設定ファイル
                using (FileStream configFile = new FileStream(ConstantValue.XML_FILE, System.IO.FileMode.Create))
                using (XmlTextWriter xmlWriter = new XmlTextWriter(configFile, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    // Passing true writes an XML declaration with standalone="yes".
                    xmlWriter.WriteStartDocument(true);
                    // The root stays open while the helpers below run, so the call order here is
                    // the order of the sections in the file.
                    xmlWriter.WriteStartElement("option");

                    //  メインウィンドウ
                    WriteMainWindowAttributes(xmlWriter);

                    //  フォルダツリー
                    WriteFolderTreeAttributes(xmlWriter);
                    
                    //  画像一覧
                    WritePictureListAttributes(xmlWriter);
                    
                    //  表示
                    WriteSlideShowAttributes(xmlWriter);

                    //  ログ
                    WriteLogAttributes(xmlWriter);

                    // WriteEndDocument also closes any elements left open. Close runs before the
                    // using blocks dispose the writer and the stream.
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Code "ConfigFileCreater_001" marks a failure in Create itself; the helpers use
                // 002 to 006, so a log entry shows which step failed.
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_001", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        /// <summary>
        ///  エラーログを書き込む
        /// </summary>
        /// <param name="ei">エラー情報</param>
        private void WriteErrorLog(ExceptionInformation ei)
        {
            try
            {
                // The log is opened on ConstantValue.LOG_FILE; WriteNewLine(2) after Write puts
                // blank lines between successive entries.
                using (var errorLog = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
                {
                    errorLog.Write();
                    errorLog.WriteNewLine(2);
                }
            }
            catch (ExceptionInformation ex)
            {
                // If logging fails, the user is told that the log file cannot be written, and then
                // the dialog shows the logging error.
                System.Windows.Forms.MessageBox.Show(ConstantValue.LOG_FILE + "に書き込めません");
                new ExceptionDialog(ex).ShowDialog();
            }
        }

        /// <summary>
        /// メインウィンドウ属性を書き込む
        /// </summary>
        /// <param name="xmlWriter"></param>
        private void WriteMainWindowAttributes(XmlTextWriter xmlWriter)
        {
            try
            {
                // Nests "start-up" inside "main-window" with a position of 100,100 and a size of
                // 600 by 970. These are the same numbers the slide-show window gets below.
                xmlWriter.WriteStartElement("main-window");
                xmlWriter.WriteStartElement("start-up");
                xmlWriter.WriteAttributeString("top", "100");
                xmlWriter.WriteAttributeString("left", "100");
                xmlWriter.WriteAttributeString("height", "600");
                xmlWriter.WriteAttributeString("width", "970");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_002", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        /// <summary>
        /// フォルダ属性を書き込む
        /// </summary>
        /// <param name="xmlWriter"></param>
        private void WriteFolderTreeAttributes(XmlTextWriter xmlWriter)
        {
            try
            {
                // Writes two child elements with the same shape: a count of "0" and a use flag of
                // "true".
                xmlWriter.WriteStartElement("folder-tree");
                xmlWriter.WriteStartElement("expanded-folder");
                xmlWriter.WriteAttributeString("count", "0");
                xmlWriter.WriteAttributeString("use", "true");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("is-checked-folder");
                xmlWriter.WriteAttributeString("count", "0");
                xmlWriter.WriteAttributeString("use", "true");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_003", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        /// <summary>
        /// 画像一覧属性を書き込む
        /// </summary>
        /// <param name="xmlWriter"></param>
        private void WritePictureListAttributes(XmlTextWriter xmlWriter)
        {
            try
            {
                // The element names are written exactly as given here.
                xmlWriter.WriteStartElement("picure-list");
                xmlWriter.WriteStartElement("search");
                xmlWriter.WriteAttributeString("sub-folder", "true");
                // A semicolon-separated list of six extensions, each with a leading dot and with a
                // trailing semicolon after the last one.
                xmlWriter.WriteAttributeString("extensions", ".jpg;.jpeg;.bmp;.png;.tiff;.gif;");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("sort");
                // The sort item and order are written as numeric codes in string form.
                xmlWriter.WriteAttributeString("item", "1");
                xmlWriter.WriteAttributeString("order", "11");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_004", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        /// <summary>
        /// スライドショー属性を書き込む
        /// </summary>
        /// <param name="xmlWriter"></param>
        private void WriteSlideShowAttributes(XmlTextWriter xmlWriter)
        {
            try
            {
                xmlWriter.WriteStartElement("slide-show");
                // WriteComment places an XML comment inside "slide-show" just before "window",
                // listing the allowed type values; "1" is chosen below.
                xmlWriter.WriteComment(" type='1':normal, '2':max, '3':all monitar ");
                xmlWriter.WriteStartElement("window");
                xmlWriter.WriteAttributeString("type", "1");
                xmlWriter.WriteAttributeString("top", "100");
                xmlWriter.WriteAttributeString("left", "100");
                xmlWriter.WriteAttributeString("height", "600");
                xmlWriter.WriteAttributeString("width", "970");
                xmlWriter.WriteAttributeString("background", "Black");
                xmlWriter.WriteEndElement();
                // The comment comes before "picture-display" and describes its settings.
                xmlWriter.WriteComment(" how:表示方法 count:画像の表示最大数 time:１つの画像を表示する時間（秒） ");
                xmlWriter.WriteStartElement("picture-display");
                // "how" holds four semicolon-separated codes.
                xmlWriter.WriteAttributeString("how", "1;2;3;4");
                xmlWriter.WriteAttributeString("max-count-index", "3");
                xmlWriter.WriteAttributeString("time-index", "6");
                xmlWriter.WriteAttributeString("border-tickness", "5");
                xmlWriter.WriteAttributeString("angle", "1");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_005", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        /// <summary>
        /// ログ属性を書き込む
        /// </summary>
        /// <param name="xmlWriter"></param>
        private void WriteLogAttributes(XmlTextWriter xmlWriter)
        {
            try
            {
                // This comment is written before "log" opens, so it is a sibling of "log" directly
                // under the root.
                xmlWriter.WriteComment(" write = true or false, mode = override or append ");
                xmlWriter.WriteStartElement("log");
                // Both values come from the options listed in the comment above: logging is on,
                // and it appends.
                xmlWriter.WriteAttributeString("write", "true");
                xmlWriter.WriteAttributeString("mode", "append");
                xmlWriter.WriteEndElement();
            }
            catch (System.Exception ex)
            {
                var ei = new ExceptionInformation((int)ErrorLevel.Error, "ConfigFileCreater_006", "config.xmlの書き込み失敗", ex);
                WriteErrorLog(ei);
            }
        }

        #endregion
    }
}
