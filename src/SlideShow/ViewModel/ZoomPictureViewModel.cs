using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace KM_PictureViewer.SlideShow.ViewModel
{
    /// <summary>
    /// 画像の移動・拡大ビューのビューモデルクラス
    /// </summary>
    public class ZoomPictureViewModel : PictureViewModelAbstract
    {
        #region フィールド
        /// <summary>
        /// Start and end positions are placeholders of 1 until PictureViewCreater sets random
        /// values for each picture.
        /// </summary>
        private double fromCanvasTop = 1;
        private double toCanvasTop = 1;
        private double fromCanvasLeft = 1;
        private double toCanvasLeft = 1;

        private double fromWidth = 1;
        private double toWidth = 1;
        private FillBehavior fillBehavior = FillBehavior.Stop;
        private bool autoReverse = true;
        /// <summary>
        /// Default of 5 seconds, the same as time index 0 in the settings file.
        /// </summary>
        private Duration duration = new Duration(new TimeSpan(0,0,5));

        /// <summary>
        /// ビューが配置されるコントロール（CanvasControl）との端
        ///からＴＯＰまで距離を設定する
        /// </summary>
        private double canvasTop = 64;
        /// <summary>
        /// ビューが配置されるコントロール（CanvasControl）との端
        /// から左端までの距離を設定する
        /// </summary>
        private double canvasLeft = 256;
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// アニメーション開始時の移動位置上端
        /// </summary>
        public double FromCanvasTop
        {
            set
            {
                fromCanvasTop = value;
                RaisePropertyChanged("FromCanvasTop");
            }
            get { return fromCanvasTop; }
        }
        /// <summary>
        /// アニメーション終了時の移動位置上端
        /// </summary>
        public double ToCanvasTop
        {
            set
            {
                toCanvasTop = value;
                RaisePropertyChanged("ToCanvasTop");
            }
            get { return toCanvasTop; }
        }
        /// <summary>
        /// アニメーション開始時の移動位置左端
        /// </summary>
        public double FromCanvasLeft
        {
            set
            {
                fromCanvasLeft = value;
                RaisePropertyChanged("FromCanvasLeft");
            }
            get { return fromCanvasLeft; }
        }
        /// <summary>
        /// アニメーション終了時の移動位置左端
        /// </summary>
        public double ToCanvasLeft
        {
            set
            {
                toCanvasLeft = value;
                RaisePropertyChanged("ToCanvasLeft");
            }
            get { return toCanvasLeft; }
        }
        /// <summary>
        /// アニメーション開始時の幅
        /// </summary>
        public double FromWidth
        {
            get 
            {
                // Every read opens the file at ImagePath as a new Bitmap, disposed at once, and
                // returns a tenth of its pixel width, so the value passed to the setter is never
                // returned. Integer division truncates: a 1234 px wide image gives 123.
                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(ImagePath))
                    return img.Width / 10; }
            set
            {
                fromWidth = value;
                RaisePropertyChanged("FromWidth");
            }
        }
        /// <summary>
        /// アニメーション終了時の幅
        /// </summary>
        public double ToWidth
        {
            get
            {
                // Every read reopens the image file, disposed at once, and returns its full pixel
                // width, so the value passed to the setter is never returned.
                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(ImagePath))
                    return img.Width; }
            set
            {
                toWidth = value;
                RaisePropertyChanged("ToWidth");
            }
        }
        /// <summary>
        /// アニメーション終了時のふるまい
        /// </summary>
        public FillBehavior FillBehavior
        {
            get { return fillBehavior; }
            set
            {
                fillBehavior = value;
                RaisePropertyChanged("FillBehavior");
            }
        }        
        /// <summary>
        /// 自動的に逆方向に戻るかどうかのプロパティ
        /// </summary>
        public bool AutoReverse
        {
            get { return autoReverse; }
            set
            {
                autoReverse = value; 
                RaisePropertyChanged("AutoReverse");
            }
        }
        /// <summary>
        /// アニメーション実行時間のプロパティ
        /// </summary>
        public Duration Duration
        {
            get { return duration; }
            set 
            { 
                duration = value;
                RaisePropertyChanged("Duration");
            }
        }   
        /// <summary>
        /// ビューが配置されるコントロール（CanvasControl）との端
        /// から上端までの距離を取得・設定するプロパティ
        /// </summary>
        public double CanvasTop
        {
            get { return canvasTop; }
            set
            {
                canvasTop = value;
                RaisePropertyChanged("CanvasTop");
            }
        }
        /// <summary>
        /// ビューが配置されるコントロール（CanvasControl）との端
        /// から左端までの距離を取得・設定するプロパティ
        /// </summary>
        public double CanvasLeft
        {
            get { return canvasLeft; }
            set
            {
                canvasLeft = value;
                RaisePropertyChanged("CanvasLeft");
            }
        }
        #endregion
    }
}
