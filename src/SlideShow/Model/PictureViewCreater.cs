/*
 * Reads slide-show options from the XML settings file, collects picture files from the folders
 * checked in the folder list, and turns each next picture into one of four kinds of picture view.
 * The constructor runs GetOptions before Initialize, because the search uses the extensions and
 * sub-folder flag that GetOptions stores in fields. Each GetNext…View call takes one picture from
 * the shared PictureGetter and fills a new view model with the image path, angle, timing and
 * canvas positions drawn from the shared Random. It then sets that model as the new view's
 * DataContext. Failures in each method are caught and written to the log file rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using KM_Factory.Exception;
using KM_PictureViewer.Common;
using KM_PictureViewer.SlideShow.View;
using KM_PictureViewer.SlideShow.ViewModel;
using KM_PictureViewer.Common.Model;

namespace KM_PictureViewer.SlideShow.Model
{
    /// <summary>
    /// ViewModelのインスタンスを管理するクラス
    /// </summary>
    public class PictureViewCreater
    {
        /// <summary>
        /// One Random instance is shared by all builders and draws durations and canvas positions
        /// for each picture.
        /// </summary>
        System.Random random = new Random();
        private PictureGetter pictureGetter;
        private double screenWidth = 800;
        private double screenHeight = 600;
        /// <summary>
        /// Set by GetOptions from the configured index. It falls back to TimeIndex6 when the index
        /// is not 0 to 5 or cannot be read.
        /// </summary>
        private Duration duration;
        /// <summary>
        /// Looked up in ConstantValue.ANGLE by the configured index, or by index 0 when the setting
        /// cannot be read.
        /// </summary>
        private int angle;
        /// <summary>
        /// File extensions handed to the PictureGetter. They come from the semicolon-separated
        /// setting, or from the built-in image list when that setting is missing.
        /// </summary>
        private string[] extensions;
        /// <summary>
        /// Starts as true and is overwritten by GetOptions. It stays true if the setting is missing
        /// or reading fails before this point.
        /// </summary>
        private bool searchSubFolder = true;

        public double ScreenWidth { set { screenWidth = value; } }
        public double ScreenHeight { set { screenHeight = value; } }

        public PictureViewCreater(double screenWidth, double screenHeight)
        {
            // GetOptions must come first. Initialize builds the PictureGetter from the extensions
            // and searchSubFolder fields, and these are only filled here.
            GetOptions();
            Initialize();
        }
        
        /// <summary>
        /// 画像取得オブジェクトを生成し、検索を行う
        /// </summary>
        private void Initialize()
        {
            try
            {
                // GetFolders fills CheckedFolders. Only entries whose State is true are searched,
                // and each search adds to the same getter.
                CheckBoxInitializerBase initializer = new CheckBoxInitializerBase();
                initializer.GetFolders();
                pictureGetter = new PictureGetter(extensions, searchSubFolder);
                foreach (CheckBoxState cbs in initializer.CheckedFolders)
                {
                    if (cbs.State == true)
                    {
                        pictureGetter.Search(cbs.FullPath);
                    }
                }
                // The picture list is built once, after every checked folder has been searched,
                // using the SEQUENCE_PATH and RANDOM constants.
                pictureGetter.CreatePictureList(PictureGetter.SEQUENCE_PATH, PictureGetter.RANDOM);
            }
            catch (ExceptionInformation ei)
            {
                // Errors are logged, not rethrown, so construction still completes. If the failure
                // comes before the getter is assigned, pictureGetter stays null.
                WriteErrorLog(ei);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                    "PictureViewCreater_001",
                                                                    "表示する画像のフォルダ取得失敗",
                                                                    e);
                WriteErrorLog(ei);
            }

        }
        /// <summary>
        /// 設定ファイルからスライドショーのオプションを取得する
        /// </summary>
        private void GetOptions()
        {
            try
            {
                // The parser is disposed when the block ends, including when a read throws partway
                // through.
                using (KM_Factory.Xml.SeekableXmlParser xmlparser = new KM_Factory.Xml.SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
                {
                    string settingValue;
                    int settingIndex;
                    ExceptionInformation ei;

                    //サブフォルダを検索する
                    if (xmlparser.GetNodeAttributeString("option/picure-list/search", "sub-folder", out settingValue))
                    {
                        if (settingValue == ConstantValue.SEARCH_SUB_FOLDER)
                        {
                            searchSubFolder = true;
                        }
                        else
                        {
                            searchSubFolder = false;
                        }
                    }
                    else
                    {
                        ei = new ExceptionInformation(5,
                                                                    "PictureViewCreater_005",
                                                                    "サブフォルダを検索するかどうかの値の取得失敗");
                        WriteErrorLog(ei);
                        searchSubFolder = true;
                    }

                    //再生時間を取得
                    if (xmlparser.GetNodeAttributeInt("option/slide-show/picture-display", "time-index", out settingIndex))
                    {
                        // Indexes 0 to 5 map to TimeIndex0 to TimeIndex5. Any other number,
                        // including a negative one, takes TimeIndex6. The enum value is used as a
                        // count of whole seconds.
                        switch (settingIndex)
                        {
                            case 0:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex0));
                                break;
                            case 1:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex1));
                                break;
                            case 2:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex2));
                                break;
                            case 3:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex3));
                                break;
                            case 4:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex4));
                                break;
                            case 5:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex5));
                                break;
                            default:
                                duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex6));
                                break;
                        }
                    }
                    else
                    {
                        ei = new ExceptionInformation(5,
                                                                    "PictureViewCreater_006",
                                                                    "画像の表示時間値の取得失敗");
                        WriteErrorLog(ei);
                        // An unreadable index gets the same duration as an out-of-range one.
                        duration = new Duration(new TimeSpan(0, 0, (int)ConstantValue.DISPLAY_TIME.TimeIndex6));
                    }

                    //表示角度を取得
                    if (xmlparser.GetNodeAttributeInt("option/slide-show/picture-display", "angle", out settingIndex))
                    {
                        // The configured index is used directly as the array position.
                        angle = ConstantValue.ANGLE[settingIndex];
                    }
                    else
                    {
                        ei = new ExceptionInformation(5,
                                                                    "PictureViewCreater_007",
                                                                    "画像の表示角度の取得失敗");
                        WriteErrorLog(ei);
                        angle = ConstantValue.ANGLE[0];
                    }

                    //検索する拡張子
                    if (xmlparser.GetNodeAttributeString("option/picure-list/search", "extensions", out settingValue))
                    {

                        // Empty pieces are dropped, so ".jpg;;.png;" yields two entries. A present
                        // but empty attribute yields an empty array rather than the defaults.
                        extensions = settingValue.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        ei = new ExceptionInformation(5,
                                                                    "PictureViewCreater_008",
                                                                    "検索する画像の拡張子の取得失敗");
                        WriteErrorLog(ei);
                        // The six built-in image extensions are used only when the attribute
                        // cannot be read.
                        extensions = new string[] { ConstantValue.EXTENSION_JPG, ConstantValue.EXTENSION_JPEG, ConstantValue.EXTENSION_BMP, ConstantValue.EXTENSION_GIF, ConstantValue.EXTENSION_PNG, ConstantValue.EXTENSION_TIFF };
                    }
                }
            }
            catch (ExceptionInformation e)
            {
                // An exception here stops the remaining reads. Options not yet read keep their
                // field initial values.
                WriteErrorLog(e);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                                        "PictureViewCreater_009",
                                                                                        "各オプションの取得失敗",e);
                WriteErrorLog(ei);
            }
        }
        /// <summary>
        /// PictureGetterオブジェクトから画像ファイルを取得して
        /// OpacityPictureViewのオブジェクトを返す
        /// </summary>
        /// <param name="screenWidth">スクリーンの横幅</param>
        /// <param name="screenHeight">スクリーンの縦幅</param>
        /// <returns></returns>
        public OpacityPictureView GetNextOpacityPictureView(double screenWidth,double screenHeight)
        {
            // The view is created before the try so that it can be returned even when filling its
            // model throws. In that case it has no DataContext.
            OpacityPictureView opv = new OpacityPictureView();
            try
            {
                Picture picture = pictureGetter.GetNext();
                // When GetNext returns null, the caller gets null instead of a view and must check
                // for it.
                if (picture == null) { return null;}
                OpacityPictureViewModel opvm = new OpacityPictureViewModel();

                opvm.BorderThickness = 5;
                opvm.ImagePath = picture.Path;
                opvm.FromValue = 0.00000001;
                opvm.ToValue = 1;
                opvm.FillBehavior = FillBehavior.HoldEnd;
                // The opacity runs from nearly 0 to 1, holds its end value and then plays back in
                // reverse.
                opvm.AutoReverse = true;
                //60秒を超えていたら、１秒から60秒でランダムに選ぶ
                if (60 < duration.TimeSpan.Minutes * 60 + duration.TimeSpan.Seconds)
                {
                    // The configured length is counted as Minutes*60+Seconds. A value above 60,
                    // such as 1 min 30 s = 90, is replaced by a random length. Random.Next
                    // excludes its upper bound, so the result is 1 to 59 seconds. Exactly 60 keeps
                    // the configured duration.
                    int setdur = random.Next(1, 60);
                    opvm.Duration = new Duration(new TimeSpan(0, 0, setdur));
                }
                else
                {
                    opvm.Duration = duration;
                }
                opvm.AngleValue = angle;
                // The size is truncated to int before the integer division. A height of 600 gives
                // a range of -60 up to 599, so a picture may start up to a tenth of the screen
                // above the top or left of the edge.
                opvm.CanvasTop = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                opvm.CanvasLeft = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);

                opv.DataContext = opvm;
                
            }
            catch (ExceptionInformation ei)
            {
                WriteErrorLog(ei);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                                        "PictureViewCreater_003",
                                                                                        "OpacityPictureViewの生成失敗", e);
                WriteErrorLog(ei);
            }
            
            // A view is returned either way. On failure it is a bare view without a model.
            return opv;
        }

        /// <summary>
        /// PictureGetterオブジェクトから画像ファイルを取得して
        /// FlowPictureViewのオブジェクトを返す
        /// </summary>
        /// <param name="screenWidth">スクリーンの横幅</param>
        /// <param name="screenHeight">スクリーンの縦幅</param>
        /// <returns></returns>
        public FlowPictureView GetNextFlowPictureView(double screenWidth,double screenHeight)
        {
            // Same flow as the opacity builder, plus random movement along both axes.
            FlowPictureView fpv = new FlowPictureView();
            try
            {
                Picture picture = pictureGetter.GetNext();
                if (picture == null) { return null; }
                FlowPictureViewModel fpvm = new FlowPictureViewModel();
                fpvm.BorderThickness = 5;
                fpvm.ImagePath = picture.Path;
                fpvm.FromValue = 0.00000001;
                fpvm.ToValue = 1;
                fpvm.FillBehavior = FillBehavior.HoldEnd;
                fpvm.AutoReverse = true;
                //60秒を超えていたら、１秒から60秒でランダムに選ぶ
                if (60 < duration.TimeSpan.Minutes * 60 + duration.TimeSpan.Seconds)
                {
                    int setdur = random.Next(1, 60);
                    fpvm.Duration = new Duration(new TimeSpan(0, 0, setdur));
                }
                else
                {
                   fpvm.Duration = duration;
                }
                fpvm.AngleValue = angle;
                fpvm.CanvasTop = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                fpvm.CanvasLeft = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);
                //移動方向のアニメーションの動作時間を１０秒に設定
                fpvm.TopFromValue = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                fpvm.TopToValue = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                fpvm.TopDuration = new Duration(new TimeSpan(0, 0, 10));
                fpvm.LeftFromValue = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);
                fpvm.LeftToValue = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);
                fpvm.LeftDuration = new Duration(new TimeSpan(0, 0, 10));

                fpv.DataContext = fpvm;
               

            }
            catch (ExceptionInformation ei)
            {
                WriteErrorLog(ei);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                                        "PictureViewCreater_004",
                                                                                        "FlowPictureViewの生成失敗", e);
                WriteErrorLog(ei);
            }
            return fpv;
        }

        /// <summary>
        /// PictureGetterオブジェクトから画像ファイルを取得して
        /// ZoomPictureViewのオブジェクトを返す
        /// </summary>
        /// <param name="screenWidth">スクリーンの横幅</param>
        /// <param name="screenHeight">スクリーンの縦幅</param>
        /// <returns></returns>
        public ZoomPictureView GetNextZoomPictureView(double screenWidth, double screenHeight)
        {
            // Same pattern, but no opacity values are set. The model keeps its own defaults for
            // those.
            ZoomPictureView zpv = new ZoomPictureView();
            try
            {
                Picture picture = pictureGetter.GetNext();
                if (picture == null) { return null; }
                ZoomPictureViewModel zpvm = new ZoomPictureViewModel();
                zpvm.BorderThickness = 5;
                zpvm.ImagePath = picture.Path;
                zpvm.FillBehavior = FillBehavior.HoldEnd;
                zpvm.AutoReverse = true;
                //60秒を超えていたら、１秒から60秒でランダムに選ぶ
                if (60 < duration.TimeSpan.Minutes * 60 + duration.TimeSpan.Seconds)
                {
                    int setdur = random.Next(1, 60);
                    zpvm.Duration = new Duration(new TimeSpan(0, 0, setdur));
                }
                else
                {
                    zpvm.Duration = duration;
                }
                zpvm.AngleValue = angle;
                // Random start and end positions along each axis. The width change comes from the
                // model itself, which reads the image file when asked.
                zpvm.FromCanvasTop = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                zpvm.ToCanvasTop = random.Next((int)screenHeight / 10 * -1, (int)screenHeight);
                zpvm.FromCanvasLeft = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);
                zpvm.ToCanvasLeft = random.Next((int)screenWidth / 10 * -1, (int)screenWidth);

                zpv.DataContext = zpvm;


            }
            catch (ExceptionInformation ei)
            {
                WriteErrorLog(ei);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                                        "PictureViewCreater_004",
                                                                                        "FlowPictureViewの生成失敗", e);
                WriteErrorLog(ei);
            }
            return zpv;
        }

        /// <summary>
        /// PictureGetterオブジェクトから画像ファイルを取得して
        /// SlidePictureViewのオブジェクトを返す
        /// </summary>
        /// <param name="screenWidth">スクリーンの横幅</param>
        /// <param name="screenHeight">スクリーンの縦幅</param>
        /// <returns></returns>
        public SlidePictureView GetNextSlideFlowPictureView(double screenWidth,double screenHeight)
        {
            // Unlike the other builders, this one reads the image file here to size the view.
            SlidePictureView spv = new SlidePictureView();
            try
            {
                Picture picture = pictureGetter.GetNext();
                if (picture == null) { return null; }
                SlidePictureViewModel spvm = new SlidePictureViewModel();
                spvm.BorderThickness = 5;
                spvm.ImagePath = picture.Path;
                //表示される画像のサイズから幅を取得
                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(spvm.ImagePath))
                {
                    // The Bitmap is opened only to read the pixel size and is disposed when the
                    // block ends.
                    spvm.ImageWidth = img.Width;
                    //高さは上下に隠れる画像の20%と表示される高さの80%
                    spvm.ImageHeight = img.Height * 120 / 100;
                }
                // These positions start at 0 rather than a tenth off-screen. Three random points
                // per axis set the start, centre and end positions.
                spvm.CanvasLeftStart = random.Next(0,(int)screenWidth);
                spvm.CanvasLeftCenter = random.Next(0,(int)screenWidth);
                spvm.CanvasLeftEnd = random.Next(0,(int)screenWidth);
                spvm.CanvasTopStart = random.Next(0,(int)screenHeight);
                spvm.CanvasTopCenter = random.Next(0,(int)screenHeight);
                spvm.CanvasTopEnd = random.Next(0, (int)screenHeight);
                //60秒を超えていたら、１秒から60秒でランダムに選ぶ
                if (60 < duration.TimeSpan.Minutes * 60 + duration.TimeSpan.Seconds)
                {
                    int setdur = random.Next(1, 60);
                    spvm.Duration = new Duration(new TimeSpan(0, 0, setdur));
                }
                else
                {
                    spvm.Duration = duration;
                }

                spv.DataContext = spvm;

            }
            catch (ExceptionInformation ei)
            {
                WriteErrorLog(ei);
            }
            catch (Exception e)
            {
                ExceptionInformation ei = new ExceptionInformation(5,
                                                                                        "PictureViewCreater_005",
                                                                                        "SlidePictureViewの生成失敗", e);
                WriteErrorLog(ei);
            }
            // As in the other builders, the returned view has no DataContext if reading the image
            // or drawing positions threw.
            return spv;
        }
        /// <summary>
        /// ErrorWarning情報のエラーログを出力する
        /// </summary>
        /// <param name="ei"></param>
        private void WriteErrorLog(ExceptionInformation ei)
        {
            // Each entry opens a new writer on LOG_FILE, writes once and disposes it.
            using (KM_Factory.Exception.ExceptionLogWriter objLogError = new KM_Factory.Exception.ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
            {
                objLogError.Write();
            }

        }
    }
}
